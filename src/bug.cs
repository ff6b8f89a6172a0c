/*
 * Drives an enemy bug on a one-unit grid. Physics walks it along its local right, and collisions,
 * bites, flames and timers stop it, snap it to whole coordinates, then turn or restart it. A
 * colour subclass sets one type flag and both animators in Awake, and Start reads that flag to set
 * the lives. fMove is the shared gate: the snap methods clear it and the delayed coroutines set it
 * again. Escapes and deaths go to whichever level, solo or versus game manager exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bug : MonoBehaviour
{
	/// <summary>
	/// Set by the colour subclass in Awake; Start, Update and FixedUpdate branch on them in the
	/// order green, blue, red.
	/// </summary>
	protected bool isGreenBug;
    protected bool isBlueBug;
    protected bool isRedBug;
    /// <summary>
    /// Bites left before death: 1 green, 5 blue, 10 red, set in Start and counted down by Shrink.
    /// </summary>
    private int life;
    protected Animator animBody;
    protected Animator animFace;
    /// <summary>
    /// Seconds since a red bug's last flame; reset after each flame and by DoStartMove.
    /// </summary>
    private float cntForFlame;
    private Rigidbody2D rb;
    public GameObject prefBlood, prefExplotion, prefFlame, prefSplat;
    /// <summary>
    /// Set while a flame is under way and cleared two seconds later by CoRemoveFirePArticles; while
    /// it is set the bug doesn't turn on obstacle or player contact, and player flames don't kill
    /// it.
    /// </summary>
    public bool fAbleToFire;
    public GameObject pFireParticles;
    private GameObject gFireParticles;
    /// <summary>
    /// Gate for FixedUpdate movement; false at start, so the bug waits for DoStartMove or a
    /// StartMove coroutine.
    /// </summary>
    private bool fMove;
    /// <summary>
    /// Pending turn after a player bump, kept so a newer bump can cancel it.
    /// </summary>
    private Coroutine CoDoPlayerCollision;

    // Use this for initialization
    void Start()
    {
        fMove = false;
        cntForFlame = 0;
        if (isGreenBug) { life = 1; }
        else if (isBlueBug) { life = 5; }
        else if (isRedBug) { life = 10; }
        rb = GetComponent<Rigidbody2D>();
        fAbleToFire = false;
        // Without a level manager the bug starts facing a random way; with one its sprites are
        // made fully transparent instead.
        if (mainGameLevel.Get() == null)
        {
            // Integer Random.Range excludes 3, so 0, 1 or 2 map to a turn of 90, -90 or 180
            // degrees, added to the current rotation.
            int gRandom = Random.Range(0 ,3 );
            int startAngle = 0;
            switch (gRandom)
            {
                case 0:
                    startAngle = 90;
                    break;
                case 1:
                    startAngle = -90;
                    break;
                case 2:
                    startAngle = 180;
                    break;
            }
            transform.Rotate(new Vector3(0, 0, startAngle));
        }
        else
        {
            // Colour (0,0,0,0) hides the sprites without disabling them; the horn child is looked
            // up only for blue bugs.
            transform.Find("body").GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
            transform.Find("face").GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
            if (isBlueBug){ transform.Find("horn").GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0); }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isRedBug)
        {
            // Accumulates frame time and flames once it reaches 5 seconds, then restarts from 0;
            // e.g. 5.01 s triggers and the remaining 0.01 is dropped.
            cntForFlame += Time.deltaTime;
            if (cntForFlame >= 5)
            {
                DoFlame();
                cntForFlame = 0;
            }
        }
        // Leaving the box x -3 to 13, y -2 to 8 counts as escaping: CheckLevelWon reports it and
        // destroys the bug.
        if (transform.position.x < -3 || transform.position.x > 13
            || transform.position.y < -2 || transform.position.y > 8)
        {
            CheckLevelWon();
        }
    }

    private void FixedUpdate()
    {
        // Inside FixedUpdate Time.deltaTime returns the fixed step, so speeds are 3, 2 and 1 units
        // per second; at a 0.02 s step a green bug moves 0.06 per call.
        if(fMove)
        {
            if (isGreenBug)
            {
                rb.MovePosition(transform.position + transform.right * Time.deltaTime * 3f);
            }
            else if (isBlueBug)
            {
                rb.MovePosition(transform.position + transform.right * Time.deltaTime * 2f);
            }
            else if(isRedBug)
            {
                rb.MovePosition(transform.position + transform.right * Time.deltaTime * 1f);
            }
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        // Obstacles and other bugs: snap to the nearest cell, then reverse unless firing.
        if (other.gameObject.CompareTag("wall") || other.gameObject.CompareTag("brick") || other.gameObject.CompareTag("bluePill")
            || other.gameObject.CompareTag("chili") || other.gameObject.CompareTag("heart") || other.gameObject.CompareTag("bug")
            || other.gameObject.CompareTag("gift") || other.gameObject.CompareTag("bomb"))
        {
            SnapToGrid();
            DoObjectCollision();
        }
        else if (other.gameObject.CompareTag("mainPlayer"))
        {
            // The player's rounded z angle gives its facing (0 right, 90 up, 180 left, 270 down,
            // since localEulerAngles runs 0 to 360). A bug on the side the player faces goes to
            // the cell next to the player, e.g. player at (4,2) facing 0 with the bug at x 4.6
            // gives (5,2). Otherwise the bug snaps in place. Any other angle leaves position and
            // fMove unchanged.
            if (Mathf.Round(other.transform.localEulerAngles.z) == 0) // derecha
            {
                if (transform.position.x > other.transform.position.x)
                {           
                    SnapToGridCustom(other.transform.position.x + 1,other.transform.position.y);
                }
                else { SnapToGrid(); }
            }
            else if (Mathf.Round(other.transform.localEulerAngles.z) == 180) //izquierda
            {
                if (transform.position.x < other.transform.position.x)
                {
                    SnapToGridCustom(other.transform.position.x - 1, other.transform.position.y);
                }
                else { SnapToGrid(); }
            }
            else if (Mathf.Round(other.transform.localEulerAngles.z) == 90) //arriba
            {
                if (transform.position.y > other.transform.position.y)
                {
                    SnapToGridCustom(other.transform.position.x, other.transform.position.y + 1);
                }
                else { SnapToGrid(); }
            }
            else if (Mathf.Round(other.transform.localEulerAngles.z) == 270) //abajo
            {
                if (transform.position.y < other.transform.position.y)
                {
                    SnapToGridCustom(other.transform.position.x, other.transform.position.y - 1);
                }
                else { SnapToGrid(); }
            }
            // Stopping the earlier pending turn means two bumps within 2 seconds produce one turn,
            // timed from the latest bump.
            if(CoDoPlayerCollision != null)
            {
                StopCoroutine(CoDoPlayerCollision);
            }
            CoDoPlayerCollision = StartCoroutine(DoPlayerCollision(2, other.transform.localEulerAngles.z));
            animFace.SetTrigger("surprise");
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // The eater is the trigger's parent. The same facing test as a bump moves the bug to the
        // cell in front of it, but a bug behind it isn't snapped. StartMove resumes walking in the
        // current direction after 2 seconds.
        if (other.gameObject.CompareTag("boca")) // si estaba comiendo, se asusta y vuelve a moverse
        {
            animFace.SetTrigger("sad");
            Vector3 pikunikuPos = other.transform.parent.transform.position;
            Vector3 pikunikuAngle = other.transform.parent.transform.localEulerAngles;
            if (Mathf.Round(pikunikuAngle.z) == 0) // derecha
            {
                if (transform.position.x > pikunikuPos.x)
                {
                    SnapToGridCustom(pikunikuPos.x + 1, pikunikuPos.y);
                }
            }
            else if (Mathf.Round(pikunikuAngle.z) == 180) //izquierda
            {
                if (transform.position.x < pikunikuPos.x)
                {
                    SnapToGridCustom(pikunikuPos.x - 1, pikunikuPos.y);
                }
            }
            else if (Mathf.Round(pikunikuAngle.z) == 90) //arriba
            { 
                if (transform.position.y > pikunikuPos.y)
                { 
                    SnapToGridCustom(pikunikuPos.x, pikunikuPos.y + 1); 
                }
            }
            else if (Mathf.Round(pikunikuAngle.z) == 270) //abajo
            {
                if (transform.position.y < pikunikuPos.y)
                { 
                    SnapToGridCustom(pikunikuPos.x, pikunikuPos.y - 1);
                }
            }
            StartCoroutine(StartMove(2));
        }
        else if(other.gameObject.CompareTag("poop"))
        {
            // The bug takes the poop's place: splat spawned, poop removed, bug moved to the poop's
            // position and snapped, walking again after 2 seconds.
            Instantiate(prefSplat, other.transform.position, other.transform.rotation);
            Vector3 gPos = other.transform.position;
            Destroy(other.gameObject);
            transform.position = gPos;
            SnapToGrid();
            StartCoroutine(StartMove(2));
            animFace.SetTrigger("surprise");
        }
    }


    /// <summary>
    /// Reports a death by flame only; the flame that calls this destroys the bug itself. Solo
    /// receives true, as for a bite, while versus only plays the bug sound.
    /// </summary>
    public void KillByFlame()
    {
        if(mainGameLevel.Get() != null)
        {
            mainGameLevel.Get().CheckLevelWon();
        }
        else if (mainGameSolo.Get() != null)
        {
            mainGameSolo.Get().CheckLevelWon(transform.position,true);
        }
        else if (mainGameVersus.Get() != null)
        {
            mainGameVersus.Get().DoBugSound();
        }
    }

    /// <summary>
    /// Called once per bite. The bug dies when life reaches 0, e.g. a blue bug on the fifth bite.
    /// The two flags choose which manager to notify, and neither set means versus. On death it
    /// shakes the camera, fires the biter's isInLove trigger, spawns blood and explosion, plays
    /// muerdeSound and destroys itself.
    /// </summary>
    public void Shrink(GameObject biter,bool isPlayerLevel,bool isPlayerSolo)
    {
        life--;
        if(life == 0)
        {
            if (isPlayerLevel)
            {
                mainGameLevel.Get().CheckLevelWon();
            }
            else if(isPlayerSolo)
            {
                mainGameSolo.Get().CheckLevelWon(transform.position, true);
            }
            else
            {
                mainGameVersus.Get().DoBugSound();
            }
            Camera.main.GetComponent<camera>().ShakeCamera();
            biter.GetComponent<mainPlayer>().anim.SetTrigger("isInLove");
            Instantiate(prefBlood, transform.position, transform.rotation);
            Instantiate(prefExplotion, transform.position, transform.rotation);
            GameObject.Find("muerdeSound").GetComponent<AudioSource>().Play();
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Escape path from Update: it reports like a kill, but solo receives false, and the bug is
    /// destroyed here unconditionally.
    /// </summary>
    void CheckLevelWon()
    {
        if (mainGameLevel.Get() != null)
        {
            mainGameLevel.Get().CheckLevelWon();
        }
        else if(mainGameSolo.Get() != null)
        {
            mainGameSolo.Get().CheckLevelWon(transform.position, false);
        }
        else
        {
            mainGameVersus.Get().DoBugSound();
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Returns the running-match flag of the first manager found, in the order level, versus, solo;
    /// false when none exists.
    /// </summary>
    bool CheckFPartidaActiva()
    {
        bool fPArtidaActiva = false;
        if (mainGameLevel.Get() != null)
        {
            fPArtidaActiva = mainGameLevel.Get().fPartidaActiva;
        }
        else if (mainGameVersus.Get() != null)
        {
            fPArtidaActiva = mainGameVersus.Get().fPartidaActiva;
        }
        else if (mainGameSolo.Get() != null)
        {
            fPArtidaActiva = mainGameSolo.Get().fPartidaActiva;
        }
        return fPArtidaActiva;
    }

    /// <summary>
    /// Both snaps stop movement and the walk animation and put the bug on whole coordinates at z 0.
    /// Mathf.RoundToInt sends .5 to the even neighbour, so 2.5 gives 2 and 3.5 gives 4.
    /// </summary>
    void SnapToGridCustom(float x,float y)
    {
        fMove = false;
        transform.position = new Vector3(Mathf.RoundToInt(x), Mathf.RoundToInt(y), 0);
        animBody.SetBool("walk", false);
    }
    void SnapToGrid()
    {
        fMove = false;
        var x = Mathf.RoundToInt(transform.position.x);
        var y = Mathf.RoundToInt(transform.position.y);
        transform.position = new Vector3(x, y, 0);
        animBody.SetBool("walk", false);
    }
    public void DoAtackFace()
    {
        animFace.SetTrigger("atack");
    }
    /// <summary>
    /// Reversal for obstacle hits. A firing bug stays stopped, because the snap before this call
    /// cleared fMove; DoFlame's StartMove gets it walking again.
    /// </summary>
    void DoObjectCollision()
    {
        if(!fAbleToFire)
        {
            fMove = true;
            animBody.SetBool("walk", true);
            transform.Rotate(new Vector3(0, 0, 180));
        }
    }
    /// <summary>
    /// After the wait, a bug that isn't firing compares the player's angle with its own. If they
    /// are parallel (difference 0 or 180) it turns a random 90 or 270 degrees, otherwise it turns
    /// 180, and it starts walking. E.g. player 0 and bug 180 give a difference of 180, so the bug
    /// turns sideways.
    /// </summary>
    private IEnumerator DoPlayerCollision(float wait, float pikuAngle)
    {
        yield return new WaitForSeconds(wait);
        {
            if (!fAbleToFire)
            {
                int z = 0;
                if (Mathf.Round(Mathf.Abs(pikuAngle - transform.localEulerAngles.z)) == 0
                    || Mathf.Round(Mathf.Abs(pikuAngle - transform.localEulerAngles.z)) == 180) ////arriba-abajo
                {
                    int gRandom = Random.Range(0, 2);
                    switch (gRandom)
                    {
                        case 0:
                            z = 90;
                            break;
                        case 1:
                            z = 270;
                            break;
                    }
                }
                else
                {
                    int gRandom = 1;
                    switch (gRandom)
                    {
                        case 0:
                            z = 0;
                            break;
                        case 1:
                            z = 180;
                            break;
                    }
                }
                transform.Rotate(new Vector3(0, 0, z));
                fMove = true;
                animBody.SetBool("walk", true);
            }
        }
        
    }
    /// <summary>
    /// Public start signal; clearing the timer makes a red bug's first flame come 5 seconds after
    /// movement starts.
    /// </summary>
    public void DoStartMove()
    {
        cntForFlame = 0;
        StartCoroutine(StartMove(0f));
    }

    private IEnumerator StartMove(float wait)
    {
        yield return new WaitForSeconds(wait);
        animBody.SetBool("walk", true);
        fMove = true;
    }

    IEnumerator PreventSameItemPosition()
    {
        rb.AddForce(-transform.right * 5, ForceMode2D.Impulse);
        yield return new WaitForSeconds(.05f);
        SnapToGrid();
    }

    void AddFireParticles()
    {
        // Parented so the particles follow the bug; scale 7 is applied after parenting, so it is
        // relative to the bug.
        gFireParticles = Instantiate(pFireParticles, transform.position, transform.rotation);
        gFireParticles.transform.parent = transform;
        gFireParticles.transform.localScale = new Vector3(7, 7, 7);
    }

    /// <summary>
    /// Only during an active match: the bug stops, shows its attack face and particles, the flame
    /// appears after 1 s and walking resumes after 2 s. CoRemoveFirePArticles is started either
    /// way.
    /// </summary>
    void DoFlame()
    {
        if(CheckFPartidaActiva())
        {
            StartCoroutine(CoDoFlame());
            fAbleToFire = true;
            SnapToGrid();
            DoAtackFace();
            AddFireParticles();
            StartCoroutine(StartMove(2f));
        }
        StartCoroutine(CoRemoveFirePArticles());
    }

    /// <summary>
    /// Spawns the flame one unit ahead along the bug's facing; isBug makes it pass through bugs in
    /// flame.OnTriggerEnter2D.
    /// </summary>
    public IEnumerator CoDoFlame()
    {
        yield return new WaitForSeconds(1f);
        GameObject gFlame = Instantiate(prefFlame, transform.position + transform.right, transform.rotation);
        gFlame.GetComponent<flame>().isBug = true;
        DoFlameSound(); 
    }

    public void DoFlameSound()
    {
        // The upper bound is exclusive, so 0, 1 or 2 picks one of three sounds.
        int gRandom = Random.Range(0, 3);
        switch(gRandom)
        {
            case 0:
                GameObject.Find("flame1Sound").GetComponent<AudioSource>().Play();
                break;
            case 1:
                GameObject.Find("flame2Sound").GetComponent<AudioSource>().Play();
                break;
            case 2:
                GameObject.Find("flame3Sound").GetComponent<AudioSource>().Play();
                break;
        }
    }

    /// <summary>
    /// Finds the particles by the name Unity gives an instantiated clone, so this works only if
    /// pFireParticles is a prefab named fireParticles.
    /// </summary>
    public IEnumerator CoRemoveFirePArticles()
    {
        yield return new WaitForSeconds(2f);
        fAbleToFire = false;
        if (transform.Find("fireParticles(Clone)") != null)
        {
            Destroy(transform.Find("fireParticles(Clone)").gameObject);
        }
    }
}
