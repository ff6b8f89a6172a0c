/*
 * Runs one story level of a grid game: it reads the level number, plays an optional intro, drops a
 * blanket, builds the level from an 11 by 7 cell map, spawns the player and then reads gamepad and
 * keyboard input every frame. Start launches CoInitLevelCutScene, which calls InitGame, whose
 * CoShakeBlanket starts CreateBoard, which schedules staggered spawn coroutines and finally
 * AddPlayers, the step that sets fPartidaActiva and starts the poop bars. While fPartidaActiva is
 * true, Update turns presses into moves, bites or poops sent to every spawned player clone.
 * DoLoseHeartLogic, DoGainHeartLogic and CheckLevelWon are public entry points, reachable through
 * the static Get() accessor. They update the hearts HUD and lead to the lost or completed screen,
 * which saves progress in PlayerPrefs and reloads the map1 scene.
 */
using UnityEngine;
using InControl;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// Keeps all per-level state in fields shared by Update and many coroutines; Get() returns
/// whichever instance ran Awake last.
/// </summary>
public class mainGameLevel : MonoBehaviour
{
    /// <summary>
    /// CreateBoard has layouts for levels 1 through 10. The level number also picks the background
    /// sprite, the caption and the PlayerPrefs keys, and it is copied in Awake from myLevel.Get().
    /// </summary>
    public int currentLevel;
    /// <summary>
    /// Filled by the win check with every object tagged bug; an empty array there counts as all
    /// bugs gone.
    /// </summary>
    private GameObject[] bugsArray;
    /// <summary>
    /// Refreshed by the heart and win logic; its length, the number of mainPlayer-tagged objects,
    /// drives the hearts HUD.
    /// </summary>
    private GameObject[] pikunikus1Array;
    /// <summary>
    /// Set in Awake and returned by Get().
    /// </summary>
    private static mainGameLevel Instance;

    public GameObject player1Pref;
    public GameObject player2Pref;
    public GameObject brickPref;
    /// <summary>
    /// Holds the most recently spawned brick, so AddBrick can set its sprite and skinID right after
    /// Instantiate.
    /// </summary>
    private GameObject gBrickPref;

    /// <summary>
    /// Prefabs spawned by CreateBoard for cell codes 3 (pill), 5 (chili), 2 (heart) and 4 (bomb).
    /// </summary>
    public GameObject bluePillPref;
    public GameObject chiliPref;
    public GameObject heartPref;
    public GameObject bombPref;

    /// <summary>
    /// Gates gameplay: movement input, poop use and the lost check act only while this is true.
    /// AddPlayers sets it, and the lost and completed screens clear it.
    /// </summary>
    public bool fPartidaActiva;
    /// <summary>
    /// Bug prefabs for cell codes 6, 7 and 8.
    /// </summary>
    public GameObject bugGreenPref;
    public GameObject bugBluePref;
    public GameObject bugRedPref;
    public int cntBugsKilled;

    /// <summary>
    /// Number N in the brick sprite key "bricks_N", used for bricks, the queen and the completed
    /// label; each DoBoardLevel method sets it.
    /// </summary>
    public int skinBrick;

    public int cntHearts1;
    public int cntHearts2;

    /// <summary>
    /// Images whose fillAmount shows the progress of each poop bar.
    /// </summary>
    public Image poopBar1;
    public Image poopBar2;
    /// <summary>
    /// Fill counters on a 0 to 10 scale; Update maps them onto the 0 to 1 fillAmount range.
    /// </summary>
    private float currentPoopBarAmount1;
    private float currentPoopBarAmount2;
    /// <summary>
    /// DoFill means a bar is still growing; Full means it has reached 1 and, for player 1, the poop
    /// action is armed.
    /// </summary>
    private bool fPoopBarDoFill1;
    private bool fPoopBarDoFill2;
    private bool fPoopBarFull1;
    private bool fPoopBarFull2;

    /// <summary>
    /// True only during the 10 second wait of the level 1 intro. While it is set, a bite key or
    /// mouse click in Update skips the intro.
    /// </summary>
    private bool fOnCutScene;

    public GameObject prefFirework;

    /// <summary>
    /// Coroutine handles are kept so a running sequence can be stopped before it is restarted or
    /// skipped.
    /// </summary>
    private Coroutine coroutineLevelLost;
    private Coroutine coroutineLoseHeart;
    private Coroutine coroutineDoLevelCompleted;
    private Coroutine coroutineCheckLevelWon;
    private Coroutine coroutineInitLevelCutScene;

    /// <summary>
    /// Set at the start of the completed screen, so later win checks and the lost check do not
    /// start a second end sequence.
    /// </summary>
    private bool fLevelCompleted;

    
    /// <summary>
    /// Screen-space pointer positions, recorded on mouse down (1) and mouse up (2).
    /// </summary>
    float posX1;
    float posX2;
    float posY1;
    float posY2;

    /// <summary>
    /// Edge-trigger latches. Each is cleared when its input fires and set again only when that axis
    /// or button reads 0, so holding a direction gives a single move.
    /// </summary>
    bool fAllowMoveH1;
    bool fAllowMoveV1;
    bool fAllowB1;
    bool fAllowP1;


    //-------------------------------------------------------

    private InputDevice Control1;
    // The last recorded position.
    private Vector2 posA1 = new Vector2();
    // The next recorded position.
    private Vector2 posB1 = new Vector2();

    /// <summary>
    /// Level map indexed [x, y], with x from 0 to 10 and y from 0 to 6, matching spawn positions
    /// (x, y, 0). Cell codes read by CreateBoard: 0 empty, 1 brick, 2 heart, 3 blue pill, 4 bomb, 5
    /// chili, 6 green bug, 7 blue bug, 8 red bug. The map starts all zero and the layouts only
    /// write cells, so a later write to a cell wins.
    /// </summary>
    private int[,] board = new int[11, 7];

    //-------------------------------------------------------

    private void Awake()
    {
        Instance = this;
        // Awake runs before Start, so the level number is known before the intro and the board
        // choose their content.
        currentLevel = myLevel.Get().currentLevel;
    }

    public static mainGameLevel Get()
    {
        return Instance;
    }

    // Use this for initialization
    void Start()
    {

        fOnCutScene = false;
        fLevelCompleted = false;

        // The transition overlay starts hidden; RemoveTransitionSprite shows it briefly.
        GameObject tSprite = GameObject.Find("transitionSprite");
        tSprite.GetComponent<SpriteRenderer>().enabled = false;

        // Resets per-player state. Both poop bars start empty and do not fill until AddPlayers
        // starts them.
        cntHearts1 = 1;
        cntHearts2 = 1;
        currentPoopBarAmount1 = currentPoopBarAmount2 = 0;
        fPoopBarDoFill1 = fPoopBarDoFill2 = false;
        fPoopBarFull1 = fPoopBarFull2 = false;
        cntBugsKilled = 0;

        // Zeroing the rotations leaves every player icon, heart and poop bar in the HUD upright,
        // whatever rotation the scene gave them.
        GameObject.Find("p1icon").GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);


        GameObject.Find("p1heart1").GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);

        GameObject.Find("p1heart2").GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);

        GameObject.Find("p1heart3").GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);


        GameObject.Find("poopBar1").GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);


        GameObject.Find("p2icon").GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);

        GameObject.Find("p2heart1").GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);

        GameObject.Find("p2heart2").GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);

        GameObject.Find("p2heart3").GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);


        GameObject.Find("poopBar2").GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);


        Debug.Log("Here goes code for story secuence...");

        // The handle is stored so Update can stop the intro when the player skips it.
        coroutineInitLevelCutScene = StartCoroutine(CoInitLevelCutScene(currentLevel));

    }


    /// <summary>
    /// Level 1 shows the cut-scene label for 10 seconds with fOnCutScene set, then fades it out;
    /// other levels only fade the background. Both paths end in InitGame, so after a skip this
    /// coroutine must not continue, which is why Update stops it before calling InitGame itself.
    /// </summary>
    public IEnumerator CoInitLevelCutScene(int lv)
    {
        if (lv == 1)
        {
            GameObject.Find("cutScene-label").GetComponent<Animation>().Play("fadeInPlayersUI");
            fOnCutScene = true;
            yield return new WaitForSeconds(10);
            fOnCutScene = false;
            GameObject.Find("cutScene-label").GetComponent<Animation>().Play("fadeOutPlayersUI");
            GameObject.Find("winnerBackground").GetComponent<Animation>().Play("fadeLabelOut");
        } else
        {
            GameObject.Find("winnerBackground").GetComponent<Animation>().Play("fadeLabelOut");
        }
        // A zero wait still yields once, so InitGame runs on a later frame on both paths.
        yield return new WaitForSeconds(0);
       
        InitGame();
    }


    /// <summary>
    /// Linear remap of value from [inMin, inMax] to [outMin, outMax], without clamping. For
    /// example, Map(4, 0, 10, 0, 1) gives 0.4 and Map(12, 0, 10, 0, 1) gives 1.2.
    /// </summary>
    private float Map(float value, float inMin, float inMax, float outMin, float outMax)
    {
        return ((value - inMin) * (outMax - outMin) / (inMax - inMin)) + outMin;
    }

    // Update is called once per frame
    void Update()
    {

        // Bar 1 grows by 2.5 units per second on the 0 to 10 scale, so it fills from empty in 4
        // seconds. When full it stops growing, arms the poop and shows poopButton1 by making its
        // CanvasGroup visible and clickable.
        if (fPoopBarDoFill1 == true)
        {
            currentPoopBarAmount1 += Time.deltaTime * 2.5f;
            poopBar1.fillAmount = Map(currentPoopBarAmount1, 0, 10, 0, 1);

            if (poopBar1.fillAmount >= 1)
            {
                fPoopBarDoFill1 = false;
                fPoopBarFull1 = true;
                // ignoreParentGroups lets the button appear even when a parent CanvasGroup is
                // faded or blocks input.
                GameObject.Find("poopButton1").GetComponent<CanvasGroup>().ignoreParentGroups = true;
                GameObject.Find("poopButton1").GetComponent<CanvasGroup>().blocksRaycasts = true;
                GameObject.Find("poopButton1").GetComponent<CanvasGroup>().alpha = 1;
            }
        }


        // Bar 2 grows by 1 unit per second, so it fills in 10 seconds. Reaching full only sets its
        // flags and changes no button.
        if (fPoopBarDoFill2 == true)
        {
            currentPoopBarAmount2 += Time.deltaTime * 1;
            poopBar2.fillAmount = Map(currentPoopBarAmount2, 0, 10, 0, 1);

            if (poopBar2.fillAmount >= 1)
            {
                fPoopBarDoFill2 = false;
                fPoopBarFull2 = true;
            }
        }



        // *************** Controllers 1 variables  ***************
        float xAxis1 = 0.0f;
        float yAxis1 = 0.0f;
        float hMove1 = 0.0f;
        float vMove1 = 0.0f;
        float aBite1 = 0.0f;
        float aPoop1 = 0.0f;

        // Only the first connected InControl device drives player 1. With no device, every pad
        // value stays 0 and only the keyboard buttons count.
        if (InputManager.Devices.Count >= 1)
        {
            Control1 = InputManager.Devices[0];
            hMove1 = Control1.DPadX;
            vMove1 = Control1.DPadY;
            aBite1 = Control1.Action1; // x or a
            aPoop1 = Control1.Action3; // y or y
        }


        // Re-arms each latch once its input is released.
        if (vMove1 == 0) fAllowMoveV1 = true;
        if (hMove1 == 0) fAllowMoveH1 = true;
        if (aPoop1 == 0) fAllowP1 = true;
        if (aBite1 == 0) fAllowB1 = true;

        // -------------------------------------------------

        if (fPartidaActiva == true)
        {

            // The else-if chain handles at most one action per frame, gamepad first and then
            // keyboard. The keyboard branches use GetButtonDown, which fires once per press, so
            // they need no latch.
            if ((hMove1 > 0) && (fAllowMoveH1))
            {
                fAllowMoveH1 = false;
                DoMoveRightPikunikus1();
            }
            else if ((hMove1 < 0) && (fAllowMoveH1))
            {
                fAllowMoveH1 = false;
                DoMoveLeftPikunikus1();
            }
            else if ((vMove1 > 0) && (fAllowMoveV1))
            {
                fAllowMoveV1 = false;
                DoMoveTopPikunikus1();
            }
            else if ((vMove1 < 0) && (fAllowMoveV1))
            {
                fAllowMoveV1 = false;
                DoMoveBottomPikunikus1();
            }
            else if ((aBite1 > 0) && (fAllowB1))
            {
                fAllowB1 = false;
                DoBiteOnAllPikunikus1();
            }
            else if ((aPoop1 > 0) && (fAllowP1))
            {
                fAllowP1 = false;
                DoPoopOnAllPikunikus1();
            }
            else if ((Input.GetButtonDown("bite1")))
            {
                DoBiteOnAllPikunikus1();
            }
            else if ((Input.GetButtonDown("poop1")))
            {
                DoPoopOnAllPikunikus1();
            }
            else if ((Input.GetButtonDown("R1")))  /* keyboard */
            {
                DoMoveRightPikunikus1();
            }
            else if ((Input.GetButtonDown("L1"))) /* keyboard */
            {
                DoMoveLeftPikunikus1();
            }
            else if ((Input.GetButtonDown("T1"))) /* keyboard */
            {
                DoMoveTopPikunikus1();
            }
            else if ((Input.GetButtonDown("B1"))) /* keyboard */
            {
                DoMoveBottomPikunikus1();
            }


        }
        else
        {
            // Outside play, a bite key or left click matters only during the intro. It stops the
            // intro coroutine so that coroutine's own InitGame never runs, plays the closing fades
            // and starts the game at once.
            if ((Input.GetButtonDown("bite1")) || (Input.GetMouseButtonDown(0))) /* keyboard */
            {
                if(fOnCutScene)
                {
                    fOnCutScene = false;
                    StopCoroutine(coroutineInitLevelCutScene);
                    GameObject.Find("cutScene-label").GetComponent<Animation>().Play("fadeOutPlayersUI");
                    GameObject.Find("winnerBackground").GetComponent<Animation>().Play("fadeLabelOut");
                    InitGame();
                }
            }
        }
    }

    // ************************************* Metodos de las bolitas *************************************


    void DoBiteOnAllPikunikus1()
    {
        // The bite goes to every player clone. The name check keeps only instances of the
        // mainPlayerLevel prefab, because Unity adds a (Clone) suffix to objects made by
        // Instantiate. One random bite sound plays per press, not one per player.
        GameObject[] pikunikusArray = GameObject.FindGameObjectsWithTag("mainPlayer");
        if (pikunikusArray != null)
        {
            foreach (GameObject obj in pikunikusArray)
            {
                if ("mainPlayerLevel(Clone)" == obj.name)
                {
                    obj.GetComponent<mainPlayer>().Morder();
                }

            }
            DoBiteSound();
        }
    }


    /// <summary>
    /// The four move methods share one pattern: every player clone takes one step through its own
    /// MoveTo method, and then a single move sound plays.
    /// </summary>
    void DoMoveRightPikunikus1()
    {
        GameObject[] pikunikusArray;
        pikunikusArray = GameObject.FindGameObjectsWithTag("mainPlayer");
        if (pikunikusArray != null)
        {
            foreach (GameObject pikunikus in pikunikusArray)
            {
                if ("mainPlayerLevel(Clone)" == pikunikus.name)
                {
                    pikunikus.GetComponent<mainPlayer>().MoveToRight();
                }
            }
            GameObject.Find("moveSound").GetComponent<AudioSource>().Play();
        }
    }

    void DoMoveLeftPikunikus1()
    {
        GameObject[] pikunikusArray;
        pikunikusArray = GameObject.FindGameObjectsWithTag("mainPlayer");
        if (pikunikusArray != null)
        {
            foreach (GameObject obj in pikunikusArray)
            {
                if ("mainPlayerLevel(Clone)" == obj.name)
                {
                    obj.GetComponent<mainPlayer>().MoveToLeft();
                }
            }
            GameObject.Find("moveSound").GetComponent<AudioSource>().Play();
        }
    }


    void DoMoveTopPikunikus1()
    {
        GameObject[] pikunikusArray;
        pikunikusArray = GameObject.FindGameObjectsWithTag("mainPlayer");
        if (pikunikusArray != null)
        {
            foreach (GameObject obj in pikunikusArray)
            {
                if ("mainPlayerLevel(Clone)" == obj.name)
                {
                    obj.GetComponent<mainPlayer>().MoveToTop();
                }
            }
            GameObject.Find("moveSound").GetComponent<AudioSource>().Play();
        }
    }

    void DoMoveBottomPikunikus1()
    {
        GameObject[] pikunikusArray;
        pikunikusArray = GameObject.FindGameObjectsWithTag("mainPlayer");
        if (pikunikusArray != null)
        {
            foreach (GameObject obj in pikunikusArray)
            {
                if ("mainPlayerLevel(Clone)" == obj.name)
                {
                    obj.GetComponent<mainPlayer>().MoveToBottom();
                }
            }
            GameObject.Find("moveSound").GetComponent<AudioSource>().Play();
        }
    }


    /// <summary>
    /// Public, so a UI button can call it as well. It works only with a full bar during play;
    /// otherwise it plays the wrong sound and leaves the bar as it is.
    /// </summary>
    public void DoPoopOnAllPikunikus1()
    {


        if ((fPoopBarFull1 == true) && (fPartidaActiva == true))
        {
            GameObject[] pikunikusArray = GameObject.FindGameObjectsWithTag("mainPlayer");
            if (pikunikusArray != null)
            {
                foreach (GameObject obj in pikunikusArray)
                {
                    if ("mainPlayerLevel(Clone)" == obj.name)
                    {
                        obj.GetComponent<mainPlayer>().DoPoopNow();
                    }
                }
                GameObject.Find("huySound").GetComponent<AudioSource>().Play();
            }

            // Empties bar 1 and restarts filling, then hides poopButton1 again, so the next poop
            // waits another 4 seconds.
            currentPoopBarAmount1 = 0; 
            fPoopBarDoFill1 = true; 
            fPoopBarFull1 = false;
            GameObject.Find("poopButton1").GetComponent<CanvasGroup>().ignoreParentGroups = false;
            GameObject.Find("poopButton1").GetComponent<CanvasGroup>().blocksRaycasts = false;
            GameObject.Find("poopButton1").GetComponent<CanvasGroup>().alpha = 0;

        }
        else
        {
            GameObject.Find("wrongSound").GetComponent<AudioSource>().Play();
        }
    }


    /// <summary>
    /// Records the press position; DoMouseUp measures the drag from it, so this must run first.
    /// </summary>
    void DoMouseDown()
    {
        Vector3 clickedPosition = Input.mousePosition;
        clickedPosition.z = -10f; // Well, we are in 2D here...
        posX1 = clickedPosition.x;
        posY1 = clickedPosition.y;
    }


    void DoMouseUp()
    {

        Vector3 clickedPosition = Input.mousePosition;
        clickedPosition.z = -10f; // Well, we are in 2D here...
        posX2 = clickedPosition.x;
        posY2 = clickedPosition.y;

        // Drag vector in screen pixels, from press to release.
        float dashX = posX2 - posX1;
        float dashY = posY2 - posY1;

        if ((dashX > 20) || (dashX < -20) || (dashY > 20) || (dashY < -20))
        {
        }

    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so the first play stores 1.
    /// </summary>
    public void SetNumPlays()
    {
        int cnt = PlayerPrefs.GetInt("cntPlays");
        cnt = cnt + 1;
        PlayerPrefs.SetInt("cntPlays", cnt);
    }

    /// <summary>
    /// Runs once the intro ends or is skipped. It counts the play, clears the grass cube's fgirar
    /// flag, slides the blanket in, empties all six HUD hearts and swaps in this level's
    /// background. It then starts the blanket shake that leads to CreateBoard.
    /// </summary>
    public void InitGame()
    {

        SetNumPlays();

        GameObject.Find("cubeGrass").GetComponent<cubeGrass>().fgirar = false;
        GameObject.Find("cubeBlanket").GetComponent<Animation>().Play("blanketIn");

        cntHearts1 = 1;
        cntHearts2 = 1;

        poopBar1.fillAmount = 0;
        poopBar2.fillAmount = 0;

        GameObject.Find("p1heart1").GetComponent<Image>().sprite = (Sprite)Resources.Load("sprites/heartEmpty-small-activated", typeof(Sprite) );
        GameObject.Find("p1heart2").GetComponent<Image>().sprite = (Sprite)Resources.Load("sprites/heartEmpty-small-activated", typeof(Sprite));
        GameObject.Find("p1heart3").GetComponent<Image>().sprite = (Sprite)Resources.Load("sprites/heartEmpty-small-activated", typeof(Sprite));
        GameObject.Find("p2heart1").GetComponent<Image>().sprite = (Sprite)Resources.Load("sprites/heartEmpty-small-activated", typeof(Sprite));
        GameObject.Find("p2heart2").GetComponent<Image>().sprite = (Sprite)Resources.Load("sprites/heartEmpty-small-activated", typeof(Sprite));
        GameObject.Find("p2heart3").GetComponent<Image>().sprite = (Sprite)Resources.Load("sprites/heartEmpty-small-activated", typeof(Sprite));


        // The Resources path is built from the level number; for example, level 3 loads
        // sprites/background-3.
        GameObject.Find("spriteBlanket").GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("sprites/background-"+currentLevel.ToString(), typeof(Sprite));

        StartCoroutine(CoShakeBlanket());

    }

    /// <summary>
    /// Waits 2 seconds, then shakes the blanket with the earthquake sound for 2 more seconds. It
    /// stops both, moves the blanket to (5, 3, 200), plays the grow animation and starts
    /// CreateBoard, about 4 seconds after InitGame.
    /// </summary>
    public IEnumerator CoShakeBlanket()
    {
        yield return new WaitForSeconds(2);
        GameObject.Find("cubeBlanket").GetComponent<Animation>().Play("shakeBlanket");
        GameObject.Find("earthquakeSound").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(2);
        GameObject.Find("earthquakeSound").GetComponent<AudioSource>().Stop();
        GameObject.Find("cubeBlanket").GetComponent<Animation>().Stop("shakeBlanket");
        GameObject.Find("cubeBlanket").transform.position = new Vector3(5, 3, 200);
        GameObject.Find("cubeBlanket").GetComponent<Animation>().Play("spriteBlanketGrow");

        GameObject.Find("popUpBlanketSound").GetComponent<AudioSource>().Play();
        StartCoroutine(CreateBoard());

    }

    // ---------------------------------------------- fireworks

    public void DoFireworks()
    {

        // Ten fireworks, each with its own delay. The int overload of Random.Range returns 0 to 4,
        // so the delays are whole seconds.
        for (int i = 0; i < 10; ++i)
        {
            float randomDelayTime = Random.Range(0, 5);
            StartCoroutine(FireFireBall(randomDelayTime));

        }

    }

    /// <summary>
    /// CreateBoard starts this with the total spawn delay, so it runs after the last board item
    /// appears. Every bug found at that moment turns fully opaque white, flashes and shakes.
    /// </summary>
    public IEnumerator DoAllBugsSpawnAnimation(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        // This local hides the field of the same name, so the field is not updated here.
        GameObject[] bugsArray = GameObject.FindGameObjectsWithTag("bug");
        if (bugsArray != null)
        {
            foreach (GameObject o in bugsArray)
            {
                o.transform.Find("body").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                o.transform.Find("face").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                // The horn child is optional. Find returns null when it is absent, and the check
                // skips it.
                if (o.transform.Find("horn")) o.transform.Find("horn").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                o.transform.Find("body").GetComponent<Animation>().Play("whiteShine");
                // PlayNow starts shakeBody immediately instead of waiting for whiteShine to end.
                o.transform.Find("body").GetComponent<Animation>().PlayQueued("shakeBody", QueueMode.PlayNow);

            }
        }
        DoSpawnSound();
    }


    /// <summary>
    /// Starts motion on every bug; AddPlayers calls this 2 seconds after the player appears.
    /// </summary>
    void DoAllBugsMove()
    {
        GameObject[] bugsArray;
        bugsArray = GameObject.FindGameObjectsWithTag("bug");
        if (bugsArray != null)
        {
            foreach (GameObject o in bugsArray)
            {
                o.GetComponent<bug>().DoStartMove();
            }
        }
    }

    public IEnumerator FireFireBall(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        // The int overload gives x from 1 to 9; fireworks start at y = -2.
        float ranX = Random.Range(1, 10);
        Instantiate(prefFirework, new Vector3(ranX, -2, 0), Quaternion.Euler(0, 0, 0));
    }

    /// <summary>
    /// Sets the caption text and replays its fade-in animation.
    /// </summary>
    public void ShowInfoCaption(string text)
    {
        GameObject.Find("infoCaptionText").GetComponent<Text>().text = text;
        GameObject.Find("infoCaption").GetComponent<Animation>().Play("fadeInInfoCaption");
    }

    //------------------------------------------------ boards


    void DoBoardLevel1()
    {
        // Level 1: columns x 4 to 6 filled with bricks across all 7 rows, with bombs replacing the
        // corner cells (4,0) and (6,6), which leaves 19 bricks and 2 bombs.
        skinBrick = 1;
        for (int i = 4; i < 7; ++i)
        {
            for (int j = 0; j < 7; ++j)
            {
                board[i, j] = 1;
            }
        }

        /* space for pikunikus 1 */
        board[4, 0] = 4;


        /* space for pikunikus 2 */
        board[6, 6] = 4;


    }


    void DoBoardLevel2()
    {
        // Level 2: the same x 4 to 6 brick block, brick lines at y 1 and 5 for x 0 to 3, and
        // hearts at (3,3), (0,6) and (0,0).
        skinBrick = 2;
        for (int i = 4; i < 7; ++i)
        {
            for (int j = 0; j < 7; ++j)
            {
                board[i, j] = 1;
            }
        }

        for (int i = 0; i < 4; ++i)
        {
            board[i, 1] = 1;
            board[i, 5] = 1;
        }

        board[3, 3] = 2;
        board[0, 6] = 2;
        board[0, 0] = 2;

        // turn the battle field

        for (int i = 0; i < 7; ++i)
        {
            // Column x 6 becomes all bombs, overwriting its bricks. (2,5) and (2,1) then turn two
            // bricks of the side lines into bombs.
            board[6, i] = 4;

        }
        board[2, 5] = 4;
        board[2, 1] = 4;

    }

    void DoBoardLevel3()
    {
        // Level 3: the x 4 to 6 brick block, an extra brick at (3,3) and brick lines at y 1 and 5
        // for x 0 to 3.
        skinBrick = 3;
        for (int i = 4; i < 7; ++i)
        {
            for (int j = 0; j < 7; ++j)
            {
                board[i, j] = 1;
            }
        }

        /* big walls  ----jj---jj---*/
        board[3, 3] = 1;
        for (int i = 0; i < 4; ++i)
        {
            board[i, 1] = 1;
            board[i, 5] = 1;
        }

        /* hearts in the middle */
        board[2, 3] = 2;
        // (4,3) lies inside the brick block, so this heart replaces a brick.
        board[4, 3] = 2;

        /* battle field */
        for (int i = 0; i < 7; ++i)
        {
            // Columns x 5 and 6 turn into bombs, replacing their bricks; (8,3) then adds a single
            // bomb near the far side.
            board[6, i] = 4;
        }

        board[5, 0] = 4;
        board[5, 1] = 4;
        board[5, 2] = 4;
        board[5, 3] = 4;
        board[5, 4] = 4;
        board[5, 5] = 4;
        board[5, 6] = 4;

        /* PikuNikus 2 box */
        board[8, 3] = 4;

    }

    void DoBoardLevel4()
    {
        // Level 4: the x 4 to 6 brick block, bricks at (0..2, 4), and hearts at (4,2) and (5,2)
        // inside the block.
        skinBrick = 4;
        for (int i = 4; i < 7; ++i)
        {
            for (int j = 0; j < 7; ++j)
            {
                board[i, j] = 1;
            }
        }


        /* wall on left NNN..*/
        board[0, 4] = 1;
        board[1, 4] = 1;
        board[2, 4] = 1;

        /*one block more */
        board[3, 3] = 1;

        /* four hearts in the middle */
        board[4, 2] = 2;
        board[5, 2] = 2;

        /* battel wall in the middle Y */
        for (int i = 0; i < 7; ++i)
        {
            // Columns x 3 and 6 become lines of bombs.
            board[3, i] = 4;
        }
        /* pikup 2 wall */
        for (int i = 0; i < 7; ++i)
        {
            board[6, i] = 4;
        }

        /* spawn space */
        board[3, 2] = 0;
        // Clearing (3,2) and (6,2) back to 0 leaves a gap in each bomb line where nothing spawns.
        board[6, 2] = 0;

    }

    void DoBoardLevel5()
    {

        // Level 5: bricks over x 4 to 7 and bomb columns at x 3 and 7. Items along x 10 are hearts
        // at y 0 and 6 and blue bugs at y 2 to 4, plus a pill at (1,4).
        skinBrick = 8;

        for (int i = 4; i < 8; ++i)
        {
            for (int j = 0; j < 7; ++j)
            {
                board[i, j] = 1;
            }
        }

        /* walls */
        board[3, 3] = 1;

        /* battle field, with Z in the middle */
        for (int i = 0; i < 7; ++i)
        {
            board[3, i] = 4;
        }

        for (int i = 0; i < 7; ++i)
        {
            board[5, i] = 1;
        }

        /* pikunikus 2 base, with Z in the middle */
        for (int i = 0; i < 7; ++i)
        {
            board[7, i] = 4;
        }

        /* surprises */
        board[1, 4] = 3;
        board[10, 6] = 2;
        board[10, 0] = 2;
        board[10, 2] = 7;
        board[10, 3] = 7;
        board[10, 4] = 7;

    }

    void DoBoardLevel6()
    {
        // Level 6: bricks over x 6 and 7, bombs filling x 3 to 5 and scattered bombs near x 7 to
        // 10. Items are a pill at (1,1), hearts at (4,0) and (4,6) inside the bomb field, green
        // bugs at (2,2) and (2,4), blue bugs at (10,0) and (10,6), and a red bug at (10,3).
        skinBrick = 10;

        for (int i = 6; i < 8; ++i)
        {
            for (int j = 0; j < 7; ++j)
            {
                board[i, j] = 1;
            }
        }

        /* block 1 */
        board[3, 3] = 1;

        /* battle field */
        for (int j = 3; j < 6; ++j)
        {
            for (int i = 0; i < 7; ++i)
            {
                board[j, i] = 4;
            }
        }


        /* pikunikus 2 bomb field */
        board[9, 6] = 4;
        board[9, 0] = 4;
        // (7,6) and (7,0) lie in the brick rows, so these bombs replace bricks.
        board[7, 6] = 4;
        board[7, 0] = 4;
        board[10, 1] = 4;
        board[10, 5] = 4;


        /* powerups */
        board[1, 1] = 3;

        /* surprises */
        board[4, 6] = 2;
        board[4, 0] = 2;
        board[2, 2] = 6;
        board[2, 4] = 6;
        board[10, 0] = 7;
        board[10, 3] = 8;
        board[10, 6] = 7;
    }

    void DoBoardLevel7()
    {
        // Level 7: bricks at x 5 for y 1 to 6, with chilis at (1,0) and (10,0). The bombs below
        // replace the bricks at y 2, 4 and 6.
        skinBrick = 12;
        for (int i = 1; i < 7; ++i)
        {
            board[5, i] = 1;
        }

        /* powerup surprise */
        board[1, 0] = 5;
        board[10, 0] = 5;
        board[5, 6] = 4;
        board[5, 4] = 4;
        board[5, 2] = 4;

    }

    void DoBoardLevel8()
    {
        // Level 8: bricks over x 2 to 5, a bomb line along y 3 for x 3 to 8, and bombs at mirrored
        // spots. Later writes put a chili at (5,3) and a pill at (3,3) into that bomb line, and
        // hearts at (4,0) and (4,6).
        skinBrick = 18;

        for (int i = 2; i < 6; ++i)
        {
            for (int j = 0; j < 7; ++j)
            {
                board[i, j] = 1;
            }
        }

        /* middle wall */
        for (int i = 3; i < 9; ++i)
        {
            board[i, 3] = 4;
        }

        /* battle explosives */
        board[7, 6] = 4;
        board[7, 0] = 4;
        board[5, 5] = 4;
        board[5, 1] = 4;
        board[0, 6] = 4;
        board[0, 0] = 4;

        /* second player space*/
        board[10, 4] = 4;
        board[10, 2] = 4;

        /* powerups */
        board[5, 3] = 5;

        /* surprises */
        board[3, 3] = 3;
        board[4, 6] = 2;
        board[4, 0] = 2;

    }

    void DoBoardLevel9()
    {
        // Level 9: bomb lines at x 1 (y 0 to 5), x 3 (y 1 to 6) and x 5 (y 0 to 5), and a 3 by 3
        // bomb square at x 8 to 10, y 2 to 4, with (9,3) and (10,3) cleared.
        skinBrick = 19;
        /* left wall */
        for (int i = 0; i < 6; ++i)
        {
            board[1, i] = 4;
        }

        /*middle wall */
        for (int i = 1; i < 7; ++i)
        {
            board[3, i] = 4;
        }

        /* right wall */
        for (int i = 0; i < 6; ++i)
        {
            board[5, i] = 4;
        }

        /* second player wall */
        for (int i = 8; i < 11; ++i)
        {
            for (int j = 2; j < 5; ++j)
            {
                board[i, j] = 4;
            }
        }

        /* spaces pikunikus 2 */
        board[10, 3] = 0;
        board[9, 3] = 0;


        /* two upper blocks */
        board[3, 6] = 1;
        // x 6 and 7 become brick rows. Then (7,0), (7,1), (7,5) and (7,6) are cleared, (6,1)
        // becomes a chili and (2,0) a heart.
        for (int i = 6; i < 8; ++i)
        {
            for (int j = 0; j < 7; ++j)
            {
                board[i, j] = 1;
            }
        }

        board[7, 6] = 0;
        board[7, 5] = 0;
        board[7, 1] = 0;
        board[7, 0] = 0;


        /* powerup */
        board[6, 1] = 5;

        /* surprises */
        board[2, 0] = 2;

    }

    void DoBoardLevel10()
    {
        // Level 10: bomb lines at y 5 and y 0 for x 1 to 9 and at x 1 for y 0 to 5, plus a bomb at
        // (0,1). It also has a brick block over x 7 and 8, y 1 to 4, bricks at (0,4) and (0,5), a
        // chili at (0,2), hearts at (9,1), (9,2) and (9,3), and a pill at (10,0).
        skinBrick = 24;
        /* powerup */
        board[0, 2] = 5;

        /* top wall */
        for (int i = 1; i < 10; ++i)
        {
            board[i, 5] = 4;
        }

        /* down wall */
        for (int i = 1; i < 10; ++i)
        {
            board[i, 0] = 4;
        }

        /* left wall */
        for (int i = 0; i < 6; ++i)
        {
            board[1, i] = 4;
        }

        /* corner */
        board[0, 1] = 4;

        /* blocks */
        for (int i = 7; i < 9; ++i)
        {
            for (int j = 1; j < 5; ++j)
            {
                board[i, j] = 1;
            }
        }

        board[0, 5] = 1;
        board[0, 4] = 1;

        /* heart surprises */
        board[9, 3] = 2;
        board[9, 2] = 2;
        board[9, 1] = 2;

        /* bug surprise */
        board[10, 0] = 3;

    }

    /// <summary>
    /// After 0.5 seconds it fills the map for the current level and spawns one object per non-empty
    /// cell, scanning x and then y. Each spawn is delayed 0.05 seconds more than the one before.
    /// Levels outside 1 to 10 match no case, so the map stays empty. For level 1, 21 filled cells
    /// give a final delay of 1.05 seconds, the bug animation at 1.05 seconds and the player at 2.05
    /// seconds.
    /// </summary>
    public IEnumerator CreateBoard()
    {
        yield return new WaitForSeconds(0.5f);

        switch (currentLevel)
        {
            case 1: DoBoardLevel1(); break;
            case 2: DoBoardLevel2(); break;
            case 3: DoBoardLevel3(); break;
            case 4: DoBoardLevel4(); break;
            case 5: DoBoardLevel5(); break;
            case 6: DoBoardLevel6(); break;
            case 7: DoBoardLevel7(); break;
            case 8: DoBoardLevel8(); break;
            case 9: DoBoardLevel9(); break;
            case 10: DoBoardLevel10(); break;
        }

        // The queen's body uses the same brick skin as the level's bricks.
        GameObject.Find("queen").transform.Find("body").GetComponent<SpriteRenderer>().sprite = sharedGameData.dictSpritesBricks["bricks_" + skinBrick.ToString()]; 

        // spawn board element and delay them
        float waitTime = 0;

        for (int i = 0; i < 11; ++i)
        {
            for (int j = 0; j < 7; ++j)
            {
                if (board[i, j] == 1)
                {
                    StartCoroutine(AddBrick(waitTime, i, j, skinBrick));
                    waitTime = waitTime + 0.05f;
                }
                else if (board[i, j] == 2)
                {
                    StartCoroutine(AddHeart(waitTime, i, j));
                    waitTime = waitTime + 0.05f;
                }
                else if (board[i, j] == 3)
                {
                    StartCoroutine(AddPill(waitTime, i, j));
                    waitTime = waitTime + 0.05f;
                }
                else if (board[i, j] == 4)
                {
                    StartCoroutine(AddBomb(waitTime, i, j));
                    waitTime = waitTime + 0.05f;
                }
                else if (board[i, j] == 5)
                {
                    StartCoroutine(AddChili(waitTime, i, j));
                    waitTime = waitTime + 0.05f;
                }
                else if (board[i, j] == 6)
                {
                    StartCoroutine(AddBugGreen(waitTime, i, j));
                    waitTime = waitTime + 0.05f;
                }
                else if (board[i, j] == 7)
                {
                    StartCoroutine(AddBugBlue(waitTime, i, j));
                    waitTime = waitTime + 0.05f;
                }
                else if (board[i, j] == 8)
                {
                    StartCoroutine(AddBugRed(waitTime, i, j));
                    waitTime = waitTime + 0.05f;
                }
            }
        }

        // - do all bugs spawn animation
        StartCoroutine(DoAllBugsSpawnAnimation(waitTime));

        // - add players with delay
        waitTime++;
        // One extra second after the last board spawn before the player appears.
        StartCoroutine(AddPlayers(waitTime));
    }

    /// <summary>
    /// Each Add coroutine waits its stagger delay, spawns its prefab at (i, j, 0) with this
    /// object's rotation and plays a random spawn sound.
    /// </summary>
    public IEnumerator AddChili(float waitTime, int i, int j)
    {
        yield return new WaitForSeconds(waitTime);
        Instantiate(chiliPref, new Vector3(i, j, 0), transform.rotation);
        DoSpawnSound();
    }

    public IEnumerator AddBugGreen(float waitTime, int i, int j)
    {
        yield return new WaitForSeconds(waitTime);
        Instantiate(bugGreenPref, new Vector3(i, j, 0), transform.rotation);
        DoSpawnSound();
    }
    public IEnumerator AddBugBlue(float waitTime, int i, int j)
    {
        yield return new WaitForSeconds(waitTime);
        Instantiate(bugBluePref, new Vector3(i, j, 0), transform.rotation);
        DoSpawnSound();
    }
    public IEnumerator AddBugRed(float waitTime, int i, int j)
    {
        yield return new WaitForSeconds(waitTime);
        Instantiate(bugRedPref, new Vector3(i, j, 0), transform.rotation);
        DoSpawnSound();
    }
    /// <summary>
    /// Bricks also get the level skin on their sprite child and the skinID "story". The sprite key
    /// comes from the skinBrick field at spawn time.
    /// </summary>
    public IEnumerator AddBrick(float waitTime, int i, int j, int k)
    {
        yield return new WaitForSeconds(waitTime);
        //Lo creo de tipo GameObject asi accedo a la variable que contiene la informacion de las piezas.
        gBrickPref = Instantiate(brickPref, new Vector3(i, j, 0), transform.rotation);
        gBrickPref.transform.Find("sprite").GetComponent<SpriteRenderer>().sprite = sharedGameData.dictSpritesBricks["bricks_" + skinBrick.ToString()];
        gBrickPref.GetComponent<brick>().skinID = "story";
        DoSpawnSound();
    }

    public IEnumerator AddBomb(float waitTime, int i, int j)
    {
        yield return new WaitForSeconds(waitTime);
        Instantiate(bombPref, new Vector3(i, j, 0), transform.rotation);
        DoSpawnSound();
    }
    public IEnumerator AddHeart(float waitTime, int i, int j)
    {
        yield return new WaitForSeconds(waitTime);
        Instantiate(heartPref, new Vector3(i, j, 0), transform.rotation);
        DoSpawnSound();
    }
    public IEnumerator AddPill(float waitTime, int i, int j)
    {
        yield return new WaitForSeconds(waitTime);
        Instantiate(bluePillPref, new Vector3(i, j, 0), transform.rotation);
        DoSpawnSound();
    }

    /// <summary>
    /// Fades in the players HUD at once. After waitTime it lights heart 1, gives the p1 icon the
    /// bricks_0 sprite, spawns player 1 at (0,3,0), plays the queen's spawn animation, starts music
    /// unless muted and shows a caption.
    /// </summary>
    public IEnumerator AddPlayers(float waitTime)
    {


        GameObject.Find("playersUI").GetComponent<Animation>().Play("fadeInPlayersUI");

        yield return new WaitForSeconds(waitTime);


        GameObject.Find("p1heart1").GetComponent<Animation>().Play("shake");
        GameObject.Find("p1heart1").GetComponent<Image>().sprite = (Sprite)Resources.Load("sprites/heart-small-activated", typeof(Sprite));

        GameObject.Find("p1icon").GetComponent<Image>().sprite = sharedGameData.dictSpritesBricks["bricks_0"];
        GameObject.Find("p1icon").GetComponent<Animation>().Play("shake");
        Instantiate(player1Pref, new Vector3(0, 3, 0), transform.rotation);


        GameObject.Find("queen").GetComponent<Animation>().Play("spawnedPlayer2Bottom");
        DoSpawnSound();

        if (sharedGameData.fMute == false)
        {
            PlayMusic(); // music
        }

        if (currentLevel == 4)
        {
            ShowInfoCaption("Touch the poop!");
        } else
        {
            // Other levels show "Level 1 - " plus the level number, for example "Level 1 - 3" for
            // level 3.
            ShowInfoCaption("Level 1 - " + currentLevel.ToString());
        }


        // Play begins 2 seconds after the player spawns: input is accepted from then on, both poop
        // bars start filling and the bugs start moving.
        yield return new WaitForSeconds(2);
        DoPikunikusShine();
        DoAllBugsMove();
        fPartidaActiva = true;

        fPoopBarDoFill1 = fPoopBarDoFill2 = true;

    }

    /// <summary>
    /// Plays shakeBody on the body child of every mainPlayer-tagged object, clone or not.
    /// </summary>
    private void DoPikunikusShine()
    {
        GameObject[] pikunikusArray;
        pikunikusArray = GameObject.FindGameObjectsWithTag("mainPlayer");
        if (pikunikusArray != null)
        {
            foreach (GameObject o in pikunikusArray)
            {
                o.transform.Find("body").GetComponent<Animation>().Play("shakeBody");
            }
        }
    }

    public void DoSpawnSound()
    {
        // The int overload returns 0 to 3, one case per spawn clip.
        int ranNum = Random.Range(0, 4);

        switch (ranNum)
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

    public void ExitGame()
    {
    }


    /// <summary>
    /// Shows the transition sprite for half a second, then hides it again.
    /// </summary>
    public IEnumerator RemoveTransitionSprite()
    {

        GameObject tSprite = GameObject.Find("transitionSprite");
        tSprite.GetComponent<SpriteRenderer>().enabled = true;

        yield return new WaitForSeconds(.5f);
        tSprite.GetComponent<SpriteRenderer>().enabled = false;

    }

    void DoBiteSound()
    {
        // Returns 1 to 7, matching the seven bite clips.
        int ranNum = Random.Range(1, 8);

        switch (ranNum)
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

    /// <summary>
    /// Lights one HUD heart per mainPlayer-tagged object, up to three, and shakes the heart at that
    /// count. For example, 2 players light hearts 1 and 2 and shake heart 2; with more than 3,
    /// hearts 1 to 3 light and none shakes.
    /// </summary>
    public void DoGainHeartLogic()
    {
        pikunikus1Array = GameObject.FindGameObjectsWithTag("mainPlayer");

        for (int j = 1; j <= pikunikus1Array.Length; ++j)
        {
            if (j <= 3)
            {
                GameObject.Find("p1heart" + (j).ToString()).GetComponent<Image>().sprite = (Sprite)Resources.Load("sprites/heart-small-activated", typeof(Sprite));
            }
        }

        if (pikunikus1Array.Length <= 3)
        {
            GameObject.Find("p1heart" + pikunikus1Array.Length.ToString()).GetComponent<Animation>().Play("shake");
        }
    }


    public void DoLoseHeartLogic()
    {
        // Slow motion starts immediately. The HUD update runs in a coroutine that replaces any one
        // still pending, so quick successive losses show only the latest count.
        GameObject.Find("TimeManager").GetComponent<TimeManager>().DoSlowMotion(0.5f, 0.5f);

        if (coroutineLoseHeart != null)
        {
            StopCoroutine(coroutineLoseHeart);
        }

        coroutineLoseHeart = StartCoroutine(CoDoLoseHeartLogic());

    }

    /// <summary>
    /// After the death sound and a 0.5 second wait, it counts mainPlayer objects and empties every
    /// heart above that count. For example, with 1 left, hearts 3 and 2 go empty and heart 1
    /// shakes. With 0 left during play and before a win, it starts the lost screen, restarting it
    /// if one is already running.
    /// </summary>
    private IEnumerator CoDoLoseHeartLogic()
    {
        GameObject.Find("moriSound").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.5f);
        pikunikus1Array = GameObject.FindGameObjectsWithTag("mainPlayer");
        int pLength = pikunikus1Array.Length;

        for (int j = 3; j > pLength; --j)
        {
            GameObject.Find("p1heart" + (j).ToString()).GetComponent<Image>().sprite = (Sprite)Resources.Load("sprites/heartEmpty-small-activated", typeof(Sprite));
        }

        if (pLength > 0)
        {
            GameObject.Find("p1heart" + pLength.ToString()).GetComponent<Animation>().Play("shake");
        }

        if ((pLength <= 0) && (fLevelCompleted == false) && (fPartidaActiva == true))
        {
            if (coroutineLevelLost != null)
            {
                StopCoroutine(coroutineLevelLost);
            }

            coroutineLevelLost = StartCoroutine(DoLevelLostScreen());
        }

    }
    /// <summary>
    /// Plays a bug death sound and checks for a win one second later. The handle is stored, but
    /// every call starts a new check.
    /// </summary>
    public void CheckLevelWon()
    {
        DoBugSound();
        coroutineCheckLevelWon = StartCoroutine(CoCheclLevelWon());
    }
    private IEnumerator CoCheclLevelWon()
    {

        // Counting after the wait means objects destroyed in the calling frame, which Unity
        // removes only at the end of the frame, are no longer found.
        yield return new WaitForSeconds(1);

        bugsArray = GameObject.FindGameObjectsWithTag("bug");

        pikunikus1Array = GameObject.FindGameObjectsWithTag("mainPlayer");
        int pLength = pikunikus1Array.Length;

        // A win needs no bugs left, at least one player and no earlier completion.
        if ((bugsArray.Length <= 0) && (pLength > 0) && (fLevelCompleted == false))
        {
            coroutineDoLevelCompleted = StartCoroutine(DoLevelCompletedScreen());
        }

    }

    void PlaySoundYouLose()
    {
        // PlayOneShot plays the clip over the timerSound source without replacing that source's
        // assigned clip.
        AudioClip mySound = (AudioClip)Resources.Load("sounds/lose", typeof(AudioClip));
        GameObject.Find("timerSound").GetComponent<AudioSource>().PlayOneShot(mySound);
    }

    void PlaySoundWiner()
    {
        AudioClip mySound = (AudioClip)Resources.Load("sounds/winer", typeof(AudioClip));
        GameObject.Find("timerSound").GetComponent<AudioSource>().PlayOneShot(mySound);
    }


    /// <summary>
    /// Stops play and both bars at once, makes the poop buttons stop taking clicks and stops the
    /// music. After 1 second it plays the lose sound and shows the try-again label, fades the label
    /// out after 3 seconds and loads map1 2 seconds later, 6 seconds in all.
    /// </summary>
    private IEnumerator DoLevelLostScreen()
    {


        fPartidaActiva = false;
        fPoopBarDoFill1 = fPoopBarDoFill2 = false;
        fPoopBarFull1 = fPoopBarFull2 = false;
        currentPoopBarAmount1 = currentPoopBarAmount2 = 0;
        GameObject.Find("poopButton1").GetComponent<CanvasGroup>().ignoreParentGroups = false;
        GameObject.Find("poopButton2").GetComponent<CanvasGroup>().ignoreParentGroups = false;
        GameObject.Find("poopButton1").GetComponent<CanvasGroup>().blocksRaycasts = false;
        GameObject.Find("poopButton2").GetComponent<CanvasGroup>().blocksRaycasts = false;

        StopMusic();

        yield return new WaitForSeconds(1);
        PlaySoundYouLose();

        GameObject.Find("playersUI").GetComponent<Animation>().Play("fadeOutPlayersUI");
        GameObject.Find("winnerCaption").GetComponent<CanvasGroup>().alpha = 1;
        GameObject.Find("winnerBackground").GetComponent<Animation>().Play("fadeLabel");
        GameObject.Find("tryagain-label").GetComponent<CanvasGroup>().alpha = 1;
        GameObject.Find("tryagain-label").GetComponent<Animation>().Play("fadeInPlayersUI");


        yield return new WaitForSeconds(3);

        GameObject.Find("tryagain-label").GetComponent<Animation>().Play("fadeOutPlayersUI");

        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("map1");

    }

    void DoAds()
    {
        // Cycles sharedGameData.cntAds through 0 to 4, wrapping to 0 when it reaches 5.
        ++sharedGameData.cntAds;
        if (sharedGameData.cntAds >= 5)
        {
            sharedGameData.cntAds = 0;
        }
    }

    /// <summary>
    /// Sets fLevelCompleted first, so the lost check and repeated win checks stay out. On every win
    /// it marks LvNcompleted and unlocks level N+1; for example, level 4 writes Lv4completed and
    /// Lv5unlocked.
    /// </summary>
    private IEnumerator DoLevelCompletedScreen()
    {

        fLevelCompleted = true;

        int hasBlanket = PlayerPrefs.GetInt("blanket" + currentLevel.ToString()); 
        int maxBlanket = PlayerPrefs.GetInt("blanketCount");

        // A never-saved key reads as 0, so the blanket unlock, the blanketCount increment and the
        // caption happen only on the first win of each level.
        if (hasBlanket != 1)
        {
            PlayerPrefs.SetInt("blanket" + currentLevel.ToString(),1);
            ++maxBlanket;
            PlayerPrefs.SetInt("blanketCount", maxBlanket);
            ShowInfoCaption("Blanket unlocked");
            GameObject.Find("hsSound").GetComponent<AudioSource>().Play();
        }

        PlayerPrefs.SetInt("Lv" + currentLevel.ToString() + "completed", 1);
        PlayerPrefs.SetInt("Lv" + (currentLevel + 1).ToString() + "unlocked", 1);


        fPartidaActiva = false;
        fPoopBarDoFill1 = fPoopBarDoFill2 = false;
        fPoopBarFull1 = fPoopBarFull2 = false;
        currentPoopBarAmount1 = currentPoopBarAmount2 = 0;
        GameObject.Find("poopButton1").GetComponent<CanvasGroup>().ignoreParentGroups = false;
        GameObject.Find("poopButton2").GetComponent<CanvasGroup>().ignoreParentGroups = false;
        GameObject.Find("poopButton1").GetComponent<CanvasGroup>().blocksRaycasts = false;
        GameObject.Find("poopButton2").GetComponent<CanvasGroup>().blocksRaycasts = false;


        // From here, 2 seconds pass for the final bite, 7 seconds of label, fireworks and food
        // rain, and 3 more seconds before leaving, 12 seconds in all.
        StopMusic();

        GameObject.Find("finalBiteSound").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(2);


        GameObject.Find("playersUI").GetComponent<Animation>().Play("fadeOutPlayersUI");
        GameObject.Find("winnerCaption").GetComponent<CanvasGroup>().alpha = 1;
        GameObject.Find("winnerBackground").GetComponent<Animation>().Play("fadeLabel");
        PlaySoundWiner();


        ParticleSystem ps = GameObject.Find("foodRain").GetComponent<ParticleSystem>();
        ps.Play();


        GameObject cLabel = GameObject.Find("completed-label");
        cLabel.transform.Find("bodyCompleted").GetComponent<Image>().sprite = sharedGameData.dictSpritesBricks["bricks_" + skinBrick.ToString()];

     
        cLabel.GetComponent<CanvasGroup>().alpha = 1;
        cLabel.GetComponent<Animation>().Play("fadeInPlayersUI");
        DoFireworks();
        yield return new WaitForSeconds(7);
        GameObject.Find("completed-label").GetComponent<Animation>().Play("fadeOutPlayersUI");
        yield return new WaitForSeconds(3);
        // Level 10 plays the closing cut scene, 12 seconds more, before returning to map1; other
        // levels go straight back.
        if (currentLevel != 10 )
        {
            SceneManager.LoadScene("map1");
        } else
        {
            StartCoroutine(CoInitMapCompletedScene());
        }
    }

    public IEnumerator CoInitMapCompletedScene()
    {
        GameObject.Find("cutScene-label").GetComponent<Animation>().Play("fadeInPlayersUI");
        yield return new WaitForSeconds(10);
        GameObject.Find("cutScene-label").GetComponent<Animation>().Play("fadeOutPlayersUI");
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("map1");
    }

    void DoBugSound()
    {
        // Returns 0 to 4, one case per bug death clip.
        int ranNum = Random.Range(0, 5);

        switch (ranNum)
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

    void PlayMusic()
    {
        // Picks one of five music sources at random and sets it to loop.
        int ranNum = Random.Range(0, 5);

        switch (ranNum)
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
    /// The music choice in PlayMusic is not stored, so all five sources are stopped.
    /// </summary>
    void StopMusic()
    {
        GameObject.Find("fondoSound1").GetComponent<AudioSource>().Stop();
        GameObject.Find("fondoSound2").GetComponent<AudioSource>().Stop();
        GameObject.Find("fondoSound3").GetComponent<AudioSource>().Stop();
        GameObject.Find("fondoSound4").GetComponent<AudioSource>().Stop();
        GameObject.Find("fondoSound5").GetComponent<AudioSource>().Stop();
    }

}
