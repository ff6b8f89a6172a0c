/*
 * Removes the firework explosion object three seconds after it appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fireworkExplosion : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Destroyme());
    }

    private IEnumerator Destroyme()
    {
        yield return new WaitForSeconds(3);
        Destroy(gameObject);
    }
}
