/*
 * Pooled gold icon that TextManager launches at a house. It faces the camera and drifts up plus a
 * per-house offset; after its lifetime it hides and hands itself back to TextManager's free list.
 */
using UnityEngine;

public class RentGoldSprite : MonoBehaviour
{
    public GameManager gameManager= GameManager.instance;
    TextManager textManager;
    float aliveTime=10;
    float speed=35;
    bool startUp;
    Vector3 offstet;
    float timer;

    void Start()
    {
        gameManager = GameManager.instance;
        textManager = gameManager.textManager;
    }

    public void StartSprite(Vector3 poz, float aliveTime, int houseId)
    {
        gameObject.transform.position = poz;
        transform.forward = gameManager.CameraGO.transform.forward;
        this.aliveTime = aliveTime;
        startUp = true;
        gameObject.SetActive(true);

        // Only house ids 0, 2, 3, 5, 6 and 8 get a sideways offset from TextManager; any other id
        // rises straight up.
        switch (houseId)
        {
            case 0:
                offstet = textManager.offset0;
                break;
            case 3:
                offstet = textManager.offset3;
                break;
            case 6:
                offstet = textManager.offset6;
                break;
            case 2:
                offstet = textManager.offset2;
                break;
            case 5:
                offstet = textManager.offset5;
                break;
            case 8:
                offstet = textManager.offset8;
                break;
            default:
                offstet = Vector3.zero;
                break;          
        }
    }

    void Update()
    {
       

        if (startUp)
        {
            timer += Time.deltaTime;
            // Speed 35 multiplies the combined vector, so a nonzero offset also changes how fast
            // the icon travels.
            transform.position += (Vector3.up + offstet) * Time.deltaTime * speed;
            if (timer > aliveTime)
            {
                gameObject.SetActive(false);
                textManager.RemoveFromListGoldSprite(this);
                // Resetting the timer lets the pooled object run its full lifetime again on the
                // next StartSprite.
                timer = 0;
            }
        }
    }
}
