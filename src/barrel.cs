/*
 * Barrel that hangs in place while a blade hits it, scoring one point per hit and showing a
 * running +N counter. It explodes three seconds after spawning however often it was hit. Start
 * takes the counter from the first child and starts the timer, and Update keeps the counter beside
 * the barrel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class barrel : MonoBehaviour
{
    private int extraPoints;
    private TextMeshPro extraCounter;
    private GameObject counterObj;
    private Animator counter, obj, cameraObj;

    public GameObject explosion, impact;
    public GameObject hitSnd, explosionSnd;


    private void Start()
    {
        counterObj = transform.GetChild(0).gameObject;
        extraCounter = counterObj.GetComponent<TextMeshPro>();
        extraCounter.text = "+0";
        StartCoroutine(explode());
        counter = extraCounter.GetComponent<Animator>();
        obj = GetComponent<Animator>();
        cameraObj = Camera.main.GetComponent<Animator>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "blade")
        {
            Instantiate(hitSnd);
            GameObject Fx = Instantiate(impact, transform.position, transform.rotation);
            Destroy(Fx, 1f);

            GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);
            // Zeroing velocity and freezing all constraints stops the barrel where it was hit, and
            // it stays stopped until it explodes.
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            extraPoints += 1;
            counterObj.SetActive(true);
            extraCounter.text = "+" + extraPoints;
            FindObjectOfType<gameManager>().CutVodka(1);
            obj.Play("barrelHit", 0, 0.7f);
            counter.Play("textShake", 0, 0.7f);
            cameraObj.Play("cameraShake", 0, 0.4f);
        }
    }

    private void Update()
    {
        // The counter sits 2 units up and 2 units right of the barrel in world space, whatever the
        // barrel's rotation.
        counterObj.transform.position = transform.position + Vector3.up * 2 + Vector3.right * 2;
        counterObj.transform.rotation = Quaternion.Euler(new Vector3(0,0,-transform.rotation.z));
    }
    private IEnumerator explode()
    {
        yield return new WaitForSeconds(3f);
        Instantiate(explosionSnd);
        GameObject Fx = Instantiate(explosion, transform.position, transform.rotation);
        Destroy(Fx, 2f);
        Destroy(gameObject);
    }
}
