/*
 * Removes its GameObject two seconds after the component starts, without any condition.
 */
using UnityEngine;

public class destroyItself : MonoBehaviour
{
    void Start()
    {
        Destroy(this.gameObject, 2f);
    }
}
