/*
 * HideMe zeroes the CanvasGroup alpha only, leaving interactable and raycast settings unchanged.
 */
using UnityEngine;

public class menu : MonoBehaviour {

	public void HideMe()
	{
		GetComponent<CanvasGroup> ().alpha = 0.0f;
	}
}
