/*
 * Shrinks the chilli sprite to zero and plays its spawn-in animation.
 */
using UnityEngine;

public class chilli : MonoBehaviour
{
	void Start()
	{
		transform.Find("sprite").localScale = Vector3.zero;
		transform.Find("sprite").GetComponent<Animation>().Play("spawnedBrick");
	}
}
