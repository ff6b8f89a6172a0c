/*
 * Blue bug: sets its flag and animators in Awake, before Start gives it five lives.
 */
using UnityEngine;

public class bugBlue : bug
{
	void Awake()
	{
		isBlueBug = true;
		animBody = transform.Find("body").GetComponent<Animator>();
        animFace = transform.Find("face").GetComponent<Animator>();
	}
}
