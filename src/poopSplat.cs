/*
 * Its public DestroyMe removes the whole GameObject, not just this component.
 */
using UnityEngine;

public class poopSplat : MonoBehaviour {

	public void DestroyMe()
	{
		Destroy (gameObject);
	}
}
