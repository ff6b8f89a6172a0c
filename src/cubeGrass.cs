using UnityEngine;

public class cubeGrass : MonoBehaviour
{
	public bool fgirar;

	// Use this for initialization
	void Start () {
		fgirar = true;
	}

	// Update is called once per frame
	void Update () {
		if(fgirar)
		{
			// Turns slowly, 2 degrees per second, while fgirar is set.
			transform.Rotate(new Vector3(0, 0, Time.deltaTime * 2));
		}
	}
}
