/*
 * Works as the Arcade mode button. When a collider tagged blade enters its trigger, it spawns a
 * hit effect, two flying halves and a break sound, then loads the game scene in Arcade mode 0.6
 * seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class modeArcade : MonoBehaviour
{
    public GameObject hitFx;
    public GameObject top;
    public GameObject bottom;
    public GameObject breakSound;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "blade")
        {

            StartCoroutine(LoadLevel());
            GameObject fx = Instantiate(hitFx, transform.position, transform.rotation);
            Destroy(fx, 2f);

            GameObject topClone = Instantiate(top, transform.position, transform.rotation);
            topClone.GetComponent<Rigidbody2D>().AddForce((transform.right + transform.up) * 10, ForceMode2D.Impulse);
            GameObject bottomClone = Instantiate(bottom, transform.position, transform.rotation);
            bottomClone.GetComponent<Rigidbody2D>().AddForce((-transform.right + transform.up) * 10, ForceMode2D.Impulse);

            GameObject snd = Instantiate(breakSound);
            Destroy(snd, 1f);
            
            Destroy(topClone, 2f);
            Destroy(bottomClone, 2f);
            // Moves the object away instead of destroying it, so LoadLevel keeps running.
            transform.position += Vector3.down * 100;
        }
        
    }
    IEnumerator LoadLevel()
    {
        yield return new WaitForSeconds(0.6f);
        SceneManager.LoadScene("game");
        // Set right after the load is requested, before the new scene starts, so gameManager.Start
        // there sees Arcade.
        gameManager.gametype = gameManager.Gametype.Arcade;

    }
}
