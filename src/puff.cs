/*
 * Emits three particles at once, starts the system, and removes itself after one second.
 */
using UnityEngine;

public class puff : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		GetComponent<ParticleSystem> ().Emit (3);
		GetComponent<ParticleSystem> ().Play();
		Destroy (gameObject, 1.0f);

	}
}
