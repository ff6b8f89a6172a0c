/*
 * On start, emits a single particle, plays the system, then destroys its own object one second
 * later.
 */
using UnityEngine;

public class sparks : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        GetComponent<ParticleSystem>().Emit(1);
        GetComponent<ParticleSystem>().Play();
        Destroy(gameObject, 1);
    }
}
