/*
 * Keeps a pool of idle cars and, roughly every spavnTime seconds, moves the last one onto a
 * randomly chosen lane's alive list and spawns it at that lane's start point; RemoveFromList
 * returns a car to the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarManager : MonoBehaviour {

    public List<CarMover> offCars = new List<CarMover>();
    public List<CarMover>[] aliveCars;
    public Transform[] startPoints;
    public float spavnTime = 2;
    float timer;

    void Awake()
    {
        aliveCars = new List<CarMover>[startPoints.Length];
        for (int x = 0; x < startPoints.Length; x++)
        {
            aliveCars[x] = new List<CarMover>();
        }
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (timer > spavnTime && offCars.Count > 0)
        {
            // Restarting the timer at a random 0 to 1 s (for spavnTime 2) makes the next gap 1 to
            // 2 s instead of always 2.
            timer = Random.Range(0f, spavnTime / 2);
            int line = Random.Range(0, startPoints.Length);
            CarMover thisCar = offCars[offCars.Count - 1];
            offCars.Remove(thisCar);
            aliveCars[line].Add(thisCar);
            thisCar.Spavn(startPoints[line], line);
        }
    }
    public void RemoveFromList(CarMover car, int line)
    {
        aliveCars[line].Remove(car);
        offCars.Add(car);
    }
}
