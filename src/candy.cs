/*
 * Gives a candy a random colour. One second after it appears, the candy's rigidbody becomes
 * kinematic, so forces and gravity stop moving it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class candy : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<SpriteRenderer>().color = new Color(Random.value, Random.value, Random.value);
        StartCoroutine(ActivateKinematic());
    }

    IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(7);
        GetComponent<Animation>().Play("fadeOut");
    }

    IEnumerator DestroyMe()
    {
        yield return new WaitForSeconds(8f);
        Destroy(gameObject);
    }

    IEnumerator ActivateKinematic()
    {
        yield return new WaitForSeconds(1f);
        GetComponent<Rigidbody2D>().isKinematic = true;
    }
}
