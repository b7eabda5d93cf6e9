/*
 * Spins the object about its z axis by speed degrees per second.
 */
using UnityEngine;

public class rotateAround : MonoBehaviour
{
    public float speed;

    private void Update()
    {
        transform.Rotate(0, 0, speed * Time.deltaTime);
    }
}
