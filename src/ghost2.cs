/*
 * Emits one particle, plays the system, then removes the object two seconds later.
 */
using UnityEngine;

public class ghost2 : MonoBehaviour {

    // Use this for initialization
    void Start () {
        GetComponent<ParticleSystem>().Emit(1);
        GetComponent<ParticleSystem>().Play();
        Destroy(gameObject, 2);
    }
}
