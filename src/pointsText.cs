/*
 * Destroys its own GameObject one second after Start.
 */
using UnityEngine;

public class pointsText : MonoBehaviour {

	void Start () {
		Destroy (gameObject, 1.0f);
	}
}
