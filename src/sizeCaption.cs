using UnityEngine;

public class sizeCaption : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Draws on the "faces" layer at order 4 so it sorts above lower orders there.
		GetComponent<Renderer> ().sortingLayerName = "faces";
		GetComponent<Renderer> ().sortingOrder = 4;
	}
}
