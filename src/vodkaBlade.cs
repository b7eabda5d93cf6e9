/*
 * Alternates the trail's width multiplier between 0.2 and 0.5 every 0.2 seconds, from a Start
 * coroutine that loops for the object's lifetime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class vodkaBlade : MonoBehaviour
{
    TrailRenderer tr;
    float currentSize = 0.2f;

    IEnumerator Start()
    {
        tr = GetComponent<TrailRenderer>();
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            // Exact float comparison holds because currentSize only ever takes these two literals.
            if (currentSize == 0.2f)
            {
                currentSize = 0.5f;
            }
            else if (currentSize == 0.5f)
            {
                currentSize = 0.2f;
            }
            tr.widthMultiplier = currentSize;
        }
    }
}
