/*
 * Pooled floating text that TextManager starts above a house. It shows the string, faces the
 * camera and rises at 15 units per second; after its lifetime it hides and returns itself to
 * TextManager.
 */
using UnityEngine;

public class RentText : MonoBehaviour {

    public GameManager gameManager = GameManager.instance;
    public TextMesh selfText;
    TextManager textManager;
    float aliveTime=10;
    float speed=15;
    bool startUp;
    float timer;

    void Start () {
        gameManager = GameManager.instance;
        textManager = gameManager.textManager;

    }

    public void StartText(string str, Vector3 poz, float aliveTime ,bool crit)
    {
        // A crit is drawn larger (size 5) and tinted yellow; otherwise it is size 3 in white, so a
        // reused object never keeps an old style.
        if (crit)
        {
            selfText.characterSize = 5;
            selfText.color = new Color(1f, 1f, 0.3f);       
        }
        else
        {
            selfText.characterSize = 3;
            selfText.color = new Color(1f, 1f, 1f);
        }

        gameObject.transform.position = poz;
        transform.forward = gameManager.CameraGO.transform.forward;
        // The lift is applied after facing the camera, so it follows the text's own up axis, not
        // world up.
        gameObject.transform.position += transform.up * 10f;
        this.aliveTime = aliveTime;
        selfText.text = str;
        startUp = true;
        gameObject.SetActive(true);
    }

    void Update () {

        if (startUp)
        {
            timer += Time.deltaTime;
            transform.position += Vector3.up*Time.deltaTime*speed;
            if (timer > aliveTime)
            {
                gameObject.SetActive(false);
                textManager.RemoveFromList(this);
                // Resetting the timer lets the pooled text run its full lifetime again on the next
                // StartText.
                timer = 0;
            }           
        }
    }
}
