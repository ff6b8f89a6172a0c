/*
 * Shows a short-lived translucent copy. On Start it applies ghostSprite and ghostLocalScale at 0.2
 * alpha, then it destroys itself once 0.1 s of frame time has added up.
 */
using UnityEngine;

public class playerGhost : MonoBehaviour {
	SpriteRenderer mySpriteRendere;
	public Sprite ghostSprite;
	public Vector3 ghostLocalScale;
	float timer;
	// Use this for initialization
	void Start () {
		mySpriteRendere = GetComponent<SpriteRenderer> ();
		transform.localScale = ghostLocalScale;
		mySpriteRendere.sprite = ghostSprite;
		mySpriteRendere.color = new Color (1.0f, 1.0f, 1.0f, 0.2f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		timer += Time.deltaTime;
	 
		if (timer >= 0.1f) 
		{
			Destroy (gameObject);
		}
	}
}
