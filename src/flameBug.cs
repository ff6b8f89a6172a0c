/*
 * Bug flame: speed 200, set in Awake before the base Start pushes it.
 */
using UnityEngine;

public class flameBug : flame
{
	void Awake()
	{
		speed = 200;
	}
}
