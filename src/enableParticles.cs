/*
 * Activates the first child 0.05 seconds after start, so the object needs at least one child.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enableParticles : MonoBehaviour
{
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.05f);
        transform.GetChild(0).gameObject.SetActive(true);
    }
}
