/*
 * Keeps the minimap camera centred on the transform passed to AttachCameraToPlayer, at z -10;
 * until then it stays where it is.
 */
using UnityEngine;

public class cameraMiniMap : MonoBehaviour
{
	private Transform target;
	private Vector3 tar;
	private bool playerSpawned;

	void Start()
	{
		playerSpawned = false;
	}

	void Update()
	{
		if (playerSpawned)
		{
			transform.position = new Vector3(target.position.x, target.position.y, -10);
		}
	}

	public void AttachCameraToPlayer(Transform tran)
	{
		target = tran;
		playerSpawned = true;
	}
}
