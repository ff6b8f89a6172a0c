/*
 * Green bug: sets its flag and animators in Awake, before Start gives it one life.
 */
using UnityEngine;

public class bugGreen : bug
{
	void Awake()
	{
		isGreenBug = true;
		animBody = transform.Find("body").GetComponent<Animator>();
        animFace = transform.Find("face").GetComponent<Animator>();
    }
}
