using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class goShop : MonoBehaviour
{
    public GameObject hitFx;
    public GameObject top;
    public GameObject bottom;
    public GameObject breakSound;

    /// <summary>
    /// Cutting this bottle opens the shop after 0.6 s so the break effect can play first.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "blade")
        {

            StartCoroutine(LoadLevel());
            GameObject fx = Instantiate(hitFx, transform.position, transform.rotation);
            Destroy(fx, 2f);

            GameObject tope = Instantiate(top, transform.position, transform.rotation);
            tope.GetComponent<Rigidbody2D>().AddForce((transform.right + transform.up) * 10, ForceMode2D.Impulse);
            tope.transform.localScale = new Vector3(0.7f, 0.7f, 1);

            GameObject bottome = Instantiate(bottom, transform.position, transform.rotation);
            bottome.GetComponent<Rigidbody2D>().AddForce((-transform.right + transform.up) * 10, ForceMode2D.Impulse);
            bottome.transform.localScale = new Vector3(0.7f, 0.7f, 1);

            GameObject snd = Instantiate(breakSound);
            Destroy(snd, 1f);

            Destroy(tope, 2f);
            Destroy(bottome, 2f);
            // Moved far off-screen rather than destroyed so the scene-load coroutine keeps
            // running.
            transform.position += Vector3.down * 100;
        }

    }
    IEnumerator LoadLevel()
    {
        yield return new WaitForSeconds(0.6f);
        SceneManager.LoadScene("shop");
    }
}
