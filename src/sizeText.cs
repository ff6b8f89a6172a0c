using UnityEngine;

public class sizeText : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Sorting layer must exist in project settings.
		GetComponent<Renderer> ().sortingLayerName = "powerUps";
	}
}
