/*
 * Runs the level-select map. Start marks each of ten level markers from the PlayerPrefs unlock and
 * completion flags, and the map music follows the static sharedGameData.fMute. The static Instance
 * set in Awake exposes fLevelSelected through Get. The level marker scripts and GoToMenu both
 * check and set that flag, so only the first of a level pick or a menu exit goes ahead. Get
 * returns null until Awake has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class map1 : MonoBehaviour {
	private Button musicButton;
	public Sprite spriteNotMusic;
	public Sprite spriteMusicP;
	public Sprite spriteMusicU;
	static map1 Instance;
	public bool fLevelSelected;

	void Awake () {
		Instance = this;
		// GameObject.Find only returns active objects, so both wrappers must be active when Awake
		// runs.
		GameObject.Find ("wrapperButtonsMobile").SetActive(false);
		GameObject.Find("wrapperMobile").SetActive(false);
	}

	public static map1 Get()
	{
		return Instance;
	}

	void Start () {
		musicButton = GameObject.Find ("musicButton").GetComponent<Button>();
		PlaySoundMap ();
		fLevelSelected = false;
		GameObject.Find ("blackScreenUI").GetComponent<Animation> ().Play ("fadeOutPlayersUI");
		// Level 1 is forced unlocked and saved before the loop reads its flag.
		PlayerPrefs.SetInt("Lv1unlocked",1);
		// For i = 3 the loop finds "level3" and reads "Lv3unlocked" and "Lv3completed". GetInt
		// gives 0 for missing keys, so levels with no saved flags count as locked.
		for (int i = 1; i < 11; i++) 
		{
			GameObject nameLevel = GameObject.Find("level" + i.ToString());
			if (PlayerPrefs.GetInt("Lv"+i.ToString()+"unlocked") == 1) 
			{
				nameLevel.transform.Find("skinB").gameObject.SetActive(false);

				// An unlocked level that is not completed hides fork. A completed one keeps fork
				// and stops the skin's Animation. A locked one hides both skin and fork, leaving
				// skinB.
				if(PlayerPrefs.GetInt("Lv"+i.ToString()+"completed") != 1)
				{
					nameLevel.transform.Find("fork").gameObject.SetActive(false);
				}
				else
				{
					nameLevel.transform.Find("skin").GetComponent<Animation>().enabled = false;
				}
			} 
			else 
			{
				nameLevel.transform.Find("skin").gameObject.SetActive(false);
				nameLevel.transform.Find("fork").gameObject.SetActive(false);
			}
		}
	}

	void PlaySoundMap()
	{
		// Only reads fMute; MuteSound flips the flag and then applies the same sprite pairs.
		SpriteState state = new SpriteState();
		if (!sharedGameData.fMute)
		{
			GameObject.Find ("mapSound").GetComponent<AudioSource> ().Play ();
			musicButton.image.sprite = spriteMusicU;
			state.highlightedSprite = spriteMusicU;
			state.pressedSprite = spriteMusicP;
		}
		else
		{
			GameObject.Find ("mapSound").GetComponent<AudioSource> ().Stop();
			musicButton.image.sprite = spriteNotMusic;
			state.highlightedSprite = spriteNotMusic;
			state.pressedSprite = spriteMusicP;
		}
		musicButton.spriteState = state;
	}

	public void GoToMenu()
	{
		// The shared lock also stops the menu once a level has been chosen.
		if (!fLevelSelected)
		{
			StartCoroutine (CoGoToMenu());
		}
	}

	public IEnumerator CoGoToMenu()
	{
		GameObject.Find ("mapSound").GetComponent<AudioSource> ().Stop ();
		GameObject.Find ("botonSound").GetComponent<AudioSource> ().Play ();
		map1.Get().fLevelSelected = true;
		GameObject.Find ("blackScreenUI").GetComponent<Animation> ().Play ("fadeInPlayersUI");
		// Blocking raycasts on the black screen stops further clicks during the 2 s fade before
		// "versus" loads.
		GameObject.Find("blackScreenUI").GetComponent<CanvasGroup> ().blocksRaycasts = true;
		yield return new WaitForSeconds (2.0f);
		SceneManager.LoadScene ("versus");
	}

	public void MuteSound()
	{
		SpriteState state = new SpriteState();
		GameObject.Find ("botonSound").GetComponent<AudioSource> ().Play ();
		if (!sharedGameData.fMute) 
		{
			sharedGameData.fMute = true;
			GameObject.Find ("mapSound").GetComponent<AudioSource> ().Stop();
			musicButton.image.sprite = spriteNotMusic;
			state.highlightedSprite = spriteNotMusic;
			state.pressedSprite = spriteMusicP;
		} 
		else 
		{
			sharedGameData.fMute = false;
			GameObject.Find ("mapSound").GetComponent<AudioSource> ().Play ();
			musicButton.image.sprite = spriteMusicU;
			state.highlightedSprite = spriteMusicU;
			state.pressedSprite = spriteMusicP;
		}
		musicButton.spriteState = state;
	}
}
