using UnityEngine;

public class ghost : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		// Emits one particle and removes the object after 2 seconds.
		GetComponent<ParticleSystem>().Emit(1);
		GetComponent<ParticleSystem>().Play();
		Destroy(gameObject, 2);
	}
}
