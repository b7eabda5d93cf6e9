/*
 * On a trigger hit from a blade-tagged collider, spawns a hit effect, a sound and two halves flung
 * apart, then loads the game scene in classic mode after 0.6 seconds. The object is moved 100
 * units down instead of being destroyed, so its load coroutine keeps running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class modeDefault : MonoBehaviour
{
    public GameObject hitFx;
    public GameObject top;
    public GameObject bottom;
    public GameObject breakSound;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "blade")
        {
            StartCoroutine(LoadLevel());
            GameObject hitEffect = Instantiate(hitFx, transform.position, transform.rotation);
            Destroy(hitEffect,2f);
            GameObject TopClone = Instantiate(top, transform.position, transform.rotation);
            // Local right plus up, times 10, gives an impulse of about 14.1 up and to the right;
            // the bottom half mirrors it to the upper left.
            TopClone.GetComponent<Rigidbody2D>().AddForce((transform.right + transform.up) * 10, ForceMode2D.Impulse);
            GameObject BottomClone = Instantiate(bottom, transform.position, transform.rotation);
            BottomClone.GetComponent<Rigidbody2D>().AddForce((-transform.right + transform.up) * 10, ForceMode2D.Impulse);
            GameObject breakSoundClone = Instantiate(breakSound);
            Destroy(breakSoundClone, 1f);
            Destroy(TopClone,2f);
            Destroy(BottomClone,2f);
            transform.position += Vector3.down * 100;
        }
    }
    IEnumerator LoadLevel()
    {
        yield return new WaitForSeconds(.6f);
        SceneManager.LoadScene("game");
        gameManager.gametype = gameManager.Gametype.Classic;
    }
}
