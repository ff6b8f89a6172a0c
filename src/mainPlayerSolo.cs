/*
 * On wake, binds anim to the Animator on child "ojos" and sets isPlayerSolo.
 */
using UnityEngine;

public class mainPlayerSolo : mainPlayer {
	
	void Awake () {
		anim = transform.Find ("ojos").GetComponent<Animator> ();
		isPlayerSolo = true;
	}
}
