/*
 * Power-up that, when cut by a blade, tints the vignette red and detonates every object tagged
 * missile. For 15 seconds it sets the static isDefense flag, which stops VodkaGenerator from
 * launching rockets.
 */
using UnityEngine;
using UnityEngine.PostProcessing;

public class defenseSystem : MonoBehaviour
{
    public GameObject explodeEffect;
    public PostProcessingProfile profile;
    VignetteModel.Settings vSettings;

    public GameObject snd;

    private float effectTime = 15;


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "blade")
        {
            Instantiate(snd);
            vSettings = profile.vignette.settings;
            vSettings.intensity = 0.6f;
            vSettings.color = Color.red;
            profile.vignette.settings = vSettings;
            GameObject.FindGameObjectWithTag("pupopup").GetComponent<Animator>().Play("pupopup", 0, 0.1f);

            gameManager.isPU = true;
            gameManager.isDefense = true;
            gameManager.powerUpsColected += 1;
            FindObjectOfType<gameManager>().usePowerUp(2);

            GameObject[] missiles = GameObject.FindGameObjectsWithTag("missile");
            foreach (GameObject m in missiles)
            {
                // Every object with this tag must carry a missile component, or GetComponent
                // returns null here.
                m.GetComponent<missile>().explode();
            }

            StartCoroutine(endEffect(effectTime));

            GameObject Fx = Instantiate(explodeEffect, transform.position, transform.rotation);
            Destroy(Fx, 2f);
            // The object is pushed far off screen instead of destroyed so the 15 second coroutine
            // can finish and clear the flags.
            transform.position += Vector3.down * 100;
        }
    }

    private System.Collections.IEnumerator endEffect(float delay)
    {

        yield return new WaitForSeconds(delay);
        // Both flags are cleared together; if a second pickup happens during the effect, whichever
        // coroutine ends first clears them.
        gameManager.isPU = false;
        gameManager.isDefense = false;
        FindObjectOfType<gameManager>().usePowerUp(10);
        vSettings.intensity = 0.4f;
        vSettings.color = Color.black;
        profile.vignette.settings = vSettings;
        Destroy(this.gameObject);
    }
}
