/*
 * On a blade-tagged trigger hit, plays a sound and an effect, turns the post-processing vignette
 * cyan, and sets gameManager's power-up flag, a 2x multiplier and a 1.1 time scale. After
 * effectTime it resets them and destroys itself. The object is moved 100 units down rather than
 * destroyed at once, so the resetting coroutine survives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.PostProcessing;

public class ushanka : MonoBehaviour
{
    public GameObject explodeEffect;
    public PostProcessingProfile profile;
    VignetteModel.Settings vSettings;
    public GameObject snd;

    float effectTime = 10;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "blade")
        {
            Instantiate(snd);
            vSettings = profile.vignette.settings;
            vSettings.intensity = 0.8f;
            vSettings.color = Color.cyan;
            profile.vignette.settings = vSettings;
            GameObject.FindGameObjectWithTag("pupopup").GetComponent<Animator>().Play("pupopup", 0, 0.1f);
            gameManager.isPU = true;
            Time.timeScale = 1.1f;
            gameManager.multiplier = 2;
            gameManager.powerUpsColected += 1;
            FindObjectOfType<gameManager>().usePowerUp(1);
            // WaitForSeconds uses scaled time, so at a timeScale of 1.1 the 10 seconds pass in
            // about 9.1 real seconds.
            StartCoroutine(endEffect(effectTime));
            GameObject EffectClone = Instantiate(explodeEffect, transform.position, transform.rotation);
            Destroy(EffectClone, 2f);
            transform.position += Vector3.down * 100;
        }
    }
    IEnumerator endEffect(float delay)
    {
        yield return new WaitForSeconds(delay);
        gameManager.isPU = false;
        gameManager.multiplier = 1;
        FindObjectOfType<gameManager>().usePowerUp(10);
        Time.timeScale = 1;
        // vSettings still holds the copy edited on hit, so only intensity and colour change back.
        vSettings.intensity = 0.4f;
        vSettings.color = Color.black;
        profile.vignette.settings = vSettings;
        Destroy(gameObject);
    }
}
