/*
 * Moves a pooled car backwards along its facing direction at a random speed from its spawn point.
 * Once it is farther than offDistance from that point, it hands itself back to CarManager by lane
 * and hides itself.
 */
using UnityEngine;

public class CarMover : MonoBehaviour {
    GameManager gameManager;
    CarManager carManager;
    Vector3 startpoz;

    bool move;
    float speed;
    int line;

    public float offDistance;

    void Start () {
        gameManager = GameManager.instance;
        carManager = gameManager.carManager;
    }
    public void Spavn(Transform start, int line)
    {
        transform.position = start.position;
        transform.rotation = start.rotation;
        gameObject.SetActive(true);
        startpoz = transform.position;
        move = true;
        // This is the int overload of Random.Range, so speed is a whole number from 5 to 24; the
        // upper bound is excluded.
        speed = Random.Range(5, 25);
        this.line = line;
    }
    void Update () {
        if (move)
        {
            transform.position = transform.position - transform.forward * Time.deltaTime * speed;

            if ((startpoz - transform.position).magnitude> offDistance)
            {
                move = false;
                carManager.RemoveFromList(this,line);
                gameObject.SetActive(false);
            }
            
        }
	}
}
