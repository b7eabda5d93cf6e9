/*
 * Power-up that, when cut by a blade, slows time to 0.4, tints the vignette yellow and adds 10
 * seconds in Arcade mode. It restores all of these after its effect time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.PostProcessing;

public class clock : MonoBehaviour
{
    public GameObject explodeEffect;
    public PostProcessingProfile profile;
    VignetteModel.Settings vSettings;

    public GameObject snd;

    private float effectTime = 5f;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "blade")
        {
            Instantiate(snd);
            vSettings = profile.vignette.settings;
            vSettings.intensity = 0.6f;
            vSettings.color = Color.yellow;
            // The edited copy is assigned back so the shared profile takes the change; endEffect
            // reuses the same copy.
            profile.vignette.settings = vSettings;
            GameObject.FindGameObjectWithTag("pupopup").GetComponent<Animator>().Play("pupopup",0, 0.1f);

            gameManager.isPU = true;
            gameManager.powerUpsColected += 1;
            FindObjectOfType<gameManager>().usePowerUp(0);
            if(gameManager.gametype == gameManager.Gametype.Arcade)
            {
                gameManager.entireTime += 10;
            }
            Time.timeScale = .4f;
            // WaitForSeconds counts scaled time, so 5 seconds at a 0.4 time scale last 12.5 real
            // seconds.
            StartCoroutine(endEffect(effectTime));

            GameObject Fx = Instantiate(explodeEffect, transform.position, transform.rotation);
            Destroy(Fx, 2f);
            // Moving the object away instead of destroying it keeps this coroutine running until
            // endEffect destroys it.
            transform.position += Vector3.down * 100;
        }
    }

    private IEnumerator endEffect(float delay)
    {

        yield return new WaitForSeconds(delay);
        gameManager.isPU = false;
        Time.timeScale = 1f;
        FindObjectOfType<gameManager>().usePowerUp(10);
        vSettings.intensity = 0.4f;
        vSettings.color = Color.black; 
        profile.vignette.settings = vSettings;
        Destroy(this.gameObject);
    }
}
