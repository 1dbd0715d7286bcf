/*
 * Every 10 s, starting 3 s after Start, spawns a random prefab from cars at this object's position
 * and rotation as its child.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrafficCreater : MonoBehaviour
{
    public List<GameObject> cars = new List<GameObject>();

    private void Start()
    {
        InvokeRepeating("regenerate", 3.0f, 10.0f);
    }
    void regenerate()
    {
        // The int overload excludes the upper bound, so the index runs from 0 to Count-1.
        int selectRandomCar = Random.RandomRange(0, cars.Count);
        Instantiate(cars[selectRandomCar], transform.position, transform.rotation, transform);
    }
}
