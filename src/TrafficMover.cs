/*
 * Moves the object along its local forward axis at speed units per second and destroys it after
 * life seconds.
 */
using UnityEngine;

public class TrafficMover : MonoBehaviour
{
    /// <summary>
    /// The default of -5 moves the object backward 5 units per second.
    /// </summary>
    public float speed = -5.0f;
    public float life = 45.0f;

    private void Start()
    {
        Destroy(gameObject, life);
    }
    void Update()
    {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }
}
