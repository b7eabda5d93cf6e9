/*
 * Controls a rocket. In Classic mode, cutting it freezes it and sets gameManager.status to 1,
 * which ends the round. In Arcade mode, it costs ten points through cutRocket and explodes. Each
 * frame it explodes while defense, loss or end state is set, raises its gravity once it reaches y
 * 0, and removes itself after falling back to y -6.
 */
using UnityEngine;


public class missile : MonoBehaviour
{
    public GameObject rocketFX;
    public GameObject losePointsObj;
    public GameObject snd;
    public GameObject sndExplosion;
    bool isAbove;
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Matches the collider's name rather than its tag, and ignores cuts after a loss.
        if (collision.name == "blade" && gameManager.isLose == false)
        {
            if(gameManager.gametype == gameManager.Gametype.Classic)
            {
                Instantiate(sndExplosion);
                transform.localScale = new Vector3(1, 1, 1);
                transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;

                // A static body holds the rocket in place while the screen explosion plays.
                GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
                FindObjectOfType<gameManager>().status = 1;
                GameObject.FindGameObjectWithTag("ES").GetComponent<Animator>().Play("explodeScreen",0,0.1f);
            }
            else if(gameManager.gametype == gameManager.Gametype.Arcade)
            {
                Instantiate(snd);
                gameManager.cuttedRockets++;
                FindObjectOfType<gameManager>().cutRocket();
                GameObject losePointsClone = Instantiate(losePointsObj, transform.position, Quaternion.identity);
                Destroy(losePointsClone, 1);
                explode();
            }
            
            
        }
    }
   public void explode()
    {
        Instantiate(rocketFX, transform.position, transform.rotation);

        Destroy(gameObject);
    }

    void Update()
    {
        if(gameManager.isDefense || gameManager.isLose || gameManager.isEndState)
        {
            explode();
        }
        if (transform.position.y >= 0)
        {
            GetComponent<Rigidbody2D>().gravityScale = 1.5f;
            // isAbove ensures that only a rocket that has already risen past y 0 is removed at y
            // -6.
            isAbove = true;
        }
        if (transform.position.y <= -6 && isAbove)
        {
            Destroy(gameObject);
        }
    }
}
