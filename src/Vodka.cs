/*
 * Bottle target that scores when a blade touches it, splitting into two flying halves, and costs a
 * point if it drops out of view after rising. Update raises gravity once the bottle reaches y 0
 * and records that it has been above; a later fall to y -6 or lower calls losePoint. Static flags
 * on gameManager for a loss or end state make every bottle explode.
 */
using UnityEngine;
using TMPro;

public class Vodka : MonoBehaviour
{
    public GameObject hitFx;
    public GameObject top, bottom;
    public GameObject breakSound;

    private bool isAbove;

    public GameObject getPoint;
    private Color32 textColor;

    private int randomizer;

    private int vPoints = 1;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "blade")
        {
            // The integer overload excludes 10, so values run 0 to 9; 0, 1 and 2 give a 30% chance
            // of 5 points instead of 1.
            randomizer = Random.Range(0, 10);
            if(randomizer <= 2)
            {
                vPoints = 5;
            }
            GameObject v = Instantiate(getPoint, transform.position, Quaternion.identity);
            // The shown value is scaled by the static multiplier, so 5 points at multiplier 2
            // shows +10, while CutVodka receives the unscaled 5.
            v.GetComponent<TextMeshPro>().text = "+" + (vPoints * gameManager.multiplier).ToString();
            Destroy(v, 1f);

            FindObjectOfType<gameManager>().CutVodka(vPoints);

            explode();
            vPoints = 1;
        }
    }

    public void explode()
    {
        GameObject fx = Instantiate(hitFx, transform.position, transform.rotation);
        Destroy(fx, 2f);


        GameObject topClone = Instantiate(top, transform.position, transform.rotation);
        topClone.GetComponent<Rigidbody2D>().AddForce((transform.right + transform.up) * 10f, ForceMode2D.Impulse);


        GameObject bottomClone = Instantiate(bottom, transform.position, transform.rotation);
        bottomClone.GetComponent<Rigidbody2D>().AddForce((-transform.right + transform.up) * 10f, ForceMode2D.Impulse);

        GameObject.Find("background").GetComponent<Animator>().Play("menelZoom", 0, .4f);

        GameObject snd = Instantiate(breakSound);
        Destroy(snd, 1);
        Destroy(topClone, 2f);
        Destroy(bottomClone, 2f);

        Destroy(this.gameObject);
    }

    private void Update()
    {
        if(gameManager.isLose || gameManager.isEndState)
        {
            explode();
        }
        if(this.transform.position.y >= 0)
        {
            GetComponent<Rigidbody2D>().gravityScale = 1.5f;
            isAbove = true;
        }
        if(this.transform.position.y <= -6 && isAbove)
        {
            losePoint();
        }
    }

    void losePoint()
    {
        // Only Classic mode charges a point here; in other modes the bottle is left as it is.
        if(!gameManager.isLose && gameManager.gametype == gameManager.Gametype.Classic)
        {
            FindObjectOfType<gameManager>().TakePoint();
            Destroy(this.gameObject);
        }
    }
}
