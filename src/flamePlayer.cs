/*
 * Player flame: speed 500, set in Awake before the base Start pushes it.
 */
using UnityEngine;

public class flamePlayer : flame
{
	void Awake()
	{
		speed = 500;
	}
}
