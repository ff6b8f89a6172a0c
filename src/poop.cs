/*
 * Lives about 10 s at most: after 9 s it plays "fadeOut" and is destroyed 1 s later. If it first
 * touches a brick, heart, bluePill or chili, it spawns prefSplat at that object's position and
 * rotation and is destroyed at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class poop : MonoBehaviour {
	public GameObject prefSplat; 
	// Use this for initialization
	void Start () 
	{
		StartCoroutine (FadeOut());
		StartCoroutine (ActivateCollider());
	}

	IEnumerator FadeOut()
	{
		yield return new WaitForSeconds (9.0f);
		GetComponent<Animation> ().Play ("fadeOut");
		yield return new WaitForSeconds (1.0f);
		DestroyMe ();
	}

	void DestroyMe()
	{
		Destroy (gameObject);
	}

	IEnumerator ActivateCollider()
	{
		// Even a zero-second wait yields, so enabling the collider is deferred past Start's frame.
		yield return new WaitForSeconds (0.0f);
		GetComponent<BoxCollider2D> ().enabled = true;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.CompareTag ("brick") || other.gameObject.CompareTag("heart") || other.gameObject.CompareTag("bluePill") || other.gameObject.CompareTag("chili"))
		{
			Instantiate (prefSplat, other.transform.position, other.transform.rotation);
			Destroy (gameObject);
		}
	}
}
