/*
 * Launches a firework ball upward with a random push and plays one of three launch sounds. After a
 * delay it plays one of four burst sounds, spawns the Explosion prefab at the ball's position and
 * removes the ball.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fireworkBall : MonoBehaviour
{
	private Rigidbody2D rb;
	public GameObject Explosion;

	// Use this for initialization
	void Start () {
        rb = GetComponent<Rigidbody2D>();
        // With integer arguments Random.Range returns 200 to 299; AddForce in its default Force
        // mode applies it once along the ball's local up.
        float forceAmount = Random.Range(200,300);
        rb.AddForce(transform.up * forceAmount);
        switch(Random.Range(0, 3))
        {
            case 0:
                GameObject.Find("fireL1").GetComponent<AudioSource>().Play();
                break;
            case 1:
                GameObject.Find("fireL2").GetComponent<AudioSource>().Play();
                break;
            case 2:
                GameObject.Find("fireL3").GetComponent<AudioSource>().Play();
                break;
        }
        float waitTime = Random.Range(2, 3);
        StartCoroutine(DoExplosion(waitTime));
	}

    private IEnumerator DoExplosion(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // The upper bound is exclusive, so 0 to 3 selects among the four fireE sources.
        int gRandom = Random.Range(0, 4);
        switch (gRandom)
        {
            case 0:
                GameObject.Find("fireE1").GetComponent<AudioSource>().Play();
                break;
            case 1:
                GameObject.Find("fireE2").GetComponent<AudioSource>().Play();
                break;
            case 2:
                GameObject.Find("fireE3").GetComponent<AudioSource>().Play();
                break;
            case 3:
                GameObject.Find("fireE4").GetComponent<AudioSource>().Play();
                break;
        }
        Instantiate(Explosion, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
