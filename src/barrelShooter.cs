/*
 * Launches a barrel from this object's position and rotation, pushing it along its own up
 * direction with the given force and a fixed spin.
 */
using UnityEngine;

public class barrelShooter : MonoBehaviour
{
    public GameObject barrel;
    Rigidbody2D rb;

    public void ShootBarrel(float force)
    {
        GameObject v = Instantiate(this.barrel, transform.position, transform.rotation);
        rb = v.GetComponent<Rigidbody2D>();
        rb.AddForce(v.transform.up * force, ForceMode2D.Impulse);
        rb.AddTorque(5, ForceMode2D.Impulse);
    }
}
