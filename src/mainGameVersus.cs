/*
 * Runs a two-player versus match in one Unity scene: the skin and accessory menu, a staged board
 * build, live play, and a winner screen that leads back to the menu. A start goes InitGame →
 * CoDoMenuOut → MenuOut → CoShakeBlanket → CreateBoard, whose timed Add coroutines spawn the board
 * and then AddPlayers, which finally sets fPartidaActiva so Update starts routing controller and
 * keyboard input to each player's objects. A player's heart count is simply how many scene objects
 * carry that player's clone name, so the heart-logic methods recount them, and a count of zero
 * drives CheckWinner, DoWinnerScreen and MenuIn, which destroys the tagged board objects and
 * resets the menu. Static members of sharedGameData hold the sprite dictionaries and the mute flag
 * across scene loads, while unlock state and counters come from PlayerPrefs. Nearly every scene
 * object is reached by GameObject.Find with a fixed name, so renaming one in the scene breaks the
 * calls that look it up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
//----
// game business logic
//
using InControl;

/// <summary>
/// Awake stores this component for Get, so if more than one copy exists in the scene the last one
/// to wake is the one Get returns.
/// </summary>
public class mainGameVersus : MonoBehaviour
{
    // our game instance
    private static mainGameVersus Instance = null;
    //
    // prefabs
    //
    public GameObject player1Pref = null;
    /// <summary>
    /// Player prefabs are instantiated by AddPlayers at world (0,3) and (10,3), in board columns
    /// CreateBoard never fills; the per-player methods find them again by their clone names, so the
    /// prefabs must be named mainPlayerVs1 and mainPlayerVs2.
    /// </summary>
    public GameObject player2Pref = null;
    /// <summary>
    /// Instantiated by AddBrick for each board cell holding 1, at a world position equal to the
    /// cell's board indices.
    /// </summary>
    public GameObject brickPref = null;
    /// <summary>
    /// Holds only the most recently spawned brick and is overwritten by every AddBrick call, so it
    /// never tracks the full set of bricks.
    /// </summary>
    private GameObject gBrickPref = null;
    /// <summary>
    /// Pickup prefabs spawned by the matching Add coroutines for board codes 3 (bluePillPref), 5
    /// (chiliPref), 2 (heartPref) and 4 (bombPref).
    /// </summary>
    public GameObject bluePillPref = null;
    public GameObject chiliPref = null;
    public GameObject heartPref = null;
    public GameObject bombPref = null;
    /// <summary>
    /// Bug prefabs for board codes 6, 7 and 8; CreateBoard writes only code 6, so as the board is
    /// filled here only the green one is spawned.
    /// </summary>
    public GameObject bugGreenPref = null;
    public GameObject bugBluePref = null;
    public GameObject bugRedPref = null;
    /// <summary>
    /// True only from the end of AddPlayers until CheckWinner clears it; Update ignores all player
    /// input and the poop methods refuse to act while it is false, and a winner check starts only
    /// while it is true.
    /// </summary>
    public bool fPartidaActiva = false;
    private bool fFirstTime;
    /// <summary>
    /// These are filled by MenuIn's tag lookups and then destroyed element by element; several Do
    /// methods declare locals with the same names, so those calls leave these fields untouched.
    /// </summary>
    private GameObject[] pikunikusArray;
    private GameObject[] poopArray;
    private GameObject[] bombArray;
    private GameObject[] bricksArray;
    private GameObject[] heartsArray;
    private GameObject[] bluePillsArray;
    private GameObject[] chilisArray;
    private GameObject[] bugsArray;
    //
    // game board
    //
    private int[,] board = new int[11, 7];
    //
    // skins
    //
    public int[] skinsPrefArray;
    /// <summary>
    /// One slot per skin (42) and per accessory (29), holding 1 for unlocked and 0 for locked;
    /// filled in Start and MenuIn so the arrow buttons read an array instead of PlayerPrefs on
    /// every press.
    /// </summary>
    public int[] accessoriesPrefArray;
    /// <summary>
    /// Player 1's skin index, kept in 0..41 by the arrow methods and used both to index
    /// skinsPrefArray and as the numeric suffix of sprite keys such as comida_5.
    /// </summary>
    public int iS = 0;
    /// <summary>
    /// Player 1's accessory index, kept in -1..28; -1 is reached only by LeftArrowAccesso from 0
    /// and goes with the accessory image being hidden, which is why MenuIn checks iA &gt; -1 before
    /// indexing accessoriesPrefArray.
    /// </summary>
    public int iA = 0;
    /// <summary>
    /// Player 2's skin and accessory indices, with the same ranges as player 1's and driving the
    /// menu images playerSkin2 and playerAccesso2.
    /// </summary>
    public int iS2 = 0;
    public int iA2 = 0;
    /// <summary>
    /// Whether each player's currently shown skin is unlocked; InitGame starts a match only when
    /// both are true, so a locked skin blocks the start with wrongSound.
    /// </summary>
    private bool fSkinAvailable1 = false;
    private bool fSkinAvailable2 = false;
    /// <summary>
    /// Set by the accessory arrows when the shown accessory is unlocked; InitGame does not read
    /// these, and MenuIn uses only the first one to decide whether to redraw player 1's accessory.
    /// </summary>
    public bool fAcceAvailable = false;
    public bool fAcceAvailable2 = false;
    //
    // sounds icon
    //
    private Button musicButton = null;
    /// <summary>
    /// Both music toggle buttons always get the same sprite and sprite state, set together by
    /// PlaySoundMap and MuteSound.
    /// </summary>
    private Button musicButtonVs = null;
    /// <summary>
    /// spriteNotMusic is shown while muted, spriteMusicU while unmuted, and spriteMusicP is the
    /// pressed sprite in both states.
    /// </summary>
    public Sprite spriteNotMusic = null;
    public Sprite spriteMusicP = null;
    public Sprite spriteMusicU = null;
    //
    // indicators at GUI
    //
    public Text player1ScoreText = null;
    /// <summary>
    /// Inspector values are replaced in Start by the Text components found on p1ScoreText and
    /// p2ScoreText.
    /// </summary>
    public Text player2ScoreText = null;
    //
    // poopBars
    //
    public Image poopBar1 = null;
    /// <summary>
    /// Image fills showing each player's poop charge; Update writes fillAmount from the matching
    /// currentPoopBarAmount field.
    /// </summary>
    public Image poopBar2 = null;
    /// <summary>
    /// Charge in units from 0 to 10, growing by 2.5 per second while the fill flag is set, so an
    /// empty bar becomes full in 4 seconds.
    /// </summary>
    private float currentPoopBarAmount1 = 0f;
    private float currentPoopBarAmount2 = 0f;
    /// <summary>
    /// While true, Update keeps charging the bar; AddPlayers sets both at match start, a successful
    /// poop sets its own again, and reaching full or DoWinnerScreen clears it.
    /// </summary>
    private bool fPoopBarDoFill1 = false;
    private bool fPoopBarDoFill2 = false;
    /// <summary>
    /// Set once a bar reaches fillAmount 1; besides an active match it is the only condition the
    /// poop methods check, and using a poop clears it and empties the bar.
    /// </summary>
    private bool fPoopBarFull1 = false;
    private bool fPoopBarFull2 = false;
    //
    // scores
    //
    public int player1Score = 0;
    /// <summary>
    /// Session tallies shown by ShowIndicators; CheckWinner adds one to the winner, or to both on a
    /// draw, and only Start sets them back to 0.
    /// </summary>
    public int player2Score = 0;
    /// <summary>
    /// Instantiated once by each of the ten staggered FireFireBall coroutines.
    /// </summary>
    public GameObject prefFirework = null;
    /// <summary>
    /// Handle of the pending CheckWinner run, kept so a newer heart loss can stop it and start a
    /// fresh check with current counts.
    /// </summary>
    private Coroutine coroutineCheckWinner = null;
    private Coroutine coroutineLoseHeart = null;
    //
    // touch variables
    //
    float posX1 = 0f;
    /// <summary>
    /// Screen-pixel press and release positions recorded by DoMouseDown and DoMouseUp.
    /// </summary>
    float posX2 = 0f;
    float posY1 = 0f;
    float posY2 = 0f;
	//
	// IOS version
	// 
	bool fAllowMoveH1 = false;
	/// <summary>
	/// Edge-trigger latches for controller input: each is cleared when its axis or button fires an
	/// action and set again only in a frame where that input reads exactly 0, so holding a
	/// direction or button yields one action, not one per frame.
	/// </summary>
	bool fAllowMoveV1 = false;
	bool fAllowB1 = false;
	bool fAllowP1 = false;
	bool fAllowMoveH2 = false;
	bool fAllowMoveV2 = false;
	bool fAllowB2 = false;
	bool fAllowP2 = false;
    //
    // mouse variables
    //
    Vector2 posA1;
    Vector2 posB1;
    Vector2 posA2;
    Vector2 posB2;
    //
    // controllers
    //
    InputDevice Control1;
    /// <summary>
    /// Devices at indices 0 and 1 of InputManager.Devices, reassigned every frame, so which player
    /// a pad controls follows the device order InControl reports.
    /// </summary>
    InputDevice Control2;
    //
    // materials
    //
    public Material[] cubeGrassMaterial;

    /// <summary>
    /// Hides the three mobile panels before any Start runs; GameObject.Find returns only active
    /// objects, so they must be active in the scene as loaded, and after this they can no longer be
    /// found by name.
    /// </summary>
    private void Awake()
    {

        //
        // init singleton references
        //
        Instance = this;

        //
        // init canvas
        //
        GameObject.Find("menuMobile").SetActive(false);
        GameObject.Find("blanketMobile").SetActive(false);
        GameObject.Find("infoMobile").SetActive(false);
    }

    /// <summary>
    /// Returns the component stored by Awake, or null if no instance has woken yet.
    /// </summary>
    public static mainGameVersus Get()
    {
        return Instance;
    }
    //
    // Called on 1st frame
    //
    void Start() {
        //
        // get sound buttons
        //
        musicButton = GameObject.Find("musicButton").GetComponent<Button>();
        // PlaySoundMap writes to both buttons, so both must be looked up before it runs.
        musicButtonVs = GameObject.Find("musicButtonVs").GetComponent<Button>();
        PlaySoundMap();
        //
        // transition sprite
        //
        GameObject.Find("transitionSprite").GetComponent<SpriteRenderer>().enabled = false;
        //
        // invisible poop bar
        //
        currentPoopBarAmount1 = currentPoopBarAmount2 = 0f;
        // Clearing all poop state keeps Update from charging either bar until AddPlayers turns
        // filling on.
        fPoopBarDoFill1 = fPoopBarDoFill2 = false;
        fPoopBarFull1 = fPoopBarFull2 = false;
        //
        // start animation
        //
        GameObject.Find("menu").GetComponent<Animation>().Play("menuIn");
        // Intro animations for the menu and blanket; MenuIn plays the same pair when returning
        // from a match.
        GameObject.Find("blanket").GetComponent<Animation>().Play("blanketGrow");
        //
        // check 2 make sure the selected skins are unlocked (at every start)
        //
        fSkinAvailable1 = true;
        fSkinAvailable2 = true;
        fAcceAvailable = true;
        fAcceAvailable2 = true;
        // Both players start on skin 0 and accessory 0, which the Fill methods always mark
        // unlocked, so the availability flags set just above match the shown selection.
        iS = iS2 = 0;
        iA = iA2 = 0;
        //
        // create hash for sprites
        //
        if (sharedGameData.dictSprites.Count == 0)
        {
            // The sprite dictionaries live on sharedGameData and persist across scene loads, so
            // they are filled only while empty; loading them a second time would call Add with
            // names already present and throw.
            Sprite[] pp = Resources.LoadAll<Sprite>("sprites/comida");
            foreach (var o in pp)
            {
                // Keys are sprite names, so names within one folder must be unique or Add throws;
                // other methods build keys such as comida_3, comidaLocked_3, a_3, aLocked_3 and
                // bricks_3 from an index.
                sharedGameData.dictSprites.Add(o.name, o);
            }
            Sprite[] pp2 = Resources.LoadAll<Sprite>("sprites/comidaLocked");
            foreach (var o in pp2)
            {
                sharedGameData.dictSpritesL.Add(o.name, o);
            }
            Sprite[] pp3 = Resources.LoadAll<Sprite>("sprites/a");
            foreach (var o in pp3)
            {
                sharedGameData.dictSpritesAc.Add(o.name, o);
            }
            Sprite[] pp4 = Resources.LoadAll<Sprite>("sprites/aLocked");
            foreach (var o in pp4)
            {
                sharedGameData.dictSpritesAcL.Add(o.name, o);
            }
            Sprite[] pp5 = Resources.LoadAll<Sprite>("sprites/bricks");
            foreach (var o in pp5)
            {
                sharedGameData.dictSpritesBricks.Add(o.name, o);
            }
        }
        //
        // display skins
        //
        GameObject.Find("playerSkin").GetComponent<Image>().sprite = sharedGameData.dictSprites["comida_0"];
        // Both players start on comida_0 and a_0, matching the indices reset above.
        GameObject.Find("playerAccesso").GetComponent<Image>().sprite = sharedGameData.dictSpritesAc["a_0"];
        GameObject.Find("playerSkin2").GetComponent<Image>().sprite = sharedGameData.dictSprites["comida_0"];
        GameObject.Find("playerAccesso2").GetComponent<Image>().sprite = sharedGameData.dictSpritesAc["a_0"];
        //
        // check 2 see if the game is being played 4 the 1st time
        //
        fFirstTime = true;
        //
        // initialize arrays of unlocked skins (for performance)
        //
        skinsPrefArray = new int[42];
        // Sizes match the arrow bounds: skin indices 0..41 and accessory indices 0..28.
        accessoriesPrefArray = new int[29];
        // Must run after the arrays are allocated, since both methods write into them by index.
        FillSkinsPrefArray();
        FillAccessoriesPrefArray();
        //
        // set score to players
        //
        player1Score = 0;
        player2Score = 0;
        // These lookups must come before ShowIndicators, which writes the scores into these Text
        // fields.
        player1ScoreText =   GameObject.Find("p1ScoreText").gameObject.GetComponent<Text>();
        player2ScoreText =   GameObject.Find("p2ScoreText").gameObject.GetComponent<Text>();


        //
        // show indicators
        //
        ShowIndicators();
        //
        // create ID
        //
        if( PlayerPrefs.GetString("myID") == string.Empty)
        {
            // GetString returns an empty string for a missing key, so with no stored ID a new one
            // is created, saved and displayed.
            CreateUserID();
        }
        else
        {
            //
            // display stored ID
            //
            GameObject.Find("IDText").GetComponent<Text>().text = PlayerPrefs.GetString("myID");
        }
        //
        // set default angle
        //
        GameObject.Find("p1icon").GetComponent<RectTransform>().rotation = Quaternion.Euler(0f, 0f, 0f );
        // Player icons, hearts, poop bars and the info caption are reset to zero rotation at every
        // scene start.
        GameObject.Find("p2icon").GetComponent<RectTransform>().rotation = Quaternion.Euler(0f, 0f, 0f );

        GameObject.Find("p1heart1").GetComponent<RectTransform>().rotation = Quaternion.Euler(0f, 0f, 0f);
        GameObject.Find("p1heart2").GetComponent<RectTransform>().rotation = Quaternion.Euler(0f, 0f, 0f);
        GameObject.Find("p1heart3").GetComponent<RectTransform>().rotation = Quaternion.Euler(0f, 0f, 0f);
        GameObject.Find("p2heart1").GetComponent<RectTransform>().rotation = Quaternion.Euler(0f, 0f, 0f);
        GameObject.Find("p2heart2").GetComponent<RectTransform>().rotation = Quaternion.Euler(0f, 0f, 0f);
        GameObject.Find("p2heart3").GetComponent<RectTransform>().rotation = Quaternion.Euler(0f, 0f, 0f);

        GameObject.Find("poopBar1").GetComponent<RectTransform>().rotation = Quaternion.Euler(0f, 0f, 0f);
        GameObject.Find("poopBar2").GetComponent<RectTransform>().rotation = Quaternion.Euler(0f, 0f, 0f);

        GameObject.Find("infoCaption").GetComponent<RectTransform>().rotation = Quaternion.Euler(0f, 0f, 0f);

    }
    //
    // a simple map method
    //
    float Map(float value, float inMin, float inMax, float outMin, float outMax)
    {
        // Linear rescale of value from [inMin, inMax] to [outMin, outMax]; for example Map(5, 0,
        // 10, 0, 1) gives 0.5. Values outside the input range map outside the output range, and
        // equal inMin and inMax divide by zero.
        return (value - inMin) * (outMax - outMin) / (inMax - inMin) + outMin;
    }    // Update is called once per frame
    /// <summary>
    /// Each frame charges the poop bars, reads up to two InControl devices, sets the edge latches
    /// again where inputs are neutral, and then, during an active match, performs at most one
    /// action per player chosen in a fixed priority order.
    /// </summary>
    void Update() {

        //
        // keep on making poop bar
        //
        if( fPoopBarDoFill1 == true)
        {
            //
            // time 2 fill the poop bar
            // 10 secs
            //
            currentPoopBarAmount1 += Time.deltaTime * 2.5f;
            // Example: 2 seconds of filling gives an amount of 5 and fillAmount 0.5; Unity clamps
            // fillAmount to 0..1, so overshooting 10 still reads exactly 1, which the full check
            // below relies on.
            poopBar1.fillAmount = Map(currentPoopBarAmount1, 0f, 10f, 0f, 1f);
            // Clearing the fill flag stops further charging, and the full flag set here is what
            // DoPoopOnAllPikunikus1 checks.
            if (poopBar1.fillAmount >= 1f)
            {
                //
                // turn OFF flag 2 avoid constant calls at update()
                //
                fPoopBarDoFill1 = false;
                //
                //  poop bar is full 4 player 1
                //
                fPoopBarFull1 = true;
                 //
                // unlock poop button
                //
                GameObject.Find("poopButton1").GetComponent<CanvasGroup>().ignoreParentGroups = true;
                // ignoreParentGroups lets the button show and take clicks even while a parent
                // CanvasGroup is hidden; DoPoopOnAllPikunikus1 reverses all three settings when
                // the poop is used.
                GameObject.Find("poopButton1").GetComponent<CanvasGroup>().blocksRaycasts = true;
                GameObject.Find("poopButton1").GetComponent<CanvasGroup>().alpha = 1f;
            }
        }
        //
        // keep on making poop bar
        //
        if( fPoopBarDoFill2 == true)
        {
            //
            // time 2 fill the poop bar
            // 10 secs
            //
            currentPoopBarAmount2 += Time.deltaTime * 2.5f;
            // Player 2's bar charges at the same 2.5 units per second, independently of player
            // 1's.
            poopBar2.fillAmount = Map(currentPoopBarAmount2, 0f, 10f, 0f, 1f);
            if (poopBar2.fillAmount >= 1f)
            {
                //
                // turn OFF flag 2 avoid constant calls at update()
                //
                fPoopBarDoFill2 = false;
                //
                //  poop bar is full 4 player 2
                //
                fPoopBarFull2 = true;
                //
                // unlock poop button
                //
                GameObject.Find("poopButton2").GetComponent<CanvasGroup>().ignoreParentGroups = true;
                GameObject.Find("poopButton2").GetComponent<CanvasGroup>().blocksRaycasts = true;
                GameObject.Find("poopButton2").GetComponent<CanvasGroup>().alpha = 1f;
            }
        }
        //
        // check controllers
        //
        float dpx = 0f;
        // Inputs default to 0, so with fewer devices connected the missing player's latches keep
        // being set again and no controller action fires for them.
        float dpy = 0f;
        float button1 = 0f;
        float button3 = 0f;

        float dpx2 = 0f;
        float dpy2 = 0f;
        float button12 = 0f;
        float button32 = 0f;
        //
        // one or two connected devices
        //
        if (InputManager.Devices.Count == 1)
        {
            // With a single device it always drives player 1; player 2 can then act only through
            // the keyboard buttons.
            Control1 = InputManager.Devices[0];
            dpx    = Control1.DPadX;
            dpy    = Control1.DPadY;
            button1 = Control1.Action1;
            button3 = Control1.Action3;
        }
        else if (InputManager.Devices.Count > 1)
        {
            // Device 0 drives player 1 and device 1 drives player 2; any devices beyond the second
            // are ignored.
            Control1 = InputManager.Devices[0];
            Control2 = InputManager.Devices[1];
            dpx = Control1.DPadX;
            dpy = Control1.DPadY;
            button1 = Control1.Action1;
            button3 = Control1.Action3;
            dpx2 = Control2.DPadX;
            dpy2 = Control2.DPadY;
            button12 = Control2.Action1;
            button32 = Control2.Action3;
        }
        //
        // am I on the air?
        //
        if (dpy == 0f)
        {
            // A latch is set again only when its input is exactly neutral; for example pressing
            // right fires one move, and another move needs dpx to return to 0 first.
            fAllowMoveV1 = true;
        }
        if (dpx == 0f)
        {
            fAllowMoveH1 = true;
        }


        if (button3 == 0f)
        {
            fAllowP1 = true;
        }

        if (button1 == 0f  )
        {
            fAllowB1 = true;
        }
        if (dpy2 == 0f)
        {
            fAllowMoveV2 = true;
        }
        if (dpx2 == 0f  )
        {
            fAllowMoveH2 = true;
        }

        if (button32 == 0f)
        {
            fAllowP2 = true;
        }

        if (button12 == 0f )
        {
            fAllowB2 = true;
        }
        //
        // process player 1
        //
        if (fPartidaActiva)
        {
            //
            // the control has been use or keys has been pressed
            //
            if ((dpx > 0f || dpx < 0f ) && fAllowMoveH1 == true)
            {
                // Horizontal wins over vertical, then bite, then poop, then the keyboard buttons;
                // a held diagonal moves horizontally on one frame and vertically on the next,
                // since the cleared horizontal latch then skips this branch.
                fAllowMoveH1 = false;
                //
                // process horizontal moves
                //
                if (dpx > 0f )
                {
                    DoMoveRightPikunikus1();
                }
                else if( dpx < 0f)
                {
                    DoMoveLeftPikunikus1();
                }
            }
            else if( (dpy > 0f || dpy < 0f) && fAllowMoveV1 == true)
            {
                fAllowMoveV1 = false;
                //
                // process vertical moves
                //
                if (dpy > 0f)
                {
                    DoMoveTopPikunikus1();
                }
                else if (dpy < 0f)
                {
                    DoMoveBottomPikunikus1();
                }
                    // bite was pressed with joystick: PS4 -> square ; XBOX->X
            } else if (button1 > 0f && fAllowB1 == true   )
            {
                // Controller bite on Action1, latched like the moves so holding the button bites
                // once.
                fAllowB1 = false;
                DoBiteOnAllPikunikus1();
            } else if (button3 > 0f && fAllowP1 == true  )
            {
                fAllowP1 = false;

                DoPoopOnAllPikunikus1();
            } else  if (Input.GetButtonDown("bite1"))
            {
                // GetButtonDown is already true only on the press frame, so these keyboard
                // branches need no latch; they are reached only when no controller branch fired
                // this frame.
                DoBiteOnAllPikunikus1();
            } else if (Input.GetButtonDown("poop1"))
            {
                DoPoopOnAllPikunikus1();
            } else if (Input.GetButtonDown("R1" ) )
            {
                DoMoveRightPikunikus1();
            } else if (Input.GetButtonDown("L1" ) )
            {
                DoMoveLeftPikunikus1();
            } else if (Input.GetButtonDown("T1" ) )
            {
                DoMoveTopPikunikus1();
            } else if (Input.GetButtonDown("B1" ) )
            {
                DoMoveBottomPikunikus1();
            } 

        }
        //
        // process player 2
        //
        if (fPartidaActiva)
        {
            //
            // the control has been use or keys has been pressed
            //
            if ((dpx2 > 0f || dpx2 < 0f )  && fAllowMoveH2 == true)
            {
                // Player 2 follows the same priority and latching as player 1, using device 1 and
                // the buttons suffixed 2.
                fAllowMoveH2 = false;
                //
                // process horizontal moves
                //
                if (dpx2 > 0f)
                {
                    DoMoveRightPikunikus2();
                }
                else if (dpx2 < 0f)
                {
                    DoMoveLeftPikunikus2();
                }
            }
            else if ((dpy2 > 0f || dpy2 < 0f) && fAllowMoveV2 == true)
            {
                fAllowMoveV2 = false;
                //
                // process vertical moves
                //
                if (dpy2 > 0f )
                {
                    DoMoveTopPikunikus2();
                }
                else if (dpy2 < 0f)
                {
                    DoMoveBottomPikunikus2();
                }

                //
                // bite was pressed with joystick: PS4 -> square ; XBOX->X
                //
            }
            else if (button12 > 0f  && fAllowB2 == true  )
            {
                fAllowB2 = false;

                DoBiteOnAllPikunikus2();
            }
            else if (button32 > 0f && fAllowP2 == true  )
            {
                fAllowP2 = false;

                DoPoopOnAllPikunikus2();
            }   else  if (Input.GetButtonDown("bite2"))
            {
                DoBiteOnAllPikunikus2();
            }
            else if (Input.GetButtonDown("poop2"))
            {
                DoPoopOnAllPikunikus2();
            }
            else if (Input.GetButtonDown("R2"))
            {
                DoMoveRightPikunikus2();
            }
            else if (Input.GetButtonDown("L2"))
            {
                DoMoveLeftPikunikus2();
            }
            else if (Input.GetButtonDown("T2"))
            {
                DoMoveTopPikunikus2();
            }
            else if (Input.GetButtonDown("B2"))
            {
                DoMoveBottomPikunikus2();
            }
        }
    }
    //
    // make all pikunikus bite at the same time
    //
    void DoBiteOnAllPikunikus1()
    {
        // Acts on every object tagged mainPlayer whose name is player 1's clone name, since a
        // player may have several; the bite sound plays once even if none match.
        GameObject[] pikunikusArray = GameObject.FindGameObjectsWithTag("mainPlayer");
        if (pikunikusArray != null)
        {
            foreach (GameObject o in pikunikusArray)
            {
                if (o.name == "mainPlayerVs1(Clone)")
                {
                    o.GetComponent<mainPlayer>().Morder();
                }
            }
            //
            // play sound
            //
            DoBiteSound();
        }
    }
    /// <summary>
    /// Player 2's bite, identical to player 1's except for the clone name matched.
    /// </summary>
    void DoBiteOnAllPikunikus2()
    {
        GameObject[] pikunikusArray = GameObject.FindGameObjectsWithTag("mainPlayer");
        if (pikunikusArray != null)
        {
            foreach (GameObject o in pikunikusArray)
            {
                if (o.name == "mainPlayerVs2(Clone)")
                {
                    o.GetComponent<mainPlayer>().Morder();
                }
            }
            //
            // play sound
            //
            DoBiteSound();
        }
    }
    /// <summary>
    /// Moves each of player 1's objects right and plays the move sound once; the other directions
    /// and player 2's versions differ only in the mainPlayer method called and the name matched.
    /// </summary>
    void DoMoveRightPikunikus1()
    {
        GameObject[] pikunikusArray = GameObject.FindGameObjectsWithTag("mainPlayer");
        if (pikunikusArray != null)
        {
            foreach (GameObject o in pikunikusArray)
            {
                if (o.name == "mainPlayerVs1(Clone)")
                {
                    o.GetComponent<mainPlayer>().MoveToRight();
                }
            }
            GameObject.Find("moveSound").GetComponent<AudioSource>().Play();

        }
    }
    void DoMoveRightPikunikus2()
    {
        GameObject[] pikunikusArray = GameObject.FindGameObjectsWithTag("mainPlayer");
        if (pikunikusArray != null)
        {
            foreach (GameObject o in pikunikusArray)
            {
                if (o.name == "mainPlayerVs2(Clone)")
                {
                    o.GetComponent<mainPlayer>().MoveToRight();
                }
            }
            GameObject.Find("moveSound").GetComponent<AudioSource>().Play();

        }
    }
    //
    // make all pikunikus move 2 the left
    //
    void DoMoveLeftPikunikus1()
    {
        GameObject[] pikunikusArray = GameObject.FindGameObjectsWithTag("mainPlayer");
        if (pikunikusArray != null)
        {
            foreach (GameObject o in pikunikusArray)
            {
                if (o.name == "mainPlayerVs1(Clone)")
                {
                    o.GetComponent<mainPlayer>().MoveToLeft();
                }
            }
            GameObject.Find("moveSound").GetComponent<AudioSource>().Play();

        }
    }
    void DoMoveLeftPikunikus2()
    {
        GameObject[] pikunikusArray = GameObject.FindGameObjectsWithTag("mainPlayer");
        if (pikunikusArray != null)
        {
            foreach (GameObject o in pikunikusArray)
            {
                if (o.name == "mainPlayerVs2(Clone)")
                {
                    o.GetComponent<mainPlayer>().MoveToLeft();
                }
            }
            GameObject.Find("moveSound").GetComponent<AudioSource>().Play();

        }
    }
    void DoMoveTopPikunikus1()
    {
        GameObject[] pikunikusArray = GameObject.FindGameObjectsWithTag("mainPlayer");
        if (pikunikusArray != null)
        {
            foreach (GameObject o in pikunikusArray)
            {
                if (o.name == "mainPlayerVs1(Clone)")
                {
                    o.GetComponent<mainPlayer>().MoveToTop();
                }
            }
            GameObject.Find("moveSound").GetComponent<AudioSource>().Play();

        }
    }
    void DoMoveTopPikunikus2()
    {
        GameObject[] pikunikusArray = GameObject.FindGameObjectsWithTag("mainPlayer");
        if (pikunikusArray != null)
        {
            foreach (GameObject o in pikunikusArray)
            {
                if (o.name == "mainPlayerVs2(Clone)")
                {
                    o.GetComponent<mainPlayer>().MoveToTop();
                }
            }
            GameObject.Find("moveSound").GetComponent<AudioSource>().Play();

        }
    }
    void DoMoveBottomPikunikus1()
    {
        GameObject[] pikunikusArray = GameObject.FindGameObjectsWithTag("mainPlayer");
        if (pikunikusArray != null)
        {
            foreach (GameObject o in pikunikusArray)
            {
                if (o.name == "mainPlayerVs1(Clone)")
                {
                    o.GetComponent<mainPlayer>().MoveToBottom();
                }
            }
            GameObject.Find("moveSound").GetComponent<AudioSource>().Play();

        }
    }
    void DoMoveBottomPikunikus2()
    {
        GameObject[] pikunikusArray = GameObject.FindGameObjectsWithTag("mainPlayer");
        if (pikunikusArray != null)
        {
            foreach (GameObject o in pikunikusArray)
            {
                if (o.name == "mainPlayerVs2(Clone)")
                {
                    o.GetComponent<mainPlayer>().MoveToBottom();
                }
            }
            GameObject.Find("moveSound").GetComponent<AudioSource>().Play();

        }
    }
    //
    // makes a poop if bar is full
    //
    public void DoPoopOnAllPikunikus1()
    {
        // A poop needs a full bar and an active match; otherwise only wrongSound plays and no
        // state changes, which also covers the on-screen poop button being pressed early.
        if (fPoopBarFull1 == true && fPartidaActiva == true)
        {
            GameObject[] pikunikusArray = GameObject.FindGameObjectsWithTag("mainPlayer");
            if (pikunikusArray != null)
            {
                foreach (GameObject o in pikunikusArray)
                {
                    if (o.name == "mainPlayerVs1(Clone)")
                    {
                        o.GetComponent<mainPlayer>().DoPoopNow();
                    }
                }
                GameObject.Find("huySound").GetComponent<AudioSource>().Play();
            }
            //
            // reset variables 4 new poop bar
            //
            currentPoopBarAmount1 = 0f;
            // Charging restarts from zero at once, so the next poop becomes available 4 seconds
            // later.
            fPoopBarDoFill1 = true;
            fPoopBarFull1 = false;
            //
            // lock poop button
            //
            GameObject.Find("poopButton1").GetComponent<CanvasGroup>().ignoreParentGroups = false;
            GameObject.Find("poopButton1").GetComponent<CanvasGroup>().blocksRaycasts = false;
            // The button is hidden and stops catching clicks until Update finds the bar full
            // again.
            GameObject.Find("poopButton1").GetComponent<CanvasGroup>().alpha = 0f;

        }
        else
        {
            GameObject.Find("wrongSound").GetComponent<AudioSource>().Play();
        }
    }
    public void DoPoopOnAllPikunikus2()
    {
        // Player 2's poop, with the same gate and reset using the second bar's fields.
        if (fPoopBarFull2 == true && fPartidaActiva == true)
        {
            GameObject[] pikunikusArray = GameObject.FindGameObjectsWithTag("mainPlayer");
            if (pikunikusArray != null)
            {
                foreach (GameObject o in pikunikusArray)
                {
                    if (o.name == "mainPlayerVs2(Clone)")
                    {
                        o.GetComponent<mainPlayer>().DoPoopNow();
                    }
                }
                GameObject.Find("huySound").GetComponent<AudioSource>().Play();
            }
            //
            // reset variables 4 new poop bar
            //
            currentPoopBarAmount2 = 0f;
            fPoopBarDoFill2 = true;
            fPoopBarFull2 = false;
            //
            // lock poop button
            //
            GameObject.Find("poopButton2").GetComponent<CanvasGroup>().ignoreParentGroups = false;
            GameObject.Find("poopButton2").GetComponent<CanvasGroup>().blocksRaycasts = false;
            GameObject.Find("poopButton2").GetComponent<CanvasGroup>().alpha = 0f;

        }
        else
        {
            GameObject.Find("wrongSound").GetComponent<AudioSource>().Play();
        }
    }
    //
    // mouse or tap
    //
    void DoMouseDown()
    {
        //
        // get clicked position
        //
        Vector3 p = Input.mousePosition;
        p.z = -10f; // orthographic bug in unity 4.3 :(
        // Stores the press position in screen pixels; z is set on the copy but only x and y are
        // kept.
        posX1 = p.x;
        posY1 = p.y;

    }
    //
    // release of mouse or tap
    //
    void DoMouseUp()
    {
        //
        // get final position
        //
        Vector3 p = Input.mousePosition;
        p.z = -10f; // orthographic bug in unity 4.3 :(
        posX2 = p.x;
        posY2 = p.y;

        if (posX2 - posX1 > 20f)
        {
        }
        else if (posX2 - posX1 < -20f)
        {
        }
        else if (posY2 - posY1 > 20f)
        {
        }
        else if (posY2 - posY1 < -20f)
        {
        }
    }
    //
    // animates menu disappearing
    //
    public IEnumerator CoDoMenuOut()
    {
        //
        // block transition canvas 2 avoid spam
        // 
        GameObject.Find("transitionSideUI").GetComponent<CanvasGroup>().blocksRaycasts = true;
        //
        // stop menu music
        //
        GameObject.Find("menuSound").GetComponent<AudioSource>().Stop();
        //
        // play standar button sound
        //
        GameObject.Find("botonSound").GetComponent<AudioSource>().Play();
        //
        // play transition sound
        //
        GameObject.Find("transitionSound").GetComponent<AudioSource>().PlayDelayed(0.4f);
        //
        // pass side black bars
        //
        GameObject.Find("transitionSideUI").GetComponent<transitionSide>().DoAnimation();
        // Timeline from the click: input is blocked and sounds start at 0 s, the transition sound
        // plays at 0.4 s, the menu is hidden at 2 s and the side bars are removed at 2.5 s;
        // MenuOut meanwhile starts the blanket and board sequence.
        yield return new WaitForSeconds(2f);
        //
        // hide menu panel
        //
        MenuOut();
        yield return new WaitForSeconds(.5f);
        //
        // remove side black bars
        //
        GameObject.Find("transitionSideUI").GetComponent<transitionSide>().DoAnimation();
        //
        // fade out the winner label
        //
        GameObject.Find ("winnerBackground").GetComponent<Animation>().Play("fadeLabelOut");

    }
    /// <summary>
    /// Handler for the menu's start: the match starts only if both chosen skins are unlocked, and
    /// accessory locks are not checked.
    /// </summary>
    public void InitGame()
    {
        //
        // check both skins/players
        //
        if (fSkinAvailable1 == true && fSkinAvailable2 == true)
        {
            // CoDoMenuOut drives the whole start sequence; InitGame itself changes no state.
            StartCoroutine(CoDoMenuOut());
        }
        else
        {
            //
            // SOME skin is lockedd
            //
            GameObject.Find("wrongSound").GetComponent<AudioSource>().Play();
        }
    }
    //
    // keep track of the number of times the user Give the GAME a chance
    //
    public void SetNumPlays()
    {
        // GetInt returns 0 for a missing key, so the first match stores 1; ShowIndicators displays
        // this count.
        int cntPlays = PlayerPrefs.GetInt("cntPlays");
        cntPlays++;
        PlayerPrefs.SetInt("cntPlays", cntPlays);
    }
    /// <summary>
    /// Runs 2 seconds into CoDoMenuOut: counts the play, stops the menu background spin, picks a
    /// blanket sprite, clears the poop bars and hearts, and then hands off to CoShakeBlanket, which
    /// leads to the board build.
    /// </summary>
    public void MenuOut()
    {
        //
        // take prizes
        //
        SetNumPlays();
        //
        // animation 4 placed skin
        //
        {
            GameObject.Find("playerSkin").GetComponent<Animation>().Stop();
            //
            // remove bricks from background
            //
            GameObject.Find("cubeGrass").GetComponent<cubeGrass>().fgirar = false;
            //
            // animate blanket
            //
            GameObject.Find("cubeBlanket").GetComponent<Animation>().Play("blanketIn");
            GameObject.Find("blanket").GetComponent<Animation>().Play("blanketShrink");
        }
        //
        // animate menu disappearing
        // put menu panel at 1
        //
        GameObject.Find("menu").GetComponent<Animation>().Play("menuOut");
        //
        // change background sprite
        //
        int blanketCount = PlayerPrefs.GetInt("blanketCount");
        // Random.Range with ints excludes the maximum, so nB is 1..blanketCount; for example
        // blanketCount 3 gives 1, 2 or 3.
        int nB = UnityEngine.Random.Range(1, blanketCount + 1);
        // With no stored blanketCount the sprite is left as it is; values above 10 can draw an nB
        // that no case handles, which also leaves it unchanged.
        if (blanketCount > 0)
        {
            switch (nB)
            {
                case 1:
                    GameObject.Find("spriteBlanket").GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("sprites/background-1", typeof(Sprite));  // will load an sprite named background-1 or background-number
                    break;
                case 2:
                    GameObject.Find("spriteBlanket").GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("sprites/background-2", typeof(Sprite));  // will load an sprite named background-1 or background-number
                    break;
                case 3:
                    GameObject.Find("spriteBlanket").GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("sprites/background-3", typeof(Sprite));  // will load an sprite named background-1 or background-number
                    break;
                case 4:
                    GameObject.Find("spriteBlanket").GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("sprites/background-4", typeof(Sprite));  // will load an sprite named background-1 or background-number
                    break;
                case 5:
                    GameObject.Find("spriteBlanket").GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("sprites/background-5", typeof(Sprite));  // will load an sprite named background-1 or background-number
                    break;
                case 6:
                    GameObject.Find("spriteBlanket").GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("sprites/background-6", typeof(Sprite));  // will load an sprite named background-1 or background-number
                    break;
                case 7:
                    GameObject.Find("spriteBlanket").GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("sprites/background-7", typeof(Sprite));  // will load an sprite named background-1 or background-number
                    break;
                case 8:
                    GameObject.Find("spriteBlanket").GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("sprites/background-8", typeof(Sprite));  // will load an sprite named background-1 or background-number
                    break;
                case 9:
                    GameObject.Find("spriteBlanket").GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("sprites/background-9", typeof(Sprite));  // will load an sprite named background-1 or background-number
                    break;
                case 10:
                    GameObject.Find("spriteBlanket").GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("sprites/background-10", typeof(Sprite));  // will load an sprite named background-1 or background-number
                    break;
            }
        }
        //
        // empty the poop bars
        //
        poopBar1.fillAmount = 0f;
        // Bars show empty until charging starts again in AddPlayers.
        poopBar2.fillAmount = 0f;
        //
        // turn off GUI icons
        //
        GameObject.Find("p1heart1").GetComponent<Image>().sprite = (Sprite)Resources.Load("sprites/heartEmpty-small-activated", typeof(Sprite));
        // All six hearts start empty; AddPlayers fills the first heart of each player and
        // DoGainHeartLogic fills more as the counts grow.
        GameObject.Find("p1heart2").GetComponent<Image>().sprite = (Sprite)Resources.Load("sprites/heartEmpty-small-activated", typeof(Sprite));
        GameObject.Find("p1heart3").GetComponent<Image>().sprite = (Sprite)Resources.Load("sprites/heartEmpty-small-activated", typeof(Sprite));

        GameObject.Find("p2heart1").GetComponent<Image>().sprite = (Sprite)Resources.Load("sprites/heartEmpty-small-activated", typeof(Sprite));
        GameObject.Find("p2heart2").GetComponent<Image>().sprite = (Sprite)Resources.Load("sprites/heartEmpty-small-activated", typeof(Sprite));
        GameObject.Find("p2heart3").GetComponent<Image>().sprite = (Sprite)Resources.Load("sprites/heartEmpty-small-activated", typeof(Sprite));
        //
        // make the blanket shake
        //
        StartCoroutine(CoShakeBlanket());

    }
    /// <summary>
    /// Board build timeline after MenuOut: shake and earthquake sound at 2 s, stop and reposition
    /// at 4 s, then CreateBoard, which itself waits another 0.5 s before placing anything.
    /// </summary>
    public IEnumerator CoShakeBlanket()
    {
        yield return new WaitForSeconds(2f);
        //
        // blanket shake
        //
        GameObject.Find("cubeBlanket").GetComponent<Animation>().Play("shakeBlanket");
        //
        // earthquake
        //
        GameObject.Find("earthquakeSound").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(2f);
        //
        // stop animation
        //
        GameObject.Find("earthquakeSound").GetComponent<AudioSource>().Stop();
        // Stopping by clip name ends only the shake; the blanket is then moved to (5, 3, 200),
        // above the centre of the 11 by 7 board, before it grows.
        GameObject.Find("cubeBlanket").GetComponent<Animation>().Stop("shakeBlanket");
        //
        // place blanket 4 playing
        //
        GameObject.Find("cubeBlanket").transform.position = new Vector3(5f, 3f, 200f);
        //
        // begin blanket grow
        //
        GameObject.Find("cubeBlanket").GetComponent<Animation>().Play("spriteBlanketGrow");
        //
        // open sound
        //
        GameObject.Find("popUpBlanketSound").GetComponent<AudioSource>().Play();
        // The board is built only after the blanket has been placed and has started growing.
        StartCoroutine(CreateBoard());
    }
    //
    // whoWon = 1 -> p1 won
    // whoWon = 2 -> p2 won
    //
    public void DoFireworks(int whoWon)
    {
        // Ten fireworks, each started after a random whole-second delay of 0 to 4 seconds, since
        // integer Random.Range excludes 5.
        for (int i =0; i< 10;i++)
        {
            float waitTIme = UnityEngine.Random.Range(0, 5);
            StartCoroutine(FireFireBall(waitTIme, whoWon));
        }
    }
    public IEnumerator FireFireBall(float waitTime, int whoWon)
    {
        yield return new WaitForSeconds(waitTime);

        // Integer range 1..9, so fireworks start at whole-unit x positions below the board at y
        // -2.
        float rndX = UnityEngine.Random.Range(1, 10);

        Instantiate(prefFirework, new Vector3(rndX, -2f, 0f), Quaternion.Euler(0f, 0f, 0f));

    }
    //
    // show text caption during game play 2 indicate things
    //
    public void ShowInfoCaption(string text)
    {
        // Sets the caption text and plays its fade-in; AddPlayers uses it to announce the match
        // start.
        GameObject.Find("infoCaptionText").GetComponent<Text>().text = text;
        GameObject.Find("infoCaption").GetComponent<Animation>().Play("fadeInInfoCaption");
    }
    /// <summary>
    /// Returns from a finished match to the menu: restores menu visuals and the music button state,
    /// reloads the unlock arrays, and destroys every object carrying one of the board tags so the
    /// next CreateBoard starts from an empty scene.
    /// </summary>
    public void MenuIn()
    {
        //
        // play map music
        //
        PlaySoundMap();
        //
        // reduce the scale of the blanket 2 zero
        //
        GameObject.Find("spriteBlanket").transform.localScale = Vector3.zero;
        //
        // clear player icons
        //
        GameObject.Find("p1icon").GetComponent<Image>().sprite = Resources.Load<Sprite>("sprites/transparent");
        // Player icons are cleared to a transparent sprite.
        GameObject.Find("p2icon").GetComponent<Image>().sprite = Resources.Load<Sprite>("sprites/transparent");
        //
        // make winner caption transparente
        //
        GameObject.Find("winnerCaption").GetComponent<CanvasGroup>().alpha = 0f;

        GameObject.Find("p1wins-label").GetComponent<CanvasGroup>().alpha = 0f;

        GameObject.Find("p2wins-label").GetComponent<CanvasGroup>().alpha = 0f;

        GameObject.Find("draw-label").GetComponent<CanvasGroup>().alpha = 0f;
        //
        // turn on menuu visibility
        //
        GameObject.Find("menu").GetComponent<CanvasGroup>().alpha = 1f;
        //
        // animate background 2 grow
        //
        GameObject.Find("blanket").GetComponent<Animation>().Play("blanketGrow");
        GameObject.Find("menu").GetComponent<Animation>().Play("menuIn");
        //
        // animate accessory and skin
        //
        GameObject.Find("playerAccesso").GetComponent<Animation>().Play("1");
        GameObject.Find("playerSkin").GetComponent<Animation>().Play("3");
        //
        // stop background music
        //
        StopMusic();

        //
        // fill arrays of prefers with locked/unlocked skins
        //
        FillSkinsPrefArray();
        // Unlock arrays are reloaded so the menu reflects the PlayerPrefs values as they stand
        // now.
        FillAccessoriesPrefArray();
        //
        // default at 0
        //
        if (iA > -1 && accessoriesPrefArray[iA] == 1)
        {
            // Player 1's accessory is redrawn only when it is shown (not -1) and unlocked.
            GameObject.Find("playerAccesso").GetComponent<Image>().sprite = sharedGameData.dictSpritesAc["a_" + iA.ToString()];
            fAcceAvailable = true;
        }

        //
        // reassign 2 both players 1st skin at menu
        //
        fSkinAvailable1 = true;
        // Both availability flags are forced true here, and only player 1's skin image is redrawn,
        // from the unlocked sprite set for iS.
        fSkinAvailable2 = true;
        //
        // make sure the selected skins are still available IE: not a locked skin was left from last game
        //
        GameObject.Find("playerSkin").GetComponent<Image>().sprite = sharedGameData.dictSprites["comida_" + iS ];
        // Second redraw of the same accessory sprite, guarded by the availability flag instead of
        // the unlock array.
        if (fAcceAvailable == true && iA != -1)
        {
            GameObject.Find("playerAccesso").GetComponent<Image>().sprite = sharedGameData.dictSpritesAc["a_" + iA ];
        }
        //
        // begin spinning the bricks
        //
        GameObject.Find("cubeGrass").GetComponent<cubeGrass>().fgirar = true;
        //
        // blanket animation off
        //
        GameObject.Find("cubeBlanket").GetComponent<Animation>().Play("blanketOut");
        //
        // remove old transition sprites from last game
        //
        StartCoroutine(RemoveTransitionSprite());

        //
        // make all bars invisible at start GUI
        //
        GameObject.Find("playersUI").GetComponent<CanvasGroup>().alpha = 0f;
        //
        // kill all poops
        //
        poopArray =  GameObject.FindGameObjectsWithTag("poop");
        // Every leftover object is destroyed by tag; Destroy takes effect at the end of the frame,
        // so objects found here still exist until then.
        if (poopArray != null)
        {
            foreach (GameObject p in poopArray)
            {

                Destroy(p.gameObject);
            }
        }
        //
        // kill all bombs
        //
        bombArray = GameObject.FindGameObjectsWithTag("bomb");
        if (bombArray != null)
        {
            foreach (GameObject p in bombArray)
            {

                Destroy(p.gameObject);
            }
        }
        //
        // kill all pikunikus using tag = "mainPlayer"
        //
        pikunikusArray = GameObject.FindGameObjectsWithTag("mainPlayer");
        // Removing all mainPlayer objects also resets both heart counts, since hearts are counted
        // from these objects.
        if (pikunikusArray != null)
        {
            foreach (GameObject p in pikunikusArray)
            {

                Destroy(p.gameObject);
            }
        }
        //
        // kill all bluePills
        //
        bluePillsArray = GameObject.FindGameObjectsWithTag("bluePill");
        if (bluePillsArray != null)
        {
            foreach (GameObject p in bluePillsArray)
            {
                Destroy(p.gameObject);
            }
        }
        chilisArray = GameObject.FindGameObjectsWithTag("chili");
        if (chilisArray != null)
        {
            foreach (GameObject p in chilisArray)
            {
                Destroy(p.gameObject);
            }
        }
        bricksArray = GameObject.FindGameObjectsWithTag("brick");
        if (bricksArray != null)
        {
            foreach (GameObject p in bricksArray)
            {
                Destroy(p.gameObject);
            }
        }
        heartsArray = GameObject.FindGameObjectsWithTag("heart");
        if (heartsArray != null)
        {
            foreach (GameObject p in heartsArray)
            {
                Destroy(p.gameObject);
            }
        }
        //
        // kill all bugs
        //
        bugsArray = GameObject.FindGameObjectsWithTag("bug");
        if (bugsArray != null)
        {
            foreach (GameObject p in bugsArray)
            {
                Destroy(p.gameObject);
            }
        }
        //
        // show indicators
        //
        ShowIndicators();
        //
        // make sure poop buttons are disabled
        //
        GameObject.Find("poopButton1").GetComponent<CanvasGroup>().blocksRaycasts = false;
        // Poop buttons are hidden and stop taking clicks; ignoreParentGroups stays as
        // DoWinnerScreen left it.
        GameObject.Find("poopButton1").GetComponent<CanvasGroup>().alpha = 0f;
        GameObject.Find("poopButton2").GetComponent<CanvasGroup>().blocksRaycasts = false;
        GameObject.Find("poopButton2").GetComponent<CanvasGroup>().alpha = 0f;

    }
    //
    // music in begining of map
    //
    void PlaySoundMap()
    {
        // Applies the mute flag to the menu music and both toggle buttons; called at Start and on
        // every return to the menu so the buttons always match sharedGameData.fMute.
        SpriteState spriteState = new SpriteState();
        if (sharedGameData.fMute == false)
        {
            //
            // menu's music
            //
            GameObject.Find("menuSound").GetComponent<AudioSource>().Play();
            GameObject.Find("menuSound").GetComponent<AudioSource>().loop = true;
            musicButton.image.sprite = spriteMusicU;
            musicButtonVs.image.sprite = spriteMusicU;
            spriteState.highlightedSprite = spriteMusicU;
            spriteState.pressedSprite = spriteMusicP;
        }
        else
        {
            GameObject.Find("menuSound").GetComponent<AudioSource>().Stop();
            musicButton.image.sprite = spriteNotMusic;
            musicButtonVs.image.sprite = spriteNotMusic;
            spriteState.highlightedSprite = spriteNotMusic;
            spriteState.pressedSprite = spriteMusicP;
        }
        // SpriteState is a struct, so it is filled locally and then assigned to each button.
        musicButton.spriteState = spriteState;
        musicButtonVs.spriteState = spriteState;
    }
    //
    // id board with objects
    //
    public IEnumerator CreateBoard()
    {
        //
        // wait half a second
        //
        yield return new WaitForSeconds(.5f);
        // board is 11 columns by 7 rows, and board[i, j] spawns at world (i, j). Codes: 0 empty, 1
        // brick, 2 heart, 3 blue pill, 4 bomb, 5 chili, 6 to 8 bugs. Columns 0, 1, 9 and 10 are
        // never written and stay 0, leaving room for the players at (0,3) and (10,3).
        int i = 0;
        int j = 0;
        //
        // all bricks
        //
        for (i = 2; i < 9; i++)
        {
            // Columns 2..8 are reset to bricks for each match, which also overwrites whatever the
            // previous match left in the array.
            for (j = 0; j < 7; j++)
            {
                board[i, j] = 1;    // 1 = brick
            }
        }
        //
        // random bricks to free
        //
        for (i = 0; i < UnityEngine.Random.Range(0, 8); i++)
        {
            // Random edits happen only in the quadrant x 2..5, y 0..3, which the mirror step
            // copies; the loop bound is a fresh random draw on every test, so 0 to 7 clears happen
            // and the same cell may be picked twice.
            board[UnityEngine.Random.Range(2, 6), UnityEngine.Random.Range(0, 4)] = 0;
        }
        //
        // put hearts
        //
        for (i = 0; i < 2; i++)
        {
            // Two hearts and then three bombs go into the same quadrant; later writes overwrite
            // earlier ones, so a cell picked twice keeps the last code and fewer items appear.
            board[UnityEngine.Random.Range(2, 6), UnityEngine.Random.Range(0, 4)] = 2;
        }
        //
        // put substraction bombs
        //
        for (i = 0; i < 3; i++)
        {
            board[UnityEngine.Random.Range(2, 6), UnityEngine.Random.Range(0, 4)] = 4;
        }
        //
        // create mirror
        //
        for (i = 2; i < 6; i++)
        {
            // The quadrant is copied to the other three by reflection: for example (3,1) also sets
            // (7,1), (3,5) and (7,5). Column 5 and row 3 map onto themselves, since 10-5 is 5 and
            // 6-3 is 3.
            for (j = 0; j < 4; j++)
            {
                board[10 - i, j] = board[i, j];
                board[i, 6 - j] = board[i, j];
                board[10 - i, 6 - j] = board[i, j];
            }
        }
        //
        // create access accesories
        //
        for (i = 0; i < UnityEngine.Random.Range(0, 2); i++)
        {
            // Pills are placed after mirroring and use point symmetry through the centre instead:
            // x 2..5 and y 0..6 paired with (10-x, 6-y), so (2,5) pairs with (8,1). At most one
            // pair is placed, and it can overwrite bricks, hearts or bombs.
            int x = UnityEngine.Random.Range(2, 6);
            int y = UnityEngine.Random.Range(0, 7);
            board[x, y] = 3;
            board[10 - x, 6 - y] = 3;
        }
        //
        // chilis
        //
        for (i = 0; i < UnityEngine.Random.Range(0, 2); i++)
        {
            // Chilis use the same point-symmetric pairing, again at most one pair, because the
            // re-drawn bound is 0 or 1.
            int x = UnityEngine.Random.Range(2, 6);
            int y = UnityEngine.Random.Range(0, 7);
            board[x, y] = 5;
            board[10 - x, 6 - y] = 5;
        }
        //
        // bugs
        //
        for (i = 0; i < UnityEngine.Random.Range(0, 4); i++)
        {
            // Up to three green bug pairs, placed last so they overwrite anything already at their
            // cells.
            int x = UnityEngine.Random.Range(2, 6);
            int y = UnityEngine.Random.Range(0, 7);
            board[x, y] = 6;
            board[10 - x, 6 - y] = 6;
        }
        //
        // select brick character
        //
        int rndBrick = UnityEngine.Random.Range(0, 42);
        //
        // draw bricks with a delay
        //
        float waitTime = 0f;
        // Cells are spawned column by column, each non-empty cell 0.05 s after the previous one;
        // all coroutines start now and differ only in delay. The single rndBrick skin index
        // (0..41) is shared by every brick this match.
        for (i = 2; i < 9; i++)
        {
            for (j = 0; j < 7; j++)
            {
                switch (board[i, j])
                {
                    case 1:
                        StartCoroutine(AddBrick(waitTime, i, j, rndBrick));
                        waitTime += 0.05f;
                        break;
                    case 2:
                        StartCoroutine(AddHeart(waitTime, i, j));
                        waitTime += 0.05f;
                        break;
                    case 3:
                        StartCoroutine(AddPill(waitTime, i, j));
                        waitTime += 0.05f;
                        break;
                    case 4:
                        StartCoroutine(AddBomb(waitTime, i, j));
                        waitTime += 0.05f;
                        break;
                    case 5:
                        StartCoroutine(AddChili(waitTime, i, j));
                        waitTime += 0.05f;
                        break;
                    case 6:
                        StartCoroutine(AddBugGreen(waitTime, i, j));
                        waitTime += 0.05f;
                        break;
                    case 7:
                        StartCoroutine(AddBugBlue(waitTime, i, j));
                        waitTime += 0.05f;
                        break;
                    case 8:
                        StartCoroutine(AddBugRed(waitTime, i, j));
                        waitTime += 0.05f;
                        break;
                }
            }
        }
        //
        // create sprites for players
        //
        waitTime++;
            // Players come 1 s after the last cell; for example 40 non-empty cells leave waitTime
            // at 2.0, so AddPlayers waits 3.0 s.
            StartCoroutine(AddPlayers(waitTime));

        

    }
    //
    // create bricks
    //
    public IEnumerator AddBrick(float waitTime, int i, int j, int k)
    {
        // Spawns one brick at world (i, j) after its delay and skins it with the bricks_k sprite.
        yield return new WaitForSeconds(waitTime);
        gBrickPref = Instantiate(brickPref, new Vector3(i, j, 0f), transform.rotation) as GameObject;
        //
        // get skin for bricks
        //
        gBrickPref.transform.Find("sprite").GetComponent<SpriteRenderer>().sprite = sharedGameData.dictSpritesBricks["bricks_" + k.ToString()];
        // skinID uses the same "s" plus index format as the skin unlock keys read by
        // FillSkinsPrefArray.
        gBrickPref.GetComponent<brick>().skinID = "s" + k.ToString();
        //
        // play a random sound
        //
        DoSpawnSound();
    }
    /// <summary>
    /// The pickup and bug spawners share one pattern: wait, instantiate at (i, j) with this
    /// component's rotation, and play a random spawn sound.
    /// </summary>
    public IEnumerator AddBomb(float waitTime, int i, int j)
    {
        yield return new WaitForSeconds(waitTime);
        Instantiate(bombPref, new Vector3(i, j, 0f), transform.rotation);
        //
        // play a random sound
        //
        DoSpawnSound();
    }
    public IEnumerator AddBugGreen(float waitTime, int i, int j)
    {
        yield return new WaitForSeconds(waitTime);
        Instantiate(bugGreenPref, new Vector3(i, j, 0f), transform.rotation);
        //
        // play a random sound
        //
        DoSpawnSound();
    }
    public IEnumerator AddBugBlue(float waitTime, int i, int j)
    {
        yield return new WaitForSeconds(waitTime);
        Instantiate(bugBluePref, new Vector3(i, j, 0f), transform.rotation);
        //
        // play a random sound
        //
        DoSpawnSound();
    }
    public IEnumerator AddBugRed(float waitTime, int i, int j)
    {
        yield return new WaitForSeconds(waitTime);
        Instantiate(bugRedPref, new Vector3(i, j, 0f), transform.rotation);
        //
        // play a random sound
        //
        DoSpawnSound();
    }
    public IEnumerator AddHeart(float waitTime, int i, int j)
    {
        yield return new WaitForSeconds(waitTime);
        Instantiate(heartPref, new Vector3(i, j, 0f), transform.rotation);
        //
        // play a random sound
        //
        DoSpawnSound();
    }
    public IEnumerator AddPill(float waitTime, int i, int j)
    {
        yield return new WaitForSeconds(waitTime);
        Instantiate(bluePillPref, new Vector3(i, j, 0f), transform.rotation);
        //
        // play a random sound
        //
        DoSpawnSound();
    }
    public IEnumerator AddChili(float waitTime, int i, int j)
    {
        yield return new WaitForSeconds(waitTime);
        Instantiate(chiliPref, new Vector3(i, j, 0f), transform.rotation);
        //
        // play a random sound
        //
        DoSpawnSound();
    }
    /// <summary>
    /// Runs alongside the spawners: fades in the player UI at once, waits until 1 s after the last
    /// board cell, spawns both players with one heart each shown, then 2 s later activates the
    /// match, starts the bugs and begins charging both poop bars.
    /// </summary>
    public IEnumerator AddPlayers(float waitTime)
    {
        //
        // p1 GUI appears
        //
        GameObject.Find("playersUI").GetComponent<Animation>().Play("fadeInPlayersUI");

        yield return new WaitForSeconds(waitTime);

        //
        // shake
        //
        GameObject.Find("p1heart1").GetComponent<Animation>().Play("shake");
        GameObject.Find("p2heart1").GetComponent<Animation>().Play("shake");
        //
        // update GUI
        //
        GameObject.Find("p1heart1").GetComponent<Image>().sprite = (Sprite)Resources.Load("sprites/heart-small-activated", typeof(Sprite));
        GameObject.Find("p2heart1").GetComponent<Image>().sprite = (Sprite)Resources.Load("sprites/heart-small-activated", typeof(Sprite));
        //
        // create p1 and p2
        //
        Instantiate(player1Pref, new Vector3(0f, 3f, 0f), transform.rotation);
        // Each player starts as one object, matching the single filled heart above.
        Instantiate(player2Pref, new Vector3(10f, 3f, 0f), transform.rotation);
        //
        // another sound
        //
        DoSpawnSound();
        //
        // start background music
        //
        if (sharedGameData.fMute == false)
        {
            // Background music starts only when not muted; StopMusic later stops every track
            // because the chosen one is not recorded.
            PlayMusic();

        }
        //
        // ---------------------------------------------
        // **************** INFO CAPTION
        ShowInfoCaption ("Eat the pikunikus!!!");
        //
        // ---------------------------------------------
        yield return new WaitForSeconds(2f);
        //
        // pikunikus shine
        //
        DoPikunikusShine();
        //
        // black bars dissapear
        //
        GameObject.Find("transitionSideUI").GetComponent<CanvasGroup>().blocksRaycasts = false;
        //
        // match is active
        //
        fPartidaActiva = true;
        //
        // spin the bugs
        //
        DoAllBugsMove();
        //
        // start poop bars
        //
        fPoopBarDoFill1 = fPoopBarDoFill2 = true;

    }
    //
    // make pikunikus shine at start
    //
    private void DoPikunikusShine()
    {
        // Plays shakeBody on the body child of every mainPlayer object, so each must have a child
        // named body with an Animation component or the lookup chain throws.
        GameObject[] pikunikusArray = GameObject.FindGameObjectsWithTag("mainPlayer");
        if (pikunikusArray != null)
        {
            foreach (GameObject o in pikunikusArray)
            {
                o.transform.Find("body").GetComponent<Animation>().Play("shakeBody");
            }
        }
    }
    //
    // play a random sound from map
    //
    public void DoSpawnSound()
    {
        // Integer range 0..3, one case per spawn sound.
        switch (Random.Range(0, 4))
        {
            case 0:
                GameObject.Find("spawn1Sound").GetComponent<AudioSource>().Play();
                break;
            case 1:
                GameObject.Find("spawn2Sound").GetComponent<AudioSource>().Play();
                break;
            case 2:
                GameObject.Find("spawn3Sound").GetComponent<AudioSource>().Play();
                break;
            case 3:
                GameObject.Find("spawn4Sound").GetComponent<AudioSource>().Play();
                break;
        }
    }
    //
    // exit game
    //
    public void ExitGame()
    {
        //
        // exit app
        //
        Application.Quit();

    }
    //
    // remove transitionSprite after a defined time
    //
    public IEnumerator RemoveTransitionSprite()
    {
        //
        // turn on transition sprite
        //
        GameObject.Find("transitionSprite").GetComponent<SpriteRenderer>().enabled = true;
        // The transition sprite is shown for half a second and then hidden again.
        yield return new WaitForSeconds(.50f);
        //
        // unlock interaction
        GameObject.Find("transitionSprite").GetComponent<SpriteRenderer>().enabled = false;
    }
    //
    // fall the hash for locked skins and unloked skins
    //
    public void FillSkinsPrefArray()
    {
        //
        // the 1st skin is free
        //
        skinsPrefArray[0] = 1; // first skin is free
        // Skin 0 is always unlocked; skins 1..41 read keys s1..s41, where only a stored 1 unlocks
        // and a missing key reads as 0.
        for (int i = 1; i < 42; i++)
        {

            if (PlayerPrefs.GetInt("s" + i) == 1)
            {
                skinsPrefArray[i] = 1;
            }
            else
            {
                skinsPrefArray[i] = 0;
            }
        }
    }
    //
    // all removable accesories
    //
    public void FillAccessoriesPrefArray()
    {
        //
        // always 1 - the first access is black dot - free
        //
        
        accessoriesPrefArray[0] = 1;
        // Aindex acts as an exclusive bound on unlocked accessories: for example 5 unlocks 0..4.
        // Slots at or above it are not cleared here, so they keep earlier values, which are 0
        // after Start's allocation; a value of 0 or 1 leaves only accessory 0 unlocked.
        int mx = PlayerPrefs.GetInt("Aindex");
        for (int i = 1; i < mx; i++)
        {
            accessoriesPrefArray[i] = 1;

        }

    }
    /* player 1 skins */
    public void RightArrowSkin()
    {
        // Advances player 1's skin up to 41; the shown sprite and the cara group's visibility
        // follow the unlock state, and fSkinAvailable1 records it for InitGame. At 41 only
        // wrongSound plays.
        if (iS + 1 <= 41)
        {
            iS++;
            GameObject.Find("botonSound").GetComponent<AudioSource>().Play();
            if (skinsPrefArray[iS] == 1)
            {
                GameObject.Find("playerSkin").GetComponent<Image>().sprite = sharedGameData.dictSprites["comida_" + iS.ToString()];
                GameObject.Find("cara").GetComponent<CanvasGroup>().alpha = 1f;
                fSkinAvailable1 = true;
            }
            else
            {
                GameObject.Find("playerSkin").GetComponent<Image>().sprite = sharedGameData.dictSpritesL["comidaLocked_" + iS.ToString()];
                GameObject.Find("cara").GetComponent<CanvasGroup>().alpha = 0f;
                fSkinAvailable1 = false;
            }
        }
        else
        {
            GameObject.Find("wrongSound").GetComponent<AudioSource>().Play();
        }
    }
    //
    // player 2 skins
    //
    public void RightArrowSkin2()
    {
        // Player 2's version of RightArrowSkin, using cara2, playerSkin2 and fSkinAvailable2.
        if (iS2 + 1 <= 41)
        {
            iS2++;
            GameObject.Find("botonSound").GetComponent<AudioSource>().Play();
            if (skinsPrefArray[iS2] == 1)
            {
                GameObject.Find("playerSkin2").GetComponent<Image>().sprite = sharedGameData.dictSprites["comida_" + iS2.ToString()];
                GameObject.Find("cara2").GetComponent<CanvasGroup>().alpha = 1f;
                fSkinAvailable2 = true;
            }
            else
            {
                GameObject.Find("playerSkin2").GetComponent<Image>().sprite = sharedGameData.dictSpritesL["comidaLocked_" + iS2.ToString()];
                GameObject.Find("cara2").GetComponent<CanvasGroup>().alpha = 0f;
                fSkinAvailable2 = false;
            }
        }
        else
        {
            GameObject.Find("wrongSound").GetComponent<AudioSource>().Play();
        }
    }
    public void LeftArrowSkin()
    {
        // Steps player 1's skin back, stopping at 0, with the same locked handling as
        // RightArrowSkin.
        if (iS - 1 >= 0)
        {
            iS--;
            GameObject.Find("botonSound").GetComponent<AudioSource>().Play();
            if (skinsPrefArray[iS] == 1)
            {
                GameObject.Find("playerSkin").GetComponent<Image>().sprite = sharedGameData.dictSprites["comida_" + iS.ToString()];
                GameObject.Find("cara").GetComponent<CanvasGroup>().alpha = 1f;
                fSkinAvailable1 = true;
            }
            else
            {
                GameObject.Find("playerSkin").GetComponent<Image>().sprite = sharedGameData.dictSpritesL["comidaLocked_" + iS.ToString()];
                GameObject.Find("cara").GetComponent<CanvasGroup>().alpha = 0f;
                fSkinAvailable1 = false;
            }
        }
        else
        {
            GameObject.Find("wrongSound").GetComponent<AudioSource>().Play();
        }
    }
    public void LeftArrowSkin2()
    {
        // Player 2's version of LeftArrowSkin, with the same 0 floor.
        if (iS2 - 1 >= 0)
        {
            iS2--;
            GameObject.Find("botonSound").GetComponent<AudioSource>().Play();
            if (skinsPrefArray[iS2] == 1)
            {
                GameObject.Find("playerSkin2").GetComponent<Image>().sprite = sharedGameData.dictSprites["comida_" + iS2.ToString()];
                GameObject.Find("cara2").GetComponent<CanvasGroup>().alpha = 1f;
                fSkinAvailable2 = true;
            }
            else
            {
                GameObject.Find("playerSkin2").GetComponent<Image>().sprite = sharedGameData.dictSpritesL["comidaLocked_" + iS2.ToString()];
                GameObject.Find("cara2").GetComponent<CanvasGroup>().alpha = 0f;
                fSkinAvailable2 = false;
            }
        }
        else
        {
            GameObject.Find("wrongSound").GetComponent<AudioSource>().Play();
        }
    }
    public void RightArrowAccesso()
    {
        // Advances player 1's accessory up to 28; the image is enabled again first because
        // stepping left from 0 to -1 hides it.
        if (iA + 1 <= 28)
        {
            iA++;
            GameObject.Find("botonSound").GetComponent<AudioSource>().Play(); 
            GameObject.Find("playerAccesso").GetComponent<Image>().enabled = true;
            if (accessoriesPrefArray[iA] == 1)
            {
                GameObject.Find("playerAccesso").GetComponent<Image>().sprite = sharedGameData.dictSpritesAc["a_" + iA.ToString()];
                fAcceAvailable = true;
            }
            else
            {
                GameObject.Find("playerAccesso").GetComponent<Image>().sprite = sharedGameData.dictSpritesAcL["aLocked_" + iA.ToString()];
                fAcceAvailable = false;
            }
        }
        else
        {
            GameObject.Find("wrongSound").GetComponent<AudioSource>().Play();
        }
    }
    public void RightArrowAccesso2()
    {
        // Player 2's version of RightArrowAccesso, with the same bound and image re-enabling.
        if (iA2 + 1 <= 28)
        {
            iA2++;
            GameObject.Find("botonSound").GetComponent<AudioSource>().Play();
            GameObject.Find("playerAccesso2").GetComponent<Image>().enabled = true;
            if (accessoriesPrefArray[iA2] == 1)
            {
                GameObject.Find("playerAccesso2").GetComponent<Image>().sprite = sharedGameData.dictSpritesAc["a_" + iA2.ToString()];
                fAcceAvailable2 = true;
            }
            else
            {
                GameObject.Find("playerAccesso2").GetComponent<Image>().sprite = sharedGameData.dictSpritesAcL["aLocked_" + iA2.ToString()];
                fAcceAvailable2 = false;
            }
        }
        else
        {
            GameObject.Find("wrongSound").GetComponent<AudioSource>().Play();
        }
    }
    public void LeftArrowAccesso()
    {
        // Normal step from 1..28 down to 0..27, with the same lock handling as the right arrow.
        if (iA - 1 >= 0)
        {
            iA--;
            GameObject.Find("botonSound").GetComponent<AudioSource>().Play();
            if (accessoriesPrefArray[iA] == 1)
            {
                GameObject.Find("playerAccesso").GetComponent<Image>().sprite = sharedGameData.dictSpritesAc["a_" + iA.ToString()];
                fAcceAvailable = true;
            }
            else
            {
                GameObject.Find("playerAccesso").GetComponent<Image>().sprite = sharedGameData.dictSpritesAcL["aLocked_" + iA.ToString()];
                fAcceAvailable = false;
            }
        }
        else if ((iA - 1) == -1) // imgAccesso was empty / hiddinen  -> no acce no case
        {
            // From 0 the index goes to -1 and the accessory is hidden, leaving fAcceAvailable
            // unchanged; from -1 neither branch applies, so wrongSound plays.
            iA--;
            GameObject.Find("botonSound").GetComponent<AudioSource>().Play();
            GameObject.Find("playerAccesso").GetComponent<Image>().enabled = false;
        }
        else
        {
            GameObject.Find("wrongSound").GetComponent<AudioSource>().Play();
        }
    }
    public void LeftArrowAccesso2()
    {
        // Player 2's version of LeftArrowAccesso, including the step to -1 that hides the
        // accessory.
        if (iA2 - 1 >= 0)
        {
            iA2--;
            GameObject.Find("botonSound").GetComponent<AudioSource>().Play();
            if (accessoriesPrefArray[iA2] == 1)
            {
                GameObject.Find("playerAccesso2").GetComponent<Image>().sprite = sharedGameData.dictSpritesAc["a_" + iA2.ToString()];
                fAcceAvailable2 = true;
            }
            else
            {
                GameObject.Find("playerAccesso2").GetComponent<Image>().sprite = sharedGameData.dictSpritesAcL["aLocked_" + iA2.ToString()];
                fAcceAvailable2 = false;
            }
        }
        else if ((iA2 - 1) == -1) // imgAccesso was empty / hiddinen  -> no acce no case
        {
            iA2--;
            GameObject.Find("botonSound").GetComponent<AudioSource>().Play();
            GameObject.Find("playerAccesso2").GetComponent<Image>().enabled = false;
        }
        else
        {
            GameObject.Find("wrongSound").GetComponent<AudioSource>().Play();
        }
    }
    //
    // make all bugs spin
    //
    private void DoAllBugsMove()
    {
        // Calls DoStartMove on every bug; run once per match from AddPlayers, after the bugs
        // spawned by CreateBoard exist.
        GameObject[] bugsArray = GameObject.FindGameObjectsWithTag("bug");
        if (bugsArray != null)
        {
            foreach (GameObject o in bugsArray)
            {
                o.GetComponent<bug>().DoStartMove();
            }
        }
    }
    /// <summary>
    /// Toggles sharedGameData.fMute and switches the menu music and both button sprites together;
    /// only the menu music is stopped or started here.
    /// </summary>
    public void MuteSound()
    {
        SpriteState spriteState = new SpriteState();
        GameObject.Find("botonSound").GetComponent<AudioSource>().Play();
        if (sharedGameData.fMute == false)
        {
            sharedGameData.fMute = true;
            GameObject.Find("menuSound").GetComponent<AudioSource>().Stop();
            musicButton.image.sprite = spriteNotMusic;
            musicButtonVs.image.sprite = spriteNotMusic;
            spriteState.highlightedSprite = spriteNotMusic;
            spriteState.pressedSprite = spriteMusicP;
        }
        else
        {
            sharedGameData.fMute = false;
            GameObject.Find("menuSound").GetComponent<AudioSource>().Play();
            GameObject.Find("menuSound").GetComponent<AudioSource>().loop = true;
            musicButton.image.sprite = spriteMusicU;
            musicButtonVs.image.sprite = spriteMusicU;
            spriteState.highlightedSprite = spriteMusicU;
            spriteState.pressedSprite = spriteMusicP;
        }
        musicButton.spriteState = spriteState;
        musicButtonVs.spriteState = spriteState;

    }
    //
    // display indicators in main menu
    //
    private void ShowIndicators()
    {
        // Updates the play count and both session scores; called at Start and by MenuIn after each
        // match.
        GameObject.Find("playsText").GetComponent<Text>().text = "You've played: " + PlayerPrefs.GetInt("cntPlays").ToString() + " times";

        player1ScoreText.text = player1Score.ToString();
        player2ScoreText.text = player2Score.ToString();
    }
    //
    // hide credits
    //
    public void InfoBack()
    {
        // Hides the info panel and restores the menu; alpha, interactable and blocksRaycasts are
        // switched together so the hidden panel takes no clicks.
        GameObject.Find("botonSound").GetComponent<AudioSource>().Play();
        GameObject.Find("info").GetComponent<CanvasGroup>().alpha = 0f;
        GameObject.Find("info").GetComponent<CanvasGroup>().interactable = false;
        GameObject.Find("info").GetComponent<CanvasGroup>().blocksRaycasts = false;

        GameObject.Find("menu").GetComponent<CanvasGroup>().alpha = 1f;
        GameObject.Find("menu").GetComponent<CanvasGroup>().interactable = true;
        GameObject.Find("menu").GetComponent<CanvasGroup>().blocksRaycasts = true;
    }
    //
    // display credits
    //
    public void InfoGo()
    {
        // The reverse of InfoBack: the menu is hidden and the info panel shown and made clickable.
        GameObject.Find("botonSound").GetComponent<AudioSource>().Play();
        GameObject.Find("menu").GetComponent<CanvasGroup>().alpha = 0f;
        GameObject.Find("menu").GetComponent<CanvasGroup>().interactable = false;
        GameObject.Find("menu").GetComponent<CanvasGroup>().blocksRaycasts = false;

        GameObject.Find("info").GetComponent<CanvasGroup>().alpha = 1f;
        GameObject.Find("info").GetComponent<CanvasGroup>().interactable = true;
        GameObject.Find("info").GetComponent<CanvasGroup>().blocksRaycasts = true;
    }
    /// <summary>
    /// Switches from the main menu to the versus menu and gives cubeGrass material 1; VersusBack
    /// restores material 0, so cubeGrassMaterial needs at least two entries.
    /// </summary>
    public void VersusGo()
    {
        GameObject.Find("botonSound").GetComponent<AudioSource>().Play();
        GameObject.Find("mainMenu").GetComponent<CanvasGroup>().alpha = 0f;
        GameObject.Find("mainMenu").GetComponent<CanvasGroup>().interactable = false;
        GameObject.Find("mainMenu").GetComponent<CanvasGroup>().blocksRaycasts = false;

        GameObject.Find("versusMenu").GetComponent<CanvasGroup>().alpha = 1f;
        GameObject.Find("versusMenu").GetComponent<CanvasGroup>().interactable = true;
        GameObject.Find("versusMenu").GetComponent<CanvasGroup>().blocksRaycasts = true;

        GameObject.Find("cubeGrass").GetComponent<MeshRenderer>().sharedMaterial =  cubeGrassMaterial[1];
    }
    public void VersusBack()
    {
        GameObject.Find("botonSound").GetComponent<AudioSource>().Play();
        GameObject.Find("versusMenu").GetComponent<CanvasGroup>().alpha = 0f;
        GameObject.Find("versusMenu").GetComponent<CanvasGroup>().interactable = false;
        GameObject.Find("versusMenu").GetComponent<CanvasGroup>().blocksRaycasts = false;

        GameObject.Find("mainMenu").GetComponent<CanvasGroup>().alpha = 1f;
        GameObject.Find("mainMenu").GetComponent<CanvasGroup>().interactable = true;
        GameObject.Find("mainMenu").GetComponent<CanvasGroup>().blocksRaycasts = true;

        GameObject.Find("cubeGrass").GetComponent<MeshRenderer>().sharedMaterial =  cubeGrassMaterial[0];
    }
    private void DoBiteSound()
    {
        // Integer range 1..7, one case per bite sound.
        switch (UnityEngine.Random.Range(1, 8))
        {
            case 1:
                GameObject.Find("b1Sound").GetComponent<AudioSource>().Play();
                break;
            case 2:
                GameObject.Find("b2Sound").GetComponent<AudioSource>().Play();
                break;
            case 3:
                GameObject.Find("b3Sound").GetComponent<AudioSource>().Play();
                break;
            case 4:
                GameObject.Find("b4Sound").GetComponent<AudioSource>().Play();
                break;
            case 5:
                GameObject.Find("b5Sound").GetComponent<AudioSource>().Play();
                break;
            case 6:
                GameObject.Find("b6Sound").GetComponent<AudioSource>().Play();
                break;
            case 7:
                GameObject.Find("b7Sound").GetComponent<AudioSource>().Play();
                break;
        }
    }
    //
    // increase size and a bar
    // name = "mainPlayerVs1(Clone)" -> player 1
    // name = "mainPlayerVs2(Clone)" -> player 2
    //
    public void DoGainHeartLogic(string name)
    {
        // A player's heart count is the number of mainPlayer objects carrying the given clone
        // name. Hearts 1 up to that count, capped at 3, are shown full and the heart at the count
        // shakes; for example 2 objects fill hearts 1 and 2 and shake heart 2. Any name other than
        // player 1's is handled as player 2.
        pikunikusArray = GameObject.FindGameObjectsWithTag("mainPlayer");
        int cntHearts = 0;
        foreach (GameObject o in pikunikusArray)
        {
            if (name == o.name)
            {
                cntHearts++;
            }
        }
        //
        // 4 each player
        //
        if (name == "mainPlayerVs1(Clone)")
        {
            for (int i = 1; i <= cntHearts; i++)
            {
                if (i <= 3)
                {
                    GameObject.Find("p1heart" + i.ToString()).GetComponent<Image>().sprite = (Sprite)Resources.Load("sprites/heart-small-activated", typeof(Sprite));
                }
            }
            // With more than 3 objects no heart shakes, since there are only three heart images.
            if (cntHearts <= 3)
            {
                GameObject.Find("p1heart" + cntHearts.ToString()).GetComponent<Animation>().Play("shake");
            }
        }
        else
        {
            for (int i = 1; i <= cntHearts; i++)
            {
                if (i <= 3)
                {
                    GameObject.Find("p2heart" + i.ToString()).GetComponent<Image>().sprite = (Sprite)Resources.Load("sprites/heart-small-activated", typeof(Sprite));
                }
            }
            if (cntHearts <= 3)
            {
                GameObject.Find("p2heart" + cntHearts.ToString()).GetComponent<Animation>().Play("shake");
            }
        }
    }
    //
    //
    // name = "mainPlayerVs1(Clone)" -> player 1
    // name = "mainPlayerVs2(Clone)" -> player 2
    //
    public void DoLoseHeartLogic(string name)
    {
        // Loss handling runs as a coroutine so the recount can wait half a second.
        StartCoroutine(CoDoLoseHeartLogic(name));

    }
    /// <summary>
    /// After the death sound and a 0.5 s wait, recounts the loser's objects and everyone else's,
    /// empties the loser's hearts above the new count, and starts the winner check once the loser
    /// has none left.
    /// </summary>
    private IEnumerator CoDoLoseHeartLogic(string name)
    {
        //
        // tacho
        //
        GameObject.Find("moriSound").GetComponent<AudioSource>().Play();
        //
        // wait 2 get both pikunikus into collider
        //
        yield return new WaitForSeconds(.5f);
        // Both counts start at zero and are filled by the tag scan below, one per object.
        int cntHearts1 = 0;
        int cntHearts2 = 0;
        if (name == "mainPlayerVs1(Clone)")
        {
            //
            // substrat heart
            //
            pikunikusArray = GameObject.FindGameObjectsWithTag("mainPlayer");
            // For a loss by player 1, every mainPlayer object not named as player 1 counts toward
            // player 2.
            foreach (GameObject o in pikunikusArray)
            {
                if (name == o.name)
                {
                    cntHearts1++;
                }
                else
                {
                    cntHearts2++;
                }
            }
            //
            // 4 each player
            //
            for (int i = 3; i > cntHearts1; i--)
            {
                // Hearts are emptied from 3 down to just above the count: for example 1 object
                // left empties hearts 3 and 2 and shakes heart 1, and 0 left empties all three.
                GameObject.Find("p1heart" + i.ToString()).GetComponent<Image>().sprite = (Sprite)Resources.Load("sprites/heartEmpty-small-activated", typeof(Sprite));
            }
            if (cntHearts1 > 0) {
                GameObject.Find("p1heart" + cntHearts1.ToString()).GetComponent<Animation>().Play("shake");
            }
            //
            // define winner
            //
            if (cntHearts1 <= 0 && fPartidaActiva == true)
            {
                //
                // make sure no more calls to CoCheckWinner are done
                //
                if (coroutineCheckWinner != null)
                {
                    // Only one winner check may be pending: if both players reach zero within its
                    // 0.1 s delay, the later call restarts it with fresh counts, and once it
                    // clears fPartidaActiva no further check starts.
                    StopCoroutine(coroutineCheckWinner);
                }
                coroutineCheckWinner = StartCoroutine(CheckWinner(cntHearts1, cntHearts2));
            }

        }
        else
        {
            //
            // substrat heart
            //
            pikunikusArray = GameObject.FindGameObjectsWithTag("mainPlayer");
            // For a loss by player 2 the roles swap: matching names count toward player 2 and
            // every other object toward player 1.
            foreach (GameObject o in pikunikusArray)
            {
                if (name == o.name)
                {
                    cntHearts2++;
                }
                else
                {
                    cntHearts1++;
                }
            }
            //
            // 4 each player
            //
            for (int i = 3; i > cntHearts2; i--)
            {
                GameObject.Find("p2heart" + i.ToString()).GetComponent<Image>().sprite = (Sprite)Resources.Load("sprites/heartEmpty-small-activated", typeof(Sprite));
            }
            if (cntHearts2 > 0) {
                GameObject.Find("p2heart" + cntHearts2.ToString()).GetComponent<Animation>().Play("shake");
            }
            //
            // define winner
            //
            if (cntHearts2 <= 0 && fPartidaActiva == true)
            {
                if (coroutineCheckWinner != null)
                {
                    StopCoroutine(coroutineCheckWinner);
                }
                coroutineCheckWinner = StartCoroutine(CheckWinner(cntHearts1, cntHearts2));
            }
        }
    }
    /// <summary>
    /// Waits 0.1 s, ends the match and awards the round: the side with more objects scores one, and
    /// equal counts, such as 0 and 0, give both a point. The three tests are mutually exclusive, so
    /// exactly one winner screen starts.
    /// </summary>
    private IEnumerator CheckWinner(int currentHearts1, int currentHearts2)
    {
        yield return new WaitForSeconds(.1f);
        // Clearing this first stops all input in Update and blocks any new winner check.
        fPartidaActiva = false;
        //
        // check who one
        //
        if (currentHearts1 > currentHearts2)
        {
            player1Score++;
            StartCoroutine(DoWinnerScreen(1));

        }
        if (currentHearts2 > currentHearts1)
        {
            player2Score++;
            StartCoroutine(DoWinnerScreen(2));

        }
        if (currentHearts1 == currentHearts2)  // equal
        {
            player2Score++;
            player1Score++;
            StartCoroutine(DoWinnerScreen(3));

        }
    }
    /// <summary>
    /// Stops poop charging and click input on the poop buttons, stops the match music, then after 2
    /// s shows the result label, with sound and fireworks for a win, and returns to the menu after
    /// a further 9 s for a win or 5 s for a draw.
    /// </summary>
    private IEnumerator DoWinnerScreen(int winner)
    {
        //
        // de-actiavte poops
        //
        fPoopBarDoFill1 = fPoopBarDoFill2 = false;
        fPoopBarFull1 = fPoopBarFull2 = false;
        currentPoopBarAmount1 = currentPoopBarAmount2 = 0f;

        // Poop buttons' CanvasGroups are reset here; their alpha is set back to 0 later by MenuIn.
        GameObject.Find("poopButton1").GetComponent<CanvasGroup>().ignoreParentGroups = false;
        GameObject.Find("poopButton2").GetComponent<CanvasGroup>().ignoreParentGroups = false;
        GameObject.Find("poopButton1").GetComponent<CanvasGroup>().blocksRaycasts = false;
        GameObject.Find("poopButton2").GetComponent<CanvasGroup>().blocksRaycasts = false;
        //
        // stop music
        //
        StopMusic();
        //
        // big bite!
        //
        GameObject.Find("finalBiteSound").GetComponent<AudioSource>().Play();
        // 2 s pause after the final bite sound before the result appears.
        yield return new WaitForSeconds(2f);
        //
        // GUI animation 4 players
        //
        GameObject.Find("playersUI").GetComponent<Animation>().Play("fadeOutPlayersUI");
        //
        // activate when someone won
        GameObject.Find("winnerCaption").GetComponent<CanvasGroup>().alpha = 1f;
        GameObject.Find("winnerBackground").GetComponent<Animation>().Play("fadeLabel");
        // Delay before MenuIn; it stays 0 for any winner value other than 1, 2 or 3.
        float wt = 0;
        if (winner == 1)
        {
            GameObject.Find("p1wins-label").GetComponent<CanvasGroup>().alpha = 1f;
            GameObject.Find("p1wins-label").GetComponent<Animation>().Play("fadeInPlayersUI");

            PlaySoundWiner();
            DoFireworks(1);
            wt = 9f;

        }
        else
        if (winner == 2)
        {
            GameObject.Find("p2wins-label").GetComponent<CanvasGroup>().alpha = 1f;
            GameObject.Find("p2wins-label").GetComponent<Animation>().Play("fadeInPlayersUI");

            PlaySoundWiner();
            DoFireworks(2);
            wt = 9f;

        }
        else
        if (winner == 3)
        {
            GameObject.Find("draw-label").GetComponent<CanvasGroup>().alpha = 1f;
            GameObject.Find("draw-label").GetComponent<Animation>().Play("fadeInPlayersUI");

            PlaySoundDraw();
            wt = 5f;

        }
        yield return new WaitForSeconds(wt);
        //
        // fade label
        //
        GameObject.Find("winnerBackground").GetComponent<Animation>().Play("fadeLabelOut");
        //
        MenuIn();
    }
    /// <summary>
    /// Counter kept on sharedGameData that cycles through 1, 2, 3 and 4 and returns to 0 on the
    /// fifth call.
    /// </summary>
    private void DoAds()
    {
        //
        // ads
        //
        sharedGameData.cntAds++;
        if (sharedGameData.cntAds >= 5)
        {
            sharedGameData.cntAds = 0;
        }

    }
    private void PlaySoundDraw()
    {
        // Both result sounds load a clip by resource path and play it as a one-shot on the
        // timerSound source.
        AudioClip sound = (AudioClip)Resources.Load("sounds/lose", typeof(AudioClip));
        GameObject.Find("timerSound").GetComponent<AudioSource>().PlayOneShot(sound);
    }
    private void PlaySoundWiner()
    {
        AudioClip sound = (AudioClip)Resources.Load("sounds/winer", typeof(AudioClip));
        GameObject.Find("timerSound").GetComponent<AudioSource>().PlayOneShot(sound);
    }
    //
    // go 2 the platform main menu
    //
    public void GoToMap()
    {
        // Button entry point; the scene change happens in the coroutine after the exit animations.
        StartCoroutine(CoGoToMap());
    }
    //
    // sys score and go 2 main menu
    //
    public IEnumerator CoGoToMap()
    {
        // Stops the menu music and plays the exit animations, then after 2 s loads the map1 scene,
        // which must be in the build settings.
        GameObject.Find("menuSound").GetComponent<AudioSource>().Stop();
        //
        // play standar button sound
        //
        GameObject.Find("botonSound").GetComponent<AudioSource>().Play();
        //
        // hide paper
        //
        GameObject.Find("winnerBackground").GetComponent<Animation>().Play("fadeLabel");
        //
        // shantear menu
        //
        GameObject.Find("menu").GetComponent<Animation>().Play("menuOut");
        //
        // remove blanket
        GameObject.Find("blanket").GetComponent<Animation>().Play("blanketShrink");

        yield return new WaitForSeconds(2f);
        //
        // load native map scene
        //
        SceneManager.LoadScene("map1");

    }
    public void GoToSoloMenu()
    {
        StartCoroutine(CoGoToSoloMenu());
    }
    //
    // sys score and go 2 solo menu
    //
    public IEnumerator CoGoToSoloMenu()
    {
        // Same exit sequence as CoGoToMap, ending in the soloMenu scene.
        GameObject.Find("menuSound").GetComponent<AudioSource>().Stop();
        //
        // play standar button sound
        //
        GameObject.Find("botonSound").GetComponent<AudioSource>().Play();
        //
        // hide paper
        //
        GameObject.Find("winnerBackground").GetComponent<Animation>().Play("fadeLabel");
        //
        // shantear menu
        //
        GameObject.Find("menu").GetComponent<Animation>().Play("menuOut");
        //
        // remove blanket
        GameObject.Find("blanket").GetComponent<Animation>().Play("blanketShrink");

        yield return new WaitForSeconds(2f);
        //
        // load native map solo 
        //
        SceneManager.LoadScene("soloMenu");

    }
    public void GoToSolo()
    {
        StartCoroutine(CoGoToSolo());
    }
    //
    // sys score and go to solo
    //
    public IEnumerator CoGoToSolo()
    {
        // Same exit sequence as CoGoToMap, ending in the solo scene.
        GameObject.Find("menuSound").GetComponent<AudioSource>().Stop();
        //
        // play standar button sound
        //
        GameObject.Find("botonSound").GetComponent<AudioSource>().Play();
        //
        // hide paper
        //
        GameObject.Find("winnerBackground").GetComponent<Animation>().Play("fadeLabel");
        //
        // shantear menu
        //
        GameObject.Find("menu").GetComponent<Animation>().Play("menuOut");
        //
        // remove blanket
        GameObject.Find("blanket").GetComponent<Animation>().Play("blanketShrink");

        yield return new WaitForSeconds(2f);
        //
        // load solo scene
        //
        SceneManager.LoadScene("solo");

    }

    //
    //
    // iD is 10 chars length
    //
    public void CreateUserID()
    {
        // Builds a 10-character ID from a 36-character set of lowercase letters and digits;
        // integer Random.Range excludes the upper bound, so every index 0..35 can be drawn. The ID
        // is stored under myID, which Start checks, so this runs only when none is stored.
        string id = string.Empty;
        //
        // Character Set
        //
        string charSet = "abcdefghijklmnopqrstuvwxyz0123456789";
        for (int i = 0; i < 10; i++)
        {
            //
            // append leter 2 iD
            //
            id += charSet[UnityEngine.Random.Range(0, charSet.Length)];
        }
        //
        // save iD 2 player prefs
        //
        PlayerPrefs.SetString("myID", id);

        //
        // display new ID
        //
        GameObject.Find("IDText").GetComponent<Text>().text = id;

    }
    public void DoBugSound()
    {
        // Integer range 0..4, one case per bug death sound.
        switch (UnityEngine.Random.Range(0, 5))
        {
            case 0:
                GameObject.Find("bugDeath1Sound").GetComponent<AudioSource>().Play();
                break;
            case 1:
                GameObject.Find("bugDeath2Sound").GetComponent<AudioSource>().Play();
                break;
            case 2:
                GameObject.Find("bugDeath3Sound").GetComponent<AudioSource>().Play();
                break;
            case 3:
                GameObject.Find("bugDeath4Sound").GetComponent<AudioSource>().Play();
                break;
            case 4:
                GameObject.Find("bugDeath5Sound").GetComponent<AudioSource>().Play();
                break;
        }
    }
    //
    // make some SOUN
    //
    private void PlayMusic()
    {
        // Picks one of five tracks at random and sets it to loop.
        switch (UnityEngine.Random.Range(0, 5))
        {
            case 0:
                GameObject.Find("fondoSound1").GetComponent<AudioSource>().Play();
                GameObject.Find("fondoSound1").GetComponent<AudioSource>().loop = true;
                break;
            case 1:
                GameObject.Find("fondoSound2").GetComponent<AudioSource>().Play();
                GameObject.Find("fondoSound2").GetComponent<AudioSource>().loop = true;
                break;
            case 2:
                GameObject.Find("fondoSound3").GetComponent<AudioSource>().Play();
                GameObject.Find("fondoSound3").GetComponent<AudioSource>().loop = true;
                break;
            case 3:
                GameObject.Find("fondoSound4").GetComponent<AudioSource>().Play();
                GameObject.Find("fondoSound4").GetComponent<AudioSource>().loop = true;
                break;
            case 4:
                GameObject.Find("fondoSound5").GetComponent<AudioSource>().Play();
                GameObject.Find("fondoSound5").GetComponent<AudioSource>().loop = true;
                break;
        }
    }
    /// <summary>
    /// Stops all five tracks, since PlayMusic does not record which one it started.
    /// </summary>
    private void StopMusic()
    {
        GameObject.Find("fondoSound1").GetComponent<AudioSource>().Stop();
        GameObject.Find("fondoSound2").GetComponent<AudioSource>().Stop();
        GameObject.Find("fondoSound3").GetComponent<AudioSource>().Stop();
        GameObject.Find("fondoSound4").GetComponent<AudioSource>().Stop();
        GameObject.Find("fondoSound5").GetComponent<AudioSource>().Stop();
    }
}
