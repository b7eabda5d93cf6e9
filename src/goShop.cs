/*
 * Works as a menu button that is cut rather than clicked. When a collider tagged blade enters its
 * trigger, it spawns a hit effect, two halves pushed apart and a break sound, then loads the shop
 * scene 0.6 seconds later. The spawned objects are destroyed after one or two seconds.
 */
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

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "blade")
        {

            StartCoroutine(LoadLevel());
            GameObject fx = Instantiate(hitFx, transform.position, transform.rotation);
            Destroy(fx, 2f);

            GameObject topClone = Instantiate(top, transform.position, transform.rotation);
            // The halves fly up and to the right or left at 70% scale.
            topClone.GetComponent<Rigidbody2D>().AddForce((transform.right + transform.up) * 10, ForceMode2D.Impulse);
            topClone.transform.localScale = new Vector3(0.7f, 0.7f, 1);

            GameObject bottomClone = Instantiate(bottom, transform.position, transform.rotation);
            bottomClone.GetComponent<Rigidbody2D>().AddForce((-transform.right + transform.up) * 10, ForceMode2D.Impulse);
            bottomClone.transform.localScale = new Vector3(0.7f, 0.7f, 1);

            GameObject snd = Instantiate(breakSound);
            Destroy(snd, 1f);

            Destroy(topClone, 2f);
            Destroy(bottomClone, 2f);
            // Moves the object 100 units down instead of destroying it, so the LoadLevel coroutine
            // on this component keeps running until the scene loads.
            transform.position += Vector3.down * 100;
        }

    }
    IEnumerator LoadLevel()
    {
        yield return new WaitForSeconds(0.6f);
        SceneManager.LoadScene("shop");
    }
}
