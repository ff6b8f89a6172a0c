/*
 * Clicking this level 6 marker while map1 has no selection claims the shared flag, plays click
 * feedback, and loads scene "level6" after a 1 s pause and a 2 s transition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class mapLv6 : MonoBehaviour {

	void OnMouseDown () 
	{
		if (!map1.Get().fLevelSelected) 
		{
			StartCoroutine (CoLoadLevel());
			GetComponent<Animation>().enabled = true;
			GetComponent<Animation> ().Stop ("heartBeat");
			GetComponent<Animation> ().Play ("heartBeat");
			transform.Find ("shine").GetComponent<Animator> ().SetTrigger ("shine");
			GameObject.Find ("botonSound").GetComponent<AudioSource> ().Play ();
			map1.Get ().fLevelSelected=true;
		}
	}

	public IEnumerator CoLoadLevel()
	{
		yield return new WaitForSeconds (1.0f);
		GameObject.Find ("mapSound").GetComponent<AudioSource> ().Stop ();
		GameObject.Find ("transitionSound").GetComponent<AudioSource> ().Play ();
		GameObject.Find ("transitionSideUI").GetComponent<transitionSide> ().DoAnimation ();
		// Blocking raycasts on the side transition keeps clicks off the map during the last 2 s
		// before the load.
		GameObject.Find ("transitionSideUI").GetComponent<CanvasGroup> ().blocksRaycasts = true;
		yield return new WaitForSeconds (2.0f);
		SceneManager.LoadScene ("level6");
	}
}
