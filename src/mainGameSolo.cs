/*
 * Runs the solo mode of a grid game: it builds each level's board, spawns its items and bugs,
 * reads one player's input, and keeps the score and a bonus multiplier. It also moves between the
 * level-won and game-over sequences. Start resets state and calls InitGame, whose blanket
 * animation coroutine starts CreateBoard; CreateBoard fills the 11×7 int board through DoBoard,
 * turns each non-zero cell into a staggered spawn coroutine, and ends with AddPlayers, which
 * enables play. CheckLevelWon scores a bug's death and, once no bug-tagged object is left,
 * DoLevelCompletedScreen clears the board, sends forks and calls CreateBoard again for the next
 * level. DoLoseHeartLogic counts the remaining player objects as hearts and, when none are left,
 * runs DoLevelLostScreen, which loads the soloMenu scene. Scene objects are reached by
 * GameObject.Find and tags on each call, so those names and tags must exist in the scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using InControl;

/// <summary>
/// Single scene controller; Awake stores the instance so other code can reach it through the static
/// Get.
/// </summary>
public class mainGameSolo : MonoBehaviour
{

	/// <summary>
	/// Starts at 1 in Start and is raised by one in DoLevelCompletedScreen; CreateBoard passes it
	/// to DoBoard, and it sets the upper bound of the fork count.
	/// </summary>
	public int currentLevel;
	private GameObject[] bugsArray;
	private GameObject[] pikunikus1Array;

	private GameObject[] poopArray;
	private GameObject[] bombArray;
	private GameObject[] bricksArray;
	private GameObject[] heartsArray;
	private GameObject[] bluePillsArray;
	private GameObject[] chilisArray;
	private GameObject[] giftArray;


	/// <summary>
	/// Running total shown in the score label; IncreaseScore and AddToScore add to it, and
	/// DoLevelLostScreen copies it, truncated to int, into sharedGameData.cScore.
	/// </summary>
	private float score;
	/// <summary>
	/// Points a kill is worth while a bonus streak is active: DoBonusInteraction sets it to 5 times
	/// cntMultiplicator, and Update zeroes it when the 5 s streak timer runs out.
	/// </summary>
	public float scoreTemp;

	/// <summary>
	/// Number of forks for the current attack, 1 to 20; ForksAttack reads it after its 2 s delay,
	/// so it must not change between ForksWarning and that read.
	/// </summary>
	private int amoForks;

	/// <summary>
	/// False only until the first AddPlayers run; it gates one-time setup such as creating the
	/// player, starting music and fading in the players UI.
	/// </summary>
	private bool fPlayerAdded;

	/// <summary>
	/// Set in Awake to the last mainGameSolo that woke; Get returns it.
	/// </summary>
	private static mainGameSolo Instance;

	public GameObject prefPuff;
	public GameObject player1Pref;
	public GameObject player2Pref;
	public GameObject brickPref;
	private GameObject gBrickPref;
	public GameObject bluePillPref;
	public GameObject chiliPref;
	public GameObject heartPref;
	public GameObject bombPref;

	/// <summary>
	/// True while input is accepted; AddPlayers sets it after each board is built, and
	/// DoLevelLostScreen and the end of DoLevelCompletedScreen clear it.
	/// </summary>
	public bool fPartidaActiva;

	public GameObject bugGreenPref;
	public GameObject bugBluePref;
	public GameObject bugRedPref;
	public GameObject forkPref;
	public GameObject giftBoxPref;
	public GameObject pointsTextPref;


	/// <summary>
	/// Set once no player object is left; CreateBoard then schedules no cells.
	/// </summary>
	private bool playerIsDeath;

	public int bugsToKill;
	public int cntBugsKilled;

	public int skinBrick;

	public int cntHearts1;
	public int cntHearts2;

	public Image poopBar1;
	public Image poopBar2;

	/// <summary>
	/// Poop bar progress in the range 0 to 10, mapped to fillAmount 0 to 1; DoFill makes Update
	/// grow it, and Full means the poop action is available.
	/// </summary>
	private float currentPoopBarAmount1;
	private float currentPoopBarAmount2;
	private bool fPoopBarDoFill1;
	private bool fPoopBarDoFill2;

	private bool fPoopBarFull1;
	private bool fPoopBarFull2;


	public GameObject prefFirework;
	/// <summary>
	/// Handles kept so a running coroutine can be stopped or restarted; coroutineCreateBoard is the
	/// one stopped on game over.
	/// </summary>
	private Coroutine coroutineLevelLost;
	private Coroutine coroutineLoseHeart;
	private Coroutine coroutineCreateBoard;
	private Coroutine coroutineDoLevelCompleted;
	private Coroutine coroutineCheckLevelWon;

	/// <summary>
	/// Set at the start of DoLevelCompletedScreen so later level-won checks in the same round do
	/// nothing; AddPlayers clears it for the next level.
	/// </summary>
	private bool fLevelCompleted;


	private float posX1;
	private float posX2;
	private float posY1;
	private float posY2;

	//control escritorio
	private bool fAllowMoveH1;
	/// <summary>
	/// Edge-trigger latches for the gamepad: Update sets each back to true when its axis or button
	/// reads zero and clears it when the action fires, so holding an input triggers it once.
	/// </summary>
	private bool fAllowMoveV1;
	private bool fAllowB1; 
	private bool fAllowP1;

	//control into the game
	private InputDevice Control1;


	/// <summary>
	/// Seconds since the last kill while a bonus streak is on; cntMultiplicator is the streak level
	/// from 0 to 7.
	/// </summary>
	private float cntTimer;
	private int cntMultiplicator;
	private bool fOnBonus;

	public Text multiplicatorText1;
	public Text multiplicatorText2;

	private Color bonusColor;

	private Vector2 posA1;
	private Vector2 posB1;

	private int cntForBonusBoard;

	/// <summary>
	/// Level layout indexed [x, y], with x 0..10 and y 0..6 matching world positions. Cell codes as
	/// CreateBoard reads them: 0 empty, 1 brick, 2 heart, 3 blue pill, 4 bomb, 5 chili, 6 green
	/// bug, 7 blue bug, 8 red bug, 9 gift box.
	/// </summary>
	private int[,] board = new int[11, 7];

	void Awake ()
	{
		Instance = this;

	}// END of Awake


	public static mainGameSolo Get ()
	{
		return Instance;

	}//END of get


	void Start ()
	{

		// Resets all round state, turns the HUD elements back to zero rotation, hides the
		// transition sprite and fades the winner background out before InitGame starts the first
		// board.
		cntForBonusBoard = 0;

		GameObject.Find ("scoreShadow").GetComponent<Image> ().color = new Color (0, 0, 0, 0.5f);
		multiplicatorText1 = GameObject.Find ("multiplicatorText1").GetComponent<Text> ();
		multiplicatorText2 = GameObject.Find ("multiplicatorText2").GetComponent<Text> ();

		fOnBonus = false;
		cntTimer = cntMultiplicator = 0;

		fLevelCompleted = false;


		score = 0.0f;
		scoreTemp = 0.0f;

		playerIsDeath = false;

		currentLevel = 1;

		fPlayerAdded = false;

		GameObject.Find ("winnerBackground").GetComponent<Animation> ().Play ("fadeLabelOut");
		GameObject.Find ("transitionSprite").GetComponent<SpriteRenderer> ().enabled = false;


		cntHearts1 = 1;
		cntHearts2 = 1;

		currentPoopBarAmount1 = currentPoopBarAmount2 = 0.0f;

		fPoopBarDoFill1 = false;
		fPoopBarDoFill2 = false;
		fPoopBarFull1 = false;
		fPoopBarFull2 = false;

		cntBugsKilled = 0;

		GameObject.Find ("score").GetComponent<RectTransform> ().rotation = Quaternion.Euler (0.0f, 0.0f, 0.0f);
		GameObject.Find ("p1icon").GetComponent<RectTransform> ().rotation = Quaternion.Euler (0.0f, 0.0f, 0.0f);
		GameObject.Find ("p1heart1").GetComponent<RectTransform> ().rotation = Quaternion.Euler (0.0f, 0.0f, 0.0f);
		GameObject.Find ("p1heart2").GetComponent<RectTransform> ().rotation = Quaternion.Euler (0.0f, 0.0f, 0.0f);
		GameObject.Find ("p1heart3").GetComponent<RectTransform> ().rotation = Quaternion.Euler (0.0f, 0.0f, 0.0f);
		GameObject.Find ("poopBar1").GetComponent<RectTransform> ().rotation = Quaternion.Euler (0.0f, 0.0f, 0.0f);

		GameObject.Find ("p2icon").GetComponent<RectTransform> ().rotation = Quaternion.Euler (0.0f, 0.0f, 0.0f);
		GameObject.Find ("p2heart1").GetComponent<RectTransform> ().rotation = Quaternion.Euler (0.0f, 0.0f, 0.0f);
		GameObject.Find ("p2heart2").GetComponent<RectTransform> ().rotation = Quaternion.Euler (0.0f, 0.0f, 0.0f);
		GameObject.Find ("p2heart3").GetComponent<RectTransform> ().rotation = Quaternion.Euler (0.0f, 0.0f, 0.0f);
		GameObject.Find ("poopBar2").GetComponent<RectTransform> ().rotation = Quaternion.Euler (0.0f, 0.0f, 0.0f);

		InitGame ();
	}//END OF START



	/// <summary>
	/// Linear remap of value from [inMin, inMax] to [outMin, outMax] without clamping; for example
	/// Map(5, 0, 10, 0, 1) gives 0.5. An inMin equal to inMax divides by zero.
	/// </summary>
	float Map (float value, float inMin, float inMax, float outMin, float outMax)
	{
		return (value - inMin) * (outMax - outMin) / (inMax - inMin) + outMin;

	}//END OF MAP



	/// <summary>
	/// Sets bugsToKill from currentLevel for levels 1 to 10; any other level leaves the previous
	/// value in place.
	/// </summary>
	void BugsToKill ()
	{

		switch (currentLevel) {

		case 1:
			bugsToKill = 3;
			break;

		case 2:
			bugsToKill = 5;
			break;

		case 3:
			bugsToKill = 5;
			break;

		case 4:
			bugsToKill = 10;
			break;

		case 5:
			bugsToKill = 3;
			break;

		case 6:
			bugsToKill = 5;
			break;

		case 7:
			bugsToKill = 21;
			break;

		case 8:
			bugsToKill = 14;
			break;

		case 9:
			bugsToKill = 21;
			break;

		case 10:
			bugsToKill = 28;
			break;


		}//END of switch

	}//END of BugsToKill






	void Update ()
	{

		// Poop bar 1 gains 2.5 units a second, so an empty bar reaches 10 (fillAmount 1) in 4 s;
		// when full it stops filling, marks the poop action ready, and shows and enables
		// poopButton1.
		if (fPoopBarDoFill1) {
			currentPoopBarAmount1 += Time.deltaTime * 2.5f;
			poopBar1.fillAmount = Map (currentPoopBarAmount1, 0, 10, 0, 1);

			if (poopBar1.fillAmount >= 1.0f) {
				fPoopBarDoFill1 = false;
				fPoopBarFull1 = true;

				GameObject.Find ("poopButton1").GetComponent<CanvasGroup> ().ignoreParentGroups = true;
				GameObject.Find ("poopButton1").GetComponent<CanvasGroup> ().blocksRaycasts = true;

				GameObject.Find ("poopButton1").GetComponent<CanvasGroup> ().alpha = 1;
			}//END of if

		}//END of fPoopBarDoFill1

		// Poop bar 2 gains 1 unit a second, so it fills in 10 s; it only updates its own flags and
		// touches no button.
		if (fPoopBarDoFill2) {
			currentPoopBarAmount2 += Time.deltaTime * 1f;
			poopBar2.fillAmount = Map (currentPoopBarAmount2, 0, 10, 0, 1);

			if (poopBar2.fillAmount >= 1.0f) {
				fPoopBarDoFill2 = false;
				fPoopBarFull2 = true;
			}//END of if


		}//END of fPoopBarDoFill2


		// A bonus streak ends 5 s after the last DoBonusInteraction call, which resets cntTimer;
		// ending it zeroes the multiplier and scoreTemp and hides the bonus UI.
		if (fOnBonus) {
			cntTimer += Time.deltaTime;

			if (cntTimer > 5) {

				cntTimer = 0;
				fOnBonus = false;
				cntMultiplicator = 0;
				scoreTemp = 0;

				GameObject.Find ("bonusWrapper").GetComponent<CanvasGroup> ().alpha = 0;
				GameObject.Find ("scoreShadow").GetComponent<Image> ().color = new Color (0, 0, 0, 0.5f);

			}//END of if time is over


		}//END of Timer



		// Only the first InputManager device is read; with no device all four values stay zero,
		// which reopens every latch below and leaves only the named Input buttons.
		float deviceX = 0;
		float deviceY = 0;
		float bite_device_value_1 = 0;
		float poop_device_value_1 = 0;

		if (InputManager.Devices.Count >= 1) {
			Control1 = InputManager.Devices [0];
			deviceX = Control1.DPadX;
			deviceY = Control1.DPadY;
			bite_device_value_1 = Control1.Action1;
			poop_device_value_1 = Control1.Action3;
		}//END IF



		if (deviceY == 0) {
			fAllowMoveV1 = true;
		}//END of if 

		if (deviceX == 0) {
			fAllowMoveH1 = true;
		}//END of if


		if (poop_device_value_1 == 0) {
			fAllowP1 = true;
		}//END of if


		if (bite_device_value_1 == 0) {
			fAllowB1 = true;
		}//END of if





		// The chain is one if/else, so at most one action runs per frame: gamepad right, left, up,
		// down, bite and poop in that order, then the named Input buttons only when no gamepad
		// action fired.
		if (fPartidaActiva) {

			if (deviceX > 0 && fAllowMoveH1) {
				fAllowMoveH1 = false;
				DoMoveRightPikunikus1 ();
			} else if (deviceX < 0 && fAllowMoveH1) {
				fAllowMoveH1 = false;
				DoMoveLeftPikunikus1 ();
			} else if (deviceY > 0 && fAllowMoveV1) {
				fAllowMoveV1 = false;
				DoMoveTopPikunikus1 ();
			} else if (deviceY < 0 && fAllowMoveV1) {
				fAllowMoveV1 = false;
				DoMoveBottomPikunikus1 ();
			} else if (bite_device_value_1 > 0 && fAllowB1) {
				fAllowB1 = false;
				DoBiteOnAllPikunikus1 ();
			} else if (poop_device_value_1 > 0 && fAllowP1) {
				fAllowP1 = false;
				DoPoopOnAllPikunikus1 ();
			}//END of if


			//Desktop editro controlls
			else if (Input.GetButtonDown ("bite1")) {
				DoBiteOnAllPikunikus1 ();
			} else if (Input.GetButtonDown ("poop1")) {
				DoPoopOnAllPikunikus1 ();
			} else if (Input.GetButtonDown ("R1")) {
				DoMoveRightPikunikus1 ();
			} else if (Input.GetButtonDown ("L1")) {
				DoMoveLeftPikunikus1 ();
			} else if (Input.GetButtonDown ("T1")) {
				DoMoveTopPikunikus1 ();
			} else if (Input.GetButtonDown ("B1")) {
				DoMoveBottomPikunikus1 ();
			}//END of else if

		} //END of if (partida activa)


	}//END OF UPDATE




	/// <summary>
	/// CheckLevelWon calls this after IncreaseScore, so the points set here apply from the next
	/// kill. The multiplier steps 0→1→…→7 and stays at 7, and scoreTemp becomes 5 times it; e.g.
	/// the third kill in a streak leaves cntMultiplicator 3 and scoreTemp 15.
	/// </summary>
	void DoBonusInteraction ()
	{

		// The sound uses the value before the increment, so the first kill of a streak plays none
		// and the second plays bonusSound1.
		if (cntMultiplicator > 0) {
			GameObject.Find ("bonusSound" + cntMultiplicator).GetComponent<AudioSource> ().PlayDelayed (0.4f);
		}


		if (cntMultiplicator < 7) {
			cntMultiplicator++;
		}
			
	
		scoreTemp = 5 * cntMultiplicator;

		cntTimer = 0;
		fOnBonus = true;


		// Picks the tint for the new multiplier level; it colours each row-tagged object's color
		// child and the score shadow.
		switch (cntMultiplicator) {

		case 1:
			bonusColor = new Color (101.0f / 255.0f, 94.0f / 255.0f, 250.0f / 255.0f, 0.7f);
			break;

		case 2:
			bonusColor = new Color (94.0f / 255.0f, 201.0f / 255.0f, 250.0f / 255.0f, 0.7f);
			break;

		case 3:
			bonusColor = new Color (94.0f / 255.0f, 250.0f / 255.0f, 122.0f / 255.0f, 0.7f);
			break;

		case 4:
			bonusColor = new Color (242.0f / 255.0f, 250.0f / 255.0f, 94.0f / 255.0f, 0.7f);
			break;

		case 5:
			bonusColor = new Color (250.0f / 255.0f, 154.0f / 255.0f, 94.0f / 255.0f, 0.7f);
			break;

		case 6:
			bonusColor = new Color (250.0f / 255.0f, 94.0f / 255.0f, 120.0f / 255.0f, 0.7f);
			break;

		case 7:
			bonusColor = new Color (250.0f / 255.0f, 94.0f / 255.0f, 213.0f / 255.0f, 0.7f);
			break;
		}



		GameObject.Find ("bonusWrapper").GetComponent<CanvasGroup> ().alpha = 1.0f;

		// Each row-tagged object must carry a bonusRow component and a child named color with an
		// Image.
		GameObject[] arr = GameObject.FindGameObjectsWithTag ("row");
		foreach (GameObject item in arr) {
			item.GetComponent<bonusRow> ().Init ();

			item.transform.Find ("color").GetComponent<Image> ().color = bonusColor;
		}

		GameObject.Find ("scoreShadow").GetComponent<Image> ().color = bonusColor;

		multiplicatorText1.text = "+" + scoreTemp.ToString ();
		multiplicatorText2.text = "+" + scoreTemp.ToString ();

	}//END of DoBonusInteraction







	/// <summary>
	/// Acts only on objects named mainPlayerSolo(Clone), so other mainPlayer-tagged objects are
	/// ignored; the bite sound plays even when none match.
	/// </summary>
	void DoBiteOnAllPikunikus1 ()
	{
		GameObject[] pkArray = GameObject.FindGameObjectsWithTag ("mainPlayer");
		if (pkArray != null) {

			foreach (GameObject item in pkArray) {

				if ((item.name == "mainPlayerSolo(Clone)")) {
					item.GetComponent<mainPlayer> ().Morder ();
				}//END of if

			}//END of foreach

			DoBiteSound ();
		}//END OF IF pikunikusArray isnt null

	}//END of DoBiteOnAllPikunikus





	/// <summary>
	/// Sets invincible on every mainPlayer-tagged object with no name filter;
	/// DoLevelCompletedScreen calls it before rebuilding the board, and AddPlayers clears it later
	/// through DoAllPikunikusVinsible.
	/// </summary>
	void DoAllPikunikusInvinsible ()
	{
		GameObject[] pkArray = GameObject.FindGameObjectsWithTag ("mainPlayer");
		if (pkArray != null) {

			foreach (GameObject item in pkArray) {

				item.GetComponent<mainPlayer> ().invincible = true;

			}//END of foreach


		}//END OF IF pikunikusArray isnt null

	}// END of DoAllPikunikusInvinsible


	/// <summary>
	/// Clears invincible on every player object and plays its body shake, marking the moment
	/// players become vulnerable again at level start.
	/// </summary>
	void DoAllPikunikusVinsible ()
	{
		GameObject[] pkArray = GameObject.FindGameObjectsWithTag ("mainPlayer");
		if (pkArray != null) {

			foreach (GameObject item in pkArray) {

				item.GetComponent<mainPlayer> ().invincible = false;

				item.transform.Find ("body").GetComponent<Animation> ().Play ("shakeBody");

			}//END of foreach


		}//END OF IF pikunikusArray isnt null

	}// END of DoAllPikunikusVinsible







	/// <summary>
	/// Starts movement on each bug-tagged object; AddPlayers calls it only once play begins, so
	/// bugs stay still while the board is spawning.
	/// </summary>
	void DoAllBugsMove ()
	{
		GameObject[] bugArray = GameObject.FindGameObjectsWithTag ("bug");
		if (bugArray != null) {

			foreach (GameObject item in bugArray) {
				item.GetComponent<bug> ().DoStartMove ();
			}

		}//END OF IF bugs array isnt null

	}// END of DoAllBugsMove







	/// <summary>
	/// The four move methods share one pattern: forward the move to each solo player clone and play
	/// the move sound once, whatever the number of matches.
	/// </summary>
	void DoMoveRightPikunikus1 ()
	{
		GameObject[] pkArray = GameObject.FindGameObjectsWithTag ("mainPlayer");
		if (pkArray != null) {

			foreach (GameObject item in pkArray) {

				if ((item.name == "mainPlayerSolo(Clone)")) {
					item.GetComponent<mainPlayer> ().MoveToRight ();
				}//END of if

			}//END of foreach

			GameObject.Find ("moveSound").GetComponent<AudioSource> ().Play ();

		}//END OF IF pikunikusArray isnt null

	}//END of DoMoveRightPikunikus1


	void DoMoveLeftPikunikus1 ()
	{
		GameObject[] pkArray = GameObject.FindGameObjectsWithTag ("mainPlayer");
		if (pkArray != null) {

			foreach (GameObject item in pkArray) {

				if ((item.name == "mainPlayerSolo(Clone)")) {
					item.GetComponent<mainPlayer> ().MoveToLeft ();
				}//END of if

			}//END of foreach

			GameObject.Find ("moveSound").GetComponent<AudioSource> ().Play ();

		}//END OF IF pikunikusArray isnt null

	}//END of DoMoveLeftPikunikus1



	void DoMoveTopPikunikus1 ()
	{
		GameObject[] pkArray = GameObject.FindGameObjectsWithTag ("mainPlayer");
		if (pkArray != null) {

			foreach (GameObject item in pkArray) {

				if ((item.name == "mainPlayerSolo(Clone)")) {
					item.GetComponent<mainPlayer> ().MoveToTop ();
				}//END of if

			}//END of foreach

			GameObject.Find ("moveSound").GetComponent<AudioSource> ().Play ();

		}//END OF IF pikunikusArray isnt null

	}//END of DoMoveTopPikunikus1


	void DoMoveBottomPikunikus1 ()
	{
		GameObject[] pkArray = GameObject.FindGameObjectsWithTag ("mainPlayer");
		if (pkArray != null) {

			foreach (GameObject item in pkArray) {

				if ((item.name == "mainPlayerSolo(Clone)")) {
					item.GetComponent<mainPlayer> ().MoveToBottom ();
				}//END of if

			}//END of foreach

			GameObject.Find ("moveSound").GetComponent<AudioSource> ().Play ();

		}//END OF IF pikunikusArray isnt null

	}//END of DoMoveBottomPikunikus1



	/// <summary>
	/// Works only when bar 1 is full and play is active; it then makes each solo player clone poop,
	/// empties the bar, restarts filling, and hides and disables poopButton1 again. Otherwise it
	/// plays the wrong sound.
	/// </summary>
	public void DoPoopOnAllPikunikus1 ()
	{
		if ((fPoopBarFull1) && fPartidaActiva) {
			GameObject[] pkArray = GameObject.FindGameObjectsWithTag ("mainPlayer");
			if (pkArray != null) {

				foreach (GameObject item in pkArray) {

					if ((item.name == "mainPlayerSolo(Clone)")) {
						item.GetComponent<mainPlayer> ().DoPoopNow ();
					}//END of if

				}//END of foreach


				GameObject.Find ("huySound").GetComponent<AudioSource> ().Play ();

			}//END OF IF pikunikusArray isnt null

			currentPoopBarAmount1 = 0.0f;

			fPoopBarDoFill1 = true;
			fPoopBarFull1 = false;

			GameObject.Find ("poopButton1").GetComponent<CanvasGroup> ().ignoreParentGroups = false;
			GameObject.Find ("poopButton1").GetComponent<CanvasGroup> ().blocksRaycasts = false;

			GameObject.Find ("poopButton1").GetComponent<CanvasGroup> ().alpha = 0;

		} else {
			GameObject.Find ("wrongSound").GetComponent<AudioSource> ().Play ();
		}//END OF IF

	}//END of DoPoopOnAllPikunikus1





	/// <summary>
	/// Records the pointer's screen position at press into posX1 and posY1; DoMouseUp records the
	/// release into posX2 and posY2.
	/// </summary>
	void DoMouseDown ()
	{
		

		Vector3 pos = Input.mousePosition;
		pos.z = -10.0f;
		
		posX1 = pos.x;
		posY1 = pos.y;


	}//END of DoMouseDown



	void DoMouseUp ()
	{


		Vector3 pos = Input.mousePosition;
		pos.z = -10.0f;
		
		posX2 = pos.x;
		posY2 = pos.y;


	}//END of DoMouseUp




	/// <summary>
	/// Counts games started in PlayerPrefs; GetInt returns 0 for a missing key, so the first run
	/// stores 1.
	/// </summary>
	public void SetNumPlays ()
	{

		int cntPlays = PlayerPrefs.GetInt ("cntPlays");
		cntPlays++;
		PlayerPrefs.SetInt ("cntPlays", cntPlays);

	}//END of setnumplay



	/// <summary>
	/// Called from Start; it counts the play, stops the grass cube turning, brings the blanket in,
	/// resets hearts and bars, then hands off to CoShakeBlanket, which leads to the first board.
	/// </summary>
	public void InitGame ()
	{



		SetNumPlays ();

		GameObject.Find ("cubeGrass").GetComponent<cubeGrass> ().fgirar = false;

		GameObject.Find ("cubeBlanket").GetComponent<Animation> ().Play ("blanketIn");


		// rndBlanket is drawn from 1 to the saved blanket count; a count of 0 skips the switch,
		// and a draw above 10 matches no case and keeps the current sprite.
		int cantBlankets = PlayerPrefs.GetInt ("blanketCount");
		int rndBlanket = Random.Range (1, cantBlankets + 1);

		if (cantBlankets > 0) {

			switch (rndBlanket) {

			case 1:
				GameObject.Find ("spriteBlanket").GetComponent<SpriteRenderer> ().sprite = (Sprite)Resources.Load ("sprites/background-1", typeof(Sprite));
				break;

			case 2:
				GameObject.Find ("spriteBlanket").GetComponent<SpriteRenderer> ().sprite = (Sprite)Resources.Load ("sprites/background-2", typeof(Sprite));
				break;

			case 3:
				GameObject.Find ("spriteBlanket").GetComponent<SpriteRenderer> ().sprite = (Sprite)Resources.Load ("sprites/background-3", typeof(Sprite));
				break;

			case 4:
				GameObject.Find ("spriteBlanket").GetComponent<SpriteRenderer> ().sprite = (Sprite)Resources.Load ("sprites/background-4", typeof(Sprite));
				break;

			case 5:
				GameObject.Find ("spriteBlanket").GetComponent<SpriteRenderer> ().sprite = (Sprite)Resources.Load ("sprites/background-5", typeof(Sprite));
				break;

			case 6:
				GameObject.Find ("spriteBlanket").GetComponent<SpriteRenderer> ().sprite = (Sprite)Resources.Load ("sprites/background-6", typeof(Sprite));
				break;

			case 7:
				GameObject.Find ("spriteBlanket").GetComponent<SpriteRenderer> ().sprite = (Sprite)Resources.Load ("sprites/background-7", typeof(Sprite));
				break;

			case 8:
				GameObject.Find ("spriteBlanket").GetComponent<SpriteRenderer> ().sprite = (Sprite)Resources.Load ("sprites/background-8", typeof(Sprite));
				break;

			case 9:
				GameObject.Find ("spriteBlanket").GetComponent<SpriteRenderer> ().sprite = (Sprite)Resources.Load ("sprites/background-9", typeof(Sprite));
				break;

			case 10:
				GameObject.Find ("spriteBlanket").GetComponent<SpriteRenderer> ().sprite = (Sprite)Resources.Load ("sprites/background-10", typeof(Sprite));
				break;

			

			}//END of rnd switch



		}//if there are saved blankets

		// All six heart icons start empty; AddPlayers fills p1heart1 when the player first
		// appears.
		cntHearts1 = 1;
		cntHearts2 = 1;

		poopBar1.fillAmount = 0;
		poopBar2.fillAmount = 0;

		GameObject.Find ("p1heart1").GetComponent<Image> ().sprite = (Sprite)Resources.Load ("sprites/heartEmpty-small-activated", typeof(Sprite));
		GameObject.Find ("p1heart2").GetComponent<Image> ().sprite = (Sprite)Resources.Load ("sprites/heartEmpty-small-activated", typeof(Sprite));
		GameObject.Find ("p1heart3").GetComponent<Image> ().sprite = (Sprite)Resources.Load ("sprites/heartEmpty-small-activated", typeof(Sprite));


		GameObject.Find ("p2heart1").GetComponent<Image> ().sprite = (Sprite)Resources.Load ("sprites/heartEmpty-small-activated", typeof(Sprite));
		GameObject.Find ("p2heart2").GetComponent<Image> ().sprite = (Sprite)Resources.Load ("sprites/heartEmpty-small-activated", typeof(Sprite));
		GameObject.Find ("p2heart3").GetComponent<Image> ().sprite = (Sprite)Resources.Load ("sprites/heartEmpty-small-activated", typeof(Sprite));

		StartCoroutine (CoShakeBlanket ());
	}//END of InitGame


	/// <summary>
	/// Timed intro: a 2 s wait, then 2 s of shaking with the earthquake sound, then the blanket is
	/// moved and grown and the board build starts. Its handle is stored so game over can stop it.
	/// </summary>
	public IEnumerator CoShakeBlanket ()
	{
		yield return new WaitForSeconds (2.0f);

		GameObject.Find ("cubeBlanket").GetComponent<Animation> ().Play ("shakeBlanket");
		GameObject.Find ("earthquakeSound").GetComponent<AudioSource> ().Play ();

		yield return new WaitForSeconds (2.0f);

		GameObject.Find ("earthquakeSound").GetComponent<AudioSource> ().Stop ();
		GameObject.Find ("cubeBlanket").GetComponent<Animation> ().Stop ("shakeBlanket");
		GameObject.Find ("cubeBlanket").transform.position = new Vector3 (5.0f, 3.0f, 200);
		GameObject.Find ("cubeBlanket").GetComponent<Animation> ().Play ("spriteBlanketGrow");
		GameObject.Find ("popUpBlanketSound").GetComponent<AudioSource> ().Play ();

		coroutineCreateBoard = StartCoroutine (CreateBoard ());

	}//END of CoShakeBlanket






	/// <summary>
	/// Starts ten fireballs, each after a whole-second delay of 0 to 4, since the int overload of
	/// Random.Range excludes its upper bound.
	/// </summary>
	public void DoFireworks ()
	{

		for (var i = 0; i < 10; i++) {
			float randomDelayTime = Random.Range (0, 5);
			StartCoroutine (FireFireBall (randomDelayTime));
		} //END of loop


	}//END of DoFireworks


	public IEnumerator FireFireBall (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);

		// Integer draw, so the firework starts at a whole x from 1 to 9, at y -2.
		float rndX = Random.Range (1, 10);

		Instantiate (prefFirework, new Vector3 (rndX, -2, 0), Quaternion.Euler (0, 0, 0));


	}//END of FireFireBall





	public void ShowInfoCaption (string text)
	{
		GameObject.Find ("infoCaptionText").GetComponent<Text> ().text = text;
		GameObject.Find ("infoCaption").GetComponent<Animation> ().Play ("fadeInInfoCaption");

	}//END of ShowInfoCaption



	/// <summary>
	/// Fills board for level lv. Items go in a fixed order (bricks, chilis, pills, bombs, hearts,
	/// gift, bugs) to random cells with x from 1 to 10, so column 0 is never filled by a draw, and
	/// later writes overwrite earlier ones; every count below is therefore a maximum.
	/// </summary>
	void DoBoard (int lv)
	{


		for (var i = 0; i < 11; i++) {
			for (var j = 0; j < 7; j++) {


				board [i, j] = 0;

			}//END of loop

		}//END of loop


		// Bricks: 1 to lv draws below level 20, and lvTemp (10) to lv from level 20 on; e.g. lv 3
		// gives 1, 2 or 3 draws.
		int amo = 0;
		int lvTemp = 10;


		if (lv < lvTemp) {
			amo = Random.Range (1, lv + 1);
		} else if ((lv >= lvTemp) && (lv < lvTemp * 2)) {
			amo = Random.Range (1, lv + 1);
		} else if (lv >= lvTemp * 2) {
			amo = Random.Range (lvTemp, lv + 1);
		}


		for (var i = 0; i < amo; i++) {
			board [Random.Range (1, 11), Random.Range (0, 7)] = 1;
		}


		// Chilis (code 5): exactly one draw below level 10, 0 to 2 for levels 10 to 19, and 0 to 4
		// from 20 on. Pills (code 3) use the same rule below.
		if (lv < lvTemp) {
			amo = 1;
		} else if ((lv >= lvTemp) && (lv < lvTemp * 2)) {
			amo = Random.Range (0, 3);
		} else if (lv >= lvTemp * 2) {
			amo = Random.Range (0, 5);
		}


		for (var i = 0; i < amo; i++) {
			board [Random.Range (1, 11), Random.Range (0, 7)] = 5;
		}


		if (lv < lvTemp) {
			amo = 1;
		} else if ((lv >= lvTemp) && (lv < lvTemp * 2)) {
			amo = Random.Range (0, 3);
		} else if (lv >= lvTemp * 2) {
			amo = Random.Range (0, 5);
		}


		for (var i = 0; i < amo; i++) {
			board [Random.Range (1, 11), Random.Range (0, 7)] = 3;
		}






		// Bombs: 1 to lv draws at every level, since all three branches are equal.
		if (lv < lvTemp) {
			amo = Random.Range (1, lv + 1);
		} else if ((lv >= lvTemp) && (lv < lvTemp * 2)) {
			amo = Random.Range (1, lv + 1);
		} else if (lv >= lvTemp * 2) {
			amo = Random.Range (1, lv + 1);
		}


		for (var i = 0; i < amo; i++) {
			board [Random.Range (1, 11), Random.Range (0, 7)] = 4;
		}



		// Hearts: the upper bound shrinks as player objects grow; 1 player gives 0 to 2 hearts,
		// and 3 players give none.
		pikunikus1Array = GameObject.FindGameObjectsWithTag ("mainPlayer");
		amo = Random.Range (0, 4 - pikunikus1Array.Length);

		for (var i = 0; i < amo; i++) {
			board [Random.Range (1, 11), Random.Range (0, 7)] = 2;
		}

		// One gift box while the saved Aindex value is below 29; GetInt gives 0 when the key is
		// missing, so a fresh save gets one.
		int aIndex = PlayerPrefs.GetInt ("Aindex");
		if (aIndex < 29) {
			board [Random.Range (1, 11), Random.Range (0, 7)] = 9;
		}

		// Bugs: lv draws, written last so they can replace items. The mix depends on index i:
		// below level 10 all are green; for 10 to 19, green while i < 0.75·lv, else blue (lv 12: 9
		// green, 3 blue); for 20 to 30, green below 0.5·lv, blue below 0.9·lv, else red (lv 20:
		// 10, 8, 2); above 30 the blue share ends at 0.7·lv.
		amo = lv;

		if (lv < lvTemp) {
			for (var i = 0; i < amo; i++) {
				board [Random.Range (1, 11), Random.Range (0, 7)] = 6;
			}//END OF loop 
		} else if ((lv >= lvTemp) && (lv < lvTemp * 2)) {
			for (var i = 0; i < amo; i++) {

				if (i < amo * 0.75f) {
					board [Random.Range (1, 11), Random.Range (0, 7)] = 6;
				} else {
					board [Random.Range (1, 11), Random.Range (0, 7)] = 7;
				}
			}//END OF loop
		} else if ((lv >= lvTemp * 2) && (lv <= lvTemp * 3)) {
			for (var i = 0; i < amo; i++) {

				if (i < amo * 0.5f) {
					board [Random.Range (1, 11), Random.Range (0, 7)] = 6;
				} else if (i >= amo * 0.5f && i < amo * 0.9f) {
					board [Random.Range (1, 11), Random.Range (0, 7)] = 7;
				} else {
					board [Random.Range (1, 11), Random.Range (0, 7)] = 8;
				}
			}//END OF loop
		} else if (lv > lvTemp * 3) {
			for (var i = 0; i < amo; i++) {

				if (i < amo * 0.5f) {
					board [Random.Range (1, 11), Random.Range (0, 7)] = 6;
				} else if (i >= amo * 0.5f && i < amo * 0.7f) {
					board [Random.Range (1, 11), Random.Range (0, 7)] = 7;
				} else {
					board [Random.Range (1, 11), Random.Range (0, 7)] = 8;
				}
			}//END OF loop
		}





		// May replace everything above with a bonus layout, so it must run before the player cells
		// are cleared.
		DoBonusBoard ();





		// Each player is snapped to the grid and its cell emptied so nothing spawns on it; the
		// rounded position is used as the index, so players must stand inside 0..10 by 0..6.
		pikunikus1Array = GameObject.FindGameObjectsWithTag ("mainPlayer");

		if (pikunikus1Array != null) {

			foreach (GameObject item in pikunikus1Array) {
				item.GetComponent<mainPlayer> ().SnapToGrid ();
				board [Mathf.RoundToInt (item.transform.position.x), Mathf.RoundToInt (item.transform.position.y)] = 0;
			}

		}//END OF IF








	}//END OF DO BOARD




	/// <summary>
	/// Counts DoBoard calls; on every 10th call (the counter reaches 10, then resets to 0) it
	/// discards the level layout for a bonus one.
	/// </summary>
	void DoBonusBoard ()
	{
		
		cntForBonusBoard++;

		if (cntForBonusBoard >= 10) {

			// The music is changed on every bonus board unless muted; StopMusic runs first so only
			// one track plays.
			StopMusic ();
			if (!sharedGameData.fMute) {
				PlayMusic ();
			}

			cntForBonusBoard = 0;
			for (var i = 0; i < 11; i++) {
				for (var j = 0; j < 7; j++) {
					board [i, j] = 0;
				}//END of loop

			}//END of loop

			// The loop limit is a fresh Random.Range draw on every pass, so the number of blue
			// bugs is not one fixed draw from 1 to 9; the red and green loops behave the same way.
			for (var i = 0; i < Random.Range (1, 10); i++) {
				board [Random.Range (1, 11), Random.Range (0, 7)] = 7;

			}//END of loop

			for (var i = 0; i < Random.Range (1, 10); i++) {
				board [Random.Range (1, 11), Random.Range (0, 7)] = 8;

			}//END of loop

			for (var i = 0; i < Random.Range (20, 50); i++) {
				board [Random.Range (1, 11), Random.Range (0, 7)] = 6;

			}//END of loop

			// One bomb, one chili and one pill are added after the bugs, so each may overwrite a
			// bug.
			board [Random.Range (1, 11), Random.Range (0, 7)] = 4; 
			board [Random.Range (1, 11), Random.Range (0, 7)] = 5; 
			board [Random.Range (1, 11), Random.Range (0, 7)] = 3; 


		}// END of if




	}//END of DoBonusBoard


	/// <summary>
	/// After 0.5 s it builds the layout, removes leftover poops with a puff, and turns each
	/// non-zero cell into a spawn coroutine. Each spawn starts 0.05 s after the previous one, so
	/// with 20 items the last starts at 0.95 s and AddPlayers at 1.05 s.
	/// </summary>
	public IEnumerator CreateBoard ()
	{
		yield return new WaitForSeconds (0.5f);

		DoBoard (currentLevel);


		////DESTROY THE POOPS
		poopArray = GameObject.FindGameObjectsWithTag ("poop");
		if (poopArray != null) {

			foreach (GameObject item in poopArray) {

				Instantiate (prefPuff, item.transform.position, item.transform.rotation);
				Destroy (item.gameObject);
			}

		}//END OF IF poopArray isnt null



		// One brick skin, 0 to 41, is used for the whole board; AddBrick looks it up as bricks_k
		// in sharedGameData.dictSpritesBricks.
		int rndBrick = Random.Range (0, 42);

		float t = 0.0f;

		for (var i = 0; i < 11; i++) {
			// The loop has no yield, so this check sees playerIsDeath as it stood when the layout
			// was read; once the flag is set, no cell is scheduled.
			if (!playerIsDeath) {
				for (var j = 0; j < 7; j++) {

					if (board [i, j] == 1) {
						StartCoroutine (AddBrick (t, i, j, rndBrick));
						t += 0.05f;
					} else if (board [i, j] == 2) {
						StartCoroutine (AddHeart (t, i, j));
						t += 0.05f;
					} else if (board [i, j] == 3) {
						StartCoroutine (AddPill (t, i, j));
						t += 0.05f;
					} else if (board [i, j] == 4) {
						StartCoroutine (AddBomb (t, i, j));
						t += 0.05f;
					} else if (board [i, j] == 5) {
						StartCoroutine (AddChili (t, i, j));
						t += 0.05f;
					} else if (board [i, j] == 6) {
						StartCoroutine (AddBugGreen (t, i, j));
						t += 0.05f;
					} else if (board [i, j] == 7) {
						StartCoroutine (AddBugBlue (t, i, j));
						t += 0.05f;
					} else if (board [i, j] == 8) {
						StartCoroutine (AddBugRed (t, i, j));
						t += 0.05f;
					} else if (board [i, j] == 9) {
						StartCoroutine (AddGiftBox (t, i, j));
						t += 0.05f;
					}

				}//END OF FOR J
			}//END of if

		}//END OF FOR i

		t += 0.05f;
		StartCoroutine (AddPlayers (t));

	}//END OF ADD CREATEBOARD




	/// <summary>
	/// Each Add coroutine waits its stagger delay, instantiates its prefab with the cell's x and y
	/// as world position and this object's rotation, and plays a random spawn sound.
	/// </summary>
	public IEnumerator AddGiftBox (float waitTime, int i, int j)
	{
		yield return new WaitForSeconds (waitTime);

		Instantiate (giftBoxPref, new Vector3 (i, j, 0), transform.rotation);
		DoSpawnSound ();


	}//END OF ADD GIFT




	public IEnumerator AddChili (float waitTime, int i, int j)
	{
		yield return new WaitForSeconds (waitTime);

		Instantiate (chiliPref, new Vector3 (i, j, 0), transform.rotation);
		DoSpawnSound ();


	}//END OF ADD CHILI


	public IEnumerator AddBugGreen (float waitTime, int i, int j)
	{
		yield return new WaitForSeconds (waitTime);

		Instantiate (bugGreenPref, new Vector3 (i, j, 0), transform.rotation);
		DoSpawnSound ();

	}//END OF ADD BUG GREEN

	public IEnumerator AddBugBlue (float waitTime, int i, int j)
	{
		yield return new WaitForSeconds (waitTime);

		Instantiate (bugBluePref, new Vector3 (i, j, 0), transform.rotation);
		DoSpawnSound ();

	}//END OF ADD BUG BLUE

	public IEnumerator AddBugRed (float waitTime, int i, int j)
	{
		yield return new WaitForSeconds (waitTime);

		Instantiate (bugRedPref, new Vector3 (i, j, 0), transform.rotation);
		DoSpawnSound ();

	}//END OF ADD BUG RED






	/// <summary>
	/// Besides spawning, it sets the brick's sprite from the shared sprite dictionary and stores
	/// the skin as s followed by k on the brick component; k must match a loaded bricks_ key.
	/// </summary>
	public IEnumerator AddBrick (float waitTime, int i, int j, int k)
	{
		yield return new WaitForSeconds (waitTime);

		gBrickPref = Instantiate (brickPref, new Vector3 (i, j, 0), transform.rotation);

		gBrickPref.transform.Find ("sprite").GetComponent<SpriteRenderer> ().sprite = sharedGameData.dictSpritesBricks ["bricks_" + k];
		gBrickPref.GetComponent<brick> ().skinID = "s" + k;

		DoSpawnSound ();
		

	}//END of AddBrick




	public IEnumerator AddBomb (float waitTime, int i, int j)
	{
		yield return new WaitForSeconds (waitTime);

		Instantiate (bombPref, new Vector3 (i, j, 0), transform.rotation);
		DoSpawnSound ();


	}//END of AddBomb



	public IEnumerator AddHeart (float waitTime, int i, int j)
	{
		yield return new WaitForSeconds (waitTime);

		Instantiate (heartPref, new Vector3 (i, j, 0), transform.rotation);
		DoSpawnSound ();

	}//END of AddHear





	public IEnumerator AddPill (float waitTime, int i, int j)
	{
		yield return new WaitForSeconds (waitTime);

		Instantiate (bluePillPref, new Vector3 (i, j, 0), transform.rotation);
		DoSpawnSound ();

	}//END of AddPill



	/// <summary>
	/// Runs at the end of every board build. The first run alone fades in the players UI, fills
	/// heart 1, sets the icon, starts music and creates the player at (0, 3), a cell in column 0
	/// that random placement never fills. Every run then waits 1.5 s before making players
	/// vulnerable, starting bugs, enabling input and starting both poop bars.
	/// </summary>
	public IEnumerator AddPlayers (float waitTime)
	{
		if (!fPlayerAdded) {
			GameObject.Find ("playersUI").GetComponent<Animation> ().Play ("fadeInPlayersUI");
		}


		yield return new WaitForSeconds (waitTime);





		if (!fPlayerAdded) {
			GameObject.Find ("p1heart1").GetComponent<Animation> ().Play ("shake");
			GameObject.Find ("p1heart1").GetComponent<Image> ().sprite = (Sprite)Resources.Load ("sprites/heart-small-activated", typeof(Sprite));
			GameObject.Find ("p1icon").GetComponent<Image> ().sprite = sharedGameData.dictSpritesBricks ["bricks_0"];

		}//END of pikunukis added


		GameObject.Find ("p1icon").GetComponent<Animation> ().Play ("shake");



		DoSpawnSound ();

		if (!sharedGameData.fMute) {
			if (!fPlayerAdded) {
				PlayMusic ();
			}


		}//END of si hay sonido

		if (!fPlayerAdded) {

			Instantiate (player1Pref, new Vector3 (0, 3, 0), transform.rotation);

		}//END of add personaje
		
		fPlayerAdded = true;

		ShowInfoCaption ("Eat the bugs!!!");

		yield return new WaitForSeconds (1.5f);
		DoAllPikunikusVinsible ();
		DoAllBugsMove ();
		fPartidaActiva = true;
		fLevelCompleted = false;
		fPoopBarDoFill1 = true;
		fPoopBarDoFill2 = true;
	}//END of add pikunikus1





	/// <summary>
	/// Random.Range(0, 4) with ints yields 0 to 3, one value per spawn sound.
	/// </summary>
	public void DoSpawnSound ()
	{
		int rnd = Random.Range (0, 4);


		switch (rnd) {

		case 0:
			GameObject.Find ("spawn1Sound").GetComponent<AudioSource> ().Play ();
			break;

		case 1:
			GameObject.Find ("spawn2Sound").GetComponent<AudioSource> ().Play ();
			break;

		case 2:
			GameObject.Find ("spawn3Sound").GetComponent<AudioSource> ().Play ();
			break;

		case 3:
			GameObject.Find ("spawn4Sound").GetComponent<AudioSource> ().Play ();
			break;

		}

	}//END of DoSpawnSound


	public void ExitGame ()
	{

	}//END of ExitGame


	/// <summary>
	/// Shows the transition sprite for 0.5 s, then hides it again.
	/// </summary>
	public IEnumerator RemoveTransitionSprite ()
	{
		GameObject.Find ("transitionSprite").GetComponent<SpriteRenderer> ().enabled = true;
		yield return new WaitForSeconds (0.5f);
		GameObject.Find ("transitionSprite").GetComponent<SpriteRenderer> ().enabled = false;

	}//END of RemoveTransitionSprite






	/// <summary>
	/// Picks one of seven bite sounds; the int range 1 to 8 excludes 8.
	/// </summary>
	void DoBiteSound ()
	{
		int rnd = Random.Range (1, 8);

		switch (rnd) {

		case 1:
			GameObject.Find ("b1Sound").GetComponent<AudioSource> ().Play ();
			break;

		case 2:
			GameObject.Find ("b2Sound").GetComponent<AudioSource> ().Play ();
			break;

		case 3:
			GameObject.Find ("b3Sound").GetComponent<AudioSource> ().Play ();
			break;

		case 4:
			GameObject.Find ("b4Sound").GetComponent<AudioSource> ().Play ();
			break;

		case 5:
			GameObject.Find ("b5Sound").GetComponent<AudioSource> ().Play ();
			break;

		case 6:
			GameObject.Find ("b6Sound").GetComponent<AudioSource> ().Play ();
			break;

		case 7:
			GameObject.Find ("b7Sound").GetComponent<AudioSource> ().Play ();
			break;


		}//END of switch

	}//END of DoBiteSound





	/// <summary>
	/// Treats the number of mainPlayer-tagged objects as the heart count: hearts 1 up to that
	/// count, capped at 3, are shown full, and the last full one shakes; e.g. 2 players fill
	/// p1heart1 and p1heart2 and shake p1heart2.
	/// </summary>
	public void DoGainHeartLogic ()
	{
		
		pikunikus1Array = GameObject.FindGameObjectsWithTag ("mainPlayer");

		for (int i = 1; i <= pikunikus1Array.Length; i++) {
			if (i <= 3) {
				GameObject.Find ("p1heart" + i).GetComponent<Image> ().sprite = (Sprite)Resources.Load ("sprites/heart-small-activated", typeof(Sprite));
			}//END OF SE
		}//END of for 

		if (pikunikus1Array.Length <= 3) {
			GameObject.Find ("p1heart" + pikunikus1Array.Length).GetComponent<Animation> ().Play ("shake");
		}//END of if

	}//END of DoGainHeartLogic







	/// <summary>
	/// Starts slow motion and restarts the heart update coroutine, stopping any earlier run so only
	/// one updates the icons.
	/// </summary>
	public void DoLoseHeartLogic ()
	{
		GameObject.Find ("TimeManager").GetComponent<TimeManager> ().DoSlowMotion (0.5f, 0.5f);

		if (coroutineLoseHeart != null) {
			StopCoroutine (coroutineLoseHeart);
		}

		coroutineLoseHeart = StartCoroutine (CoDoLoseHeartLogic ());
	}

	/// <summary>
	/// The 0.5 s wait comes before the players are counted, so the count reflects the scene after
	/// that delay. Hearts above the count are emptied; e.g. 1 player empties p1heart3 and p1heart2
	/// and shakes p1heart1, and a count of 0 ends the game.
	/// </summary>
	private IEnumerator CoDoLoseHeartLogic ()
	{
		GameObject.Find ("moriSound").GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.5f);

		pikunikus1Array = GameObject.FindGameObjectsWithTag ("mainPlayer");

		int pLength = pikunikus1Array.Length;

		for (int i = 3; i > pLength; i--) {
			GameObject.Find ("p1heart" + i).GetComponent<Image> ().sprite = (Sprite)Resources.Load ("sprites/heartEmpty-small-activated", typeof(Sprite));

		}//END of for




		if (pLength > 0) {
			GameObject.Find ("p1heart" + pLength).GetComponent<Animation> ().Play ("shake");
		}//END of if



		if (pLength <= 0) {

			playerIsDeath = true;


			// Stops the board-building coroutine if it is still waiting, so no new layout is built
			// after death; spawn coroutines it already started are separate and keep running.
			StopCoroutine (coroutineCreateBoard);

			if ((fPartidaActiva || playerIsDeath)) {

				if (coroutineLevelLost != null) {
					StopCoroutine (coroutineLevelLost);
				}
				coroutineLevelLost = StartCoroutine (DoLevelLostScreen ());
			}



		}//END of if

	}//END of DoLoseHeartLogic



	/// <summary>
	/// Handles one bug death: a sound, one score step, an optional points label at the rounded
	/// death cell, a bonus step, then a delayed end-of-level check. The order matters, because
	/// DoBugSound and IncreaseScore read cntMultiplicator before DoBonusInteraction raises it.
	/// </summary>
	public void CheckLevelWon (Vector3 bugDeathPos, bool doPoinstText)
	{

		DoBugSound ();

		IncreaseScore ();
		if (doPoinstText) {
			Vector3 v = new Vector3 (Mathf.Round (bugDeathPos.x), Mathf.Round (bugDeathPos.y), 0);
			GameObject gPT = Instantiate (pointsTextPref, v, Quaternion.Euler (0, 0, 0)) as GameObject;
		}



		DoBonusInteraction ();

		coroutineCheckLevelWon =  StartCoroutine (CoCheclLevelWon ());


	}


	/// <summary>
	/// Checks after 1 s, so objects destroyed in the meantime are not counted; the level completes
	/// only if no bug-tagged object remains, at least one player exists and the level is not
	/// already completed. Kills in quick succession each start one such check.
	/// </summary>
	private IEnumerator CoCheclLevelWon ()
	{
		yield return new WaitForSeconds(1f);
		bugsArray = GameObject.FindGameObjectsWithTag ("bug");
		pikunikus1Array = GameObject.FindGameObjectsWithTag ("mainPlayer");

		int pLength = pikunikus1Array.Length;

		if ((bugsArray.Length <= 0) && (pLength > 0) && ( ! fLevelCompleted)) {

			coroutineDoLevelCompleted = StartCoroutine (DoLevelCompletedScreen ());

		}//END of checl level won
	}//END of CoCheclLevelWon



	/// <summary>
	/// Both result sounds load their clip from Resources on each call and play it once on
	/// timerSound; PlayOneShot does not stop a clip already playing there.
	/// </summary>
	void PlaySoundYouLose ()
	{

		AudioClip clip1 = (AudioClip)Resources.Load ("sounds/lose", typeof(AudioClip));
		GameObject.Find ("timerSound").GetComponent<AudioSource> ().PlayOneShot (clip1);

	}// end of playsoundyoulost


	void PlaySoundWiner ()
	{
		AudioClip clip1 = (AudioClip)Resources.Load ("sounds/winer", typeof(AudioClip));
		GameObject.Find ("timerSound").GetComponent<AudioSource> ().PlayOneShot (clip1);

	}//END OF playsoundwiner






	/// <summary>
	/// Game-over sequence: saves the score as int, stops input and both poop bars, disables the
	/// poop buttons and music, then after 1 s plays the lose sound and shows the captions; after 3
	/// s more, plus 2 s for the fade, it loads the soloMenu scene.
	/// </summary>
	private IEnumerator DoLevelLostScreen ()
	{
		sharedGameData.cScore = (int)score;

		fPartidaActiva = false;

		fPoopBarDoFill1 = false;
		fPoopBarDoFill2 = false;

		fPoopBarFull1 = false;
		fPoopBarFull2 = false;

		currentPoopBarAmount1 = 0;
		currentPoopBarAmount2 = 0;

		GameObject.Find ("poopButton1").GetComponent<CanvasGroup> ().ignoreParentGroups = false;
		GameObject.Find ("poopButton2").GetComponent<CanvasGroup> ().ignoreParentGroups = false;

		GameObject.Find ("poopButton1").GetComponent<CanvasGroup> ().blocksRaycasts = false;
		GameObject.Find ("poopButton2").GetComponent<CanvasGroup> ().blocksRaycasts = false;


		StopMusic ();

		yield return new WaitForSeconds (1.0f);

		PlaySoundYouLose ();


		GameObject.Find ("playersUI").GetComponent<Animation> ().Play ("fadeOutPlayersUI");


		GameObject.Find ("winnerCaption").GetComponent<CanvasGroup> ().alpha = 1.0f;
		GameObject.Find ("winnerBackground").GetComponent<Animation> ().Play ("fadeLabel");


		GameObject.Find ("tryagain-label").GetComponent<CanvasGroup> ().alpha = 1.0f;
		GameObject.Find ("tryagain-label").GetComponent<Animation> ().Play ("fadeInPlayersUI");


		yield return new WaitForSeconds (3.0f);


		GameObject.Find ("tryagain-label").GetComponent<Animation> ().Play ("fadeOutPlayersUI");

		yield return new WaitForSeconds (2.0f);
		SceneManager.LoadScene ("soloMenu");
	}//END OF DoLevelLostScreen


	/// <summary>
	/// Counts up and wraps to 0 on reaching 5, so the counter cycles from 0 to 4; e.g. 4 becomes 5
	/// and is reset to 0.
	/// </summary>
	private void DoAds ()
	{
		sharedGameData.cntAds++;

		if (sharedGameData.cntAds >= 5) {
			sharedGameData.cntAds = 0;
		}//END if

	}//END of DoAds



	/// <summary>
	/// Level won: the flag is set first so repeated checks stop, the level number and its label go
	/// up, and board items are removed (bugs and players are not among the removed tags); after 2 s
	/// a fork attack starts. Play stays active during the attack, so input still moves the player;
	/// only afterwards is input turned off, players made invincible and the next board built.
	/// </summary>
	private IEnumerator DoLevelCompletedScreen ()
	{


		fLevelCompleted = true;
		currentLevel += 1;
		GameObject.Find ("level").GetComponent<Text> ().text = "Lv : " + currentLevel;

		GameObject.Find ("finalBiteSound").GetComponent<AudioSource> ().Play ();
		Camera.main.GetComponent<camera> ().ShakeCamera ();

		RemoveBoard ();

		yield return new WaitForSeconds (1.0f);

		ShowInfoCaption ("Look for refuge!!!");

		yield return new WaitForSeconds (1.0f);


		// currentLevel is already at least 2 here; Random.Range(1, currentLevel) gives 1 to
		// currentLevel − 1, capped at 20, e.g. a new level 5 gives 1 to 4 forks.
		amoForks = Random.Range (1, currentLevel);

		if (amoForks > 20) {
			amoForks = 20;
		}//END of if

		ForksWarning ();

		// The wait covers the 2 s delay in ForksAttack, then forks spawned one per second (the
		// last at amoForks + 1 s), plus 2.5 s more; e.g. 4 forks wait 7.5 s.
		yield return new WaitForSeconds (amoForks + 3.5f);

		fPartidaActiva = false;
		DoAllPikunikusInvinsible ();


		coroutineCreateBoard = StartCoroutine (CreateBoard ());

	}//END OF DoLevelCompletedScreen



	/// <summary>
	/// Picks one of four sides (1 left, 2 right, 3 top, 4 bottom), plays that side's warning, and
	/// starts the attack from the same side.
	/// </summary>
	private void ForksWarning ()
	{


		int rndSpawn = Random.Range (1, 5);


		switch (rndSpawn) {
		case 1:
			GameObject.Find ("forkWarningLeft").GetComponent<forkWarning> ().PlayAnim ();
			break;
		case 2:
			GameObject.Find ("forkWarningRight").GetComponent<forkWarning> ().PlayAnim ();
			break;
		case 3:
			GameObject.Find ("forkWarningTop").GetComponent<forkWarning> ().PlayAnim ();
			break;
		case 4:
			GameObject.Find ("forkWarningBottom").GetComponent<forkWarning> ().PlayAnim ();
			break;

		}



		StartCoroutine (ForksAttack (rndSpawn));

	}//END of ForksWarning


	/// <summary>
	/// After 2 s, schedules amoForks forks at the side's fixed start point and rotation, 1 s apart
	/// and starting at 0 s.
	/// </summary>
	IEnumerator ForksAttack (int side)
	{

		yield return new WaitForSeconds (2.0f);

		float t = 0;


		switch (side) {
		case 1:
			for (int i = 0; i < amoForks; i++) {
				StartCoroutine (SpawnFork (t, new Vector3 (-8, 0, 1), Quaternion.Euler (0, 0, -90)));
				t++;
			}
			break;
		case 2:
			for (int i = 0; i < amoForks; i++) {
				StartCoroutine (SpawnFork (t, new Vector3 (18, 0, 1), Quaternion.Euler (0, 0, 90)));
				t++;
			}
			break;
		case 3:
			for (int i = 0; i < amoForks; i++) {
				StartCoroutine (SpawnFork (t, new Vector3 (0, 12, 1), Quaternion.Euler (0, 0, 180)));
				t++;
			}
			break;
		case 4:
			for (int i = 0; i < amoForks; i++) {
				StartCoroutine (SpawnFork (t, new Vector3 (0, -6, 1), Quaternion.Euler (0, 0, 0)));
				t++;
			}
			break;
		}//END OF SWITCH




	}//END OF ForkAttack


	IEnumerator SpawnFork (float waitTime, Vector3 pos, Quaternion rot)
	{
		yield return new WaitForSeconds (waitTime);

		Instantiate (forkPref, pos, rot);

	}//END of SpawnFork



	/// <summary>
	/// Destroys gift, poop, bomb, pill, chili, brick and heart objects, each with a puff at its
	/// place; bugs and players are left alone.
	/// </summary>
	private void RemoveBoard ()
	{

		giftArray = GameObject.FindGameObjectsWithTag ("gift");
		if (giftArray != null) {

			foreach (GameObject item in giftArray) {

				Instantiate (prefPuff, item.transform.position, item.transform.rotation);
				Destroy (item.gameObject);
			}

		}//END OF IF giftArray isnt null



		poopArray = GameObject.FindGameObjectsWithTag ("poop");
		if (poopArray != null) {

			foreach (GameObject item in poopArray) {

				Instantiate (prefPuff, item.transform.position, item.transform.rotation);
				Destroy (item.gameObject);
			}

		}//END OF IF poopArray isnt null


		bombArray = GameObject.FindGameObjectsWithTag ("bomb");
		if (bombArray != null) {

			foreach (GameObject item in bombArray) {

				Instantiate (prefPuff, item.transform.position, item.transform.rotation);
				Destroy (item.gameObject);
			}

		}//END OF IF bombArray isnt null


		bluePillsArray = GameObject.FindGameObjectsWithTag ("bluePill");
		if (bluePillsArray != null) {

			foreach (GameObject item in bluePillsArray) {

				Instantiate (prefPuff, item.transform.position, item.transform.rotation);
				Destroy (item.gameObject);
			}

		}//END OF IF bluePillsArray isnt null



		chilisArray = GameObject.FindGameObjectsWithTag ("chili");
		if (chilisArray != null) {

			foreach (GameObject item in chilisArray) {

				Instantiate (prefPuff, item.transform.position, item.transform.rotation);
				Destroy (item.gameObject);
			}

		}//END OF IF Chilis array isnt null




		bricksArray = GameObject.FindGameObjectsWithTag ("brick");
		if (bricksArray != null) {

			foreach (GameObject item in bricksArray) {

				Instantiate (prefPuff, item.transform.position, item.transform.rotation);
				Destroy (item.gameObject);
			}

		}//END OF IF bricksArray isnt null



		heartsArray = GameObject.FindGameObjectsWithTag ("heart");
		if (heartsArray != null) {

			foreach (GameObject item in heartsArray) {

				Instantiate (prefPuff, item.transform.position, item.transform.rotation);
				Destroy (item.gameObject);
			}

		}//END OF IF heartsArray isnt null




	}//END OF REMOVE BOARD










	/// <summary>
	/// Adds one point, or scoreTemp while a streak is on, because the +1 and −1 cancel; e.g.
	/// cntMultiplicator 2 and scoreTemp 10 add 10. CheckLevelWon calls it before
	/// DoBonusInteraction, so the first kill of a streak earns 1 and the second earns 5.
	/// </summary>
	public void IncreaseScore ()
	{
		score++;
		if (cntMultiplicator > 0) {
			score = score + scoreTemp - 1;
		}
		GameObject.Find ("score").GetComponent<Text> ().text = score.ToString ();
		GameObject.Find ("score").GetComponent<Animation> ().Play ("shake");
	}//END OF INCREASE SCORE


	/// <summary>
	/// Adds any value directly, without the bonus multiplier.
	/// </summary>
	public void AddToScore (int val)
	{
		score = score + val;
		GameObject.Find ("score").GetComponent<Text> ().text = score.ToString ();
		GameObject.Find ("score").GetComponent<Animation> ().Play ("shake");
	}//END OF ADD TO SCORE




	/// <summary>
	/// Pitch rises with the current multiplier, from 0.7 at 0 to 2.0 at 7, so a longer streak
	/// sounds higher; the coin sound follows 0.5 s later.
	/// </summary>
	void DoBugSound ()
	{

		GameObject sndObj = GameObject.Find ("bugDeath4Sound");

		switch (cntMultiplicator) {
		case 0:
			sndObj.GetComponent<AudioSource> ().pitch = 0.7f;
			sndObj.GetComponent<AudioSource> ().Play ();

			break;
		case 1:
			sndObj.GetComponent<AudioSource> ().pitch = 0.8f;
			sndObj.GetComponent<AudioSource> ().Play ();
			break;
		case 2:
			sndObj.GetComponent<AudioSource> ().pitch = 0.9f;
			sndObj.GetComponent<AudioSource> ().Play ();
			break;
		case 3:
			sndObj.GetComponent<AudioSource> ().pitch = 1.0f;
			sndObj.GetComponent<AudioSource> ().Play ();
			break;
		case 4:
			sndObj.GetComponent<AudioSource> ().pitch = 1.1f;
			sndObj.GetComponent<AudioSource> ().Play ();
			break;
		case 5:
			sndObj.GetComponent<AudioSource> ().pitch = 1.3f;
			sndObj.GetComponent<AudioSource> ().Play ();
			break;
		case 6:
			sndObj.GetComponent<AudioSource> ().pitch = 1.5f;
			sndObj.GetComponent<AudioSource> ().Play ();
			break;
		case 7:
			sndObj.GetComponent<AudioSource> ().pitch = 2.0f;
			sndObj.GetComponent<AudioSource> ().Play ();
			break;


		}//END OF SWITCH


		GameObject.Find ("coinSound").GetComponent<AudioSource> ().PlayDelayed (0.5f);

	}//END OF DoBUgSound





	/// <summary>
	/// Random.Range(0, 5) picks one of five tracks, 0 to 4, and sets it to loop.
	/// </summary>
	void PlayMusic ()
	{
		//selecciona archivo aleatoriamente

		int rnd = Random.Range (0, 5);//cantidad de archivos


		switch (rnd) {

		case 0:
			GameObject.Find ("fondoSound1").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("fondoSound1").GetComponent<AudioSource> ().loop = true;
			break;

		case 1:
			GameObject.Find ("fondoSound2").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("fondoSound2").GetComponent<AudioSource> ().loop = true;
			break;

		case 2:
			GameObject.Find ("fondoSound3").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("fondoSound3").GetComponent<AudioSource> ().loop = true;
			break;
		case 3:
			GameObject.Find ("fondoSound4").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("fondoSound4").GetComponent<AudioSource> ().loop = true;
			break;

		case 4:
			GameObject.Find ("fondoSound5").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("fondoSound5").GetComponent<AudioSource> ().loop = true;
			break;


		}//END OF SWITCH



	}//END OF PLAYMUSIC





	/// <summary>
	/// Stops all five tracks, whichever one is playing.
	/// </summary>
	void StopMusic ()
	{
		GameObject.Find ("fondoSound1").GetComponent<AudioSource> ().Stop ();
		GameObject.Find ("fondoSound2").GetComponent<AudioSource> ().Stop ();
		GameObject.Find ("fondoSound3").GetComponent<AudioSource> ().Stop ();
		GameObject.Find ("fondoSound4").GetComponent<AudioSource> ().Stop ();
		GameObject.Find ("fondoSound5").GetComponent<AudioSource> ().Stop ();

	}//END OF STOPMUSIC





}//end of class
