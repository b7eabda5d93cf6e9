/*
 * Spawns waves of bottles, and sometimes one rocket, from below the screen at a growing pace until
 * the game is lost or ends. Update keeps its timing in static fields shared by all generators.
 * Each wave starts delayed coroutines that pick a spawn x on the side opposite the previous spawn
 * and launch the object upward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class VodkaGenerator : MonoBehaviour
{
	public GameObject[] objects;
	public GameObject rocket;

	public static float waveDelay = 2f;

    public static float waveTimer;

    private int rocketAmount;

    public static int currentWave;


    public float velocity = 10f;

    private int waveAmount = 3;

    private Vector3 previousPos;
    private Vector2 vodkaPos;

    private float generationDelay = 0.2f;

    private void Update()
    {
        if(gameManager.isLose || gameManager.isEndState)
        {
            return;
        }

        waveTimer += Time.deltaTime;
        if (waveTimer >= waveDelay)
        {
            // The maximum is exclusive, so waves 0 and 1 give no rocket and later waves give 0 or
            // 1.
            rocketAmount = Random.Range(0, Mathf.Clamp(currentWave,1,2));
            waveTimer = 0;
            
            currentWave++;
            // This uses the incremented count: wave 4 gives 2.5 s, and wave 12 would give 1.44 s,
            // which is raised to the 1.5 s floor.
            waveDelay = 5 / Mathf.Sqrt(currentWave);
            if(waveDelay < 1.5f)
            {
                waveDelay = 1.5f;
            }


            waveAmount = Random.Range(3, 5)* gameManager.multiplier;
            for (int i = 0; i < waveAmount; i++)
            {
                generationDelay = Random.Range(0.5f, 2f);
                StartCoroutine(Generate(objects[Random.Range(0,objects.Length)], generationDelay));

                // Only the first iteration can bring rocketAmount down to 0, so a wave has at most
                // one rocket.
                rocketAmount -= 1;
                if(rocketAmount >= 0 && !gameManager.isDefense)
                {
                    StartCoroutine(Generate(rocket, generationDelay));
                }
            }
        }
    }

    private IEnumerator Generate(GameObject vodkaType, float delay)
    {
        yield return new WaitForSeconds(delay);

        // With previousPos starting at x 0, the first spawn lands in 1 to 7; a previous x of 4
        // gives -7 to 3.
        if (previousPos.x <= 0)
            vodkaPos = new Vector2(Random.Range(previousPos.x + 1, 7), -8);
        else
            vodkaPos = new Vector2(Random.Range(-7, previousPos.x - 1), -8);


        GameObject vodka = Instantiate(vodkaType, vodkaPos, Quaternion.identity);
        vodka.GetComponent<Rigidbody2D>().AddForce(vodka.transform.up * velocity, ForceMode2D.Impulse);
        vodka.GetComponent<Rigidbody2D>().AddTorque(Random.Range(-3f, 3f), ForceMode2D.Impulse);
        previousPos = vodka.transform.position;
    }
}
