using UnityEngine;

public class flameSparks : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		// A single burst of 5 particles; the object is gone after 2 seconds.
		GetComponent<ParticleSystem>().Emit(5);
		Destroy(gameObject, 2);
	}
}
