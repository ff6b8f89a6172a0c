/*
 * Plays a camera shake animation on request; bug and flame scripts call it through Camera.main.
 */
using UnityEngine;

public class camera : MonoBehaviour
{
	private Transform target;
	private Vector3 tar;
	private Vector3 cam;
	private bool playerSpawned;

	public void ShakeCamera()
	{
		// Stopping all three clips first makes a new shake start fresh instead of overlapping a
		// running one.
		GetComponent<Animation>().Stop("shakeCamera");
		GetComponent<Animation>().Stop("shakeCamera2");
        GetComponent<Animation>().Stop("shakeCamera3");
        switch (Random.Range(1,3))
		{
			case 0:
				GetComponent<Animation>().Play("shakeCamera");
				break;
			case 1:
				GetComponent<Animation>().Play("shakeCamera2");
				break;
            case 2:
                GetComponent<Animation>().Play("shakeCamera3");
                break;
        }
	}
}
