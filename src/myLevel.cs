/*
 * Exposes the most recently woken instance's currentLevel through Get, which is null before any
 * Awake.
 */
using UnityEngine;

public class myLevel : MonoBehaviour {
	static myLevel Instance;
	public int currentLevel;

	void Awake () {
		Instance = this;
	}
	
	public static myLevel Get()
	{
		return Instance;
	}
}
