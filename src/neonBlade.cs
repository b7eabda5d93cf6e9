/*
 * Every 0.1 seconds, steps the shared trail material through red, blue, green and yellow, and
 * copies that colour to the trail's start and end colours, so one full cycle takes 0.4 seconds.
 */
using UnityEngine;

public class neonBlade : MonoBehaviour
{
    private int colorIndex;
    private float timer = 0.0f;

    public Material trailMat;

    private void Update()
    {
        timer += Time.deltaTime;
        if (timer >= 0.1f)
        {
            timer = 0;//reseting Timer
            // The index is advanced before the switch, so the first change shows blue, not red;
            // resetting the timer to zero drops any overshoot past 0.1.
            colorIndex++;
            if (colorIndex > 3)
            {
                colorIndex = 0;
            }

            switch (colorIndex)
            {
                case 0:
                    trailMat.color = Color.red;
                    break;
                case 1:
                    trailMat.color = Color.blue;
                    break;
                case 2:
                    trailMat.color = Color.green;
                    break;
                case 3:
                    trailMat.color = Color.yellow;
                    break;

            }
            GetComponent<TrailRenderer>().startColor = trailMat.color;
            GetComponent<TrailRenderer>().endColor = trailMat.color;
        }
    }
}
