/*
 * On Start, spawns three copies of pStrongPref, all at this spawner's position and rotation.
 */
using UnityEngine;

public class powerUpSpawner : MonoBehaviour {
	public GameObject pStrongPref;
	public GameObject pKillPref;
	// Use this for initialization
	void Start () {
		for (int i = 0; i < 3; i++) 
		{
			Instantiate (pStrongPref, transform.position, transform.rotation);
		}
	}
}
