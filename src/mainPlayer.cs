/*
 * Drives one player piece on an integer grid. Each Move call turns the piece, pushes its
 * Rigidbody2D with a one-off force and opens the boca. The next collision with a wall, pickup, bug
 * or other player stops it and rounds its position back onto the grid through SnapToGrid, and
 * fAllowToMove is the gate between those two halves. Trigger contacts change the size counter
 * cntGrow through Grow and Shrink, grant timed invincibility or fire, spawn extra copies from
 * hearts, and end the piece through the lose-heart call of whichever game manager matches its mode
 * flag. Start must run first: it sets the counters, skin and accessory, and hides the renderers
 * that StartSpawnAnim shows again after a yield.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Versus pieces tell their team apart only by GameObject name: "mainPlayerVs1(Clone)" is team one,
/// and any other name counts as team two in the counting and flame checks.
/// </summary>
public class mainPlayer : MonoBehaviour {

	/// <summary>
	/// Spawn heading in degrees. StartSpawnAnim rounds it and uses it to pick a spawn animation,
	/// and a heart pickup copies the picker's current z angle into the new copy here.
	/// </summary>
	public float initialRot;

	/// <summary>
	/// The three mode flags pick which of mainGameVersus, mainGameLevel or mainGameSolo receives
	/// heart, skin and loss calls. This class never assigns them, so they stay false unless a
	/// derived type sets them.
	/// </summary>
	protected bool isPlayerVs;
	protected bool isPlayerLevel;
	protected bool isPlayerSolo;

	public float amountToShrink;
	private float initialAmountToShrink;

	/// <summary>
	/// Gate for starting a push. Each Move method clears it when it applies the force, so the piece
	/// cannot be pushed again until SnapToGrid, StopMeAmoment or SteppedOnPoop sets it back.
	/// </summary>
	public bool fAllowToMove;
	/// <summary>
	/// Cleared for the first half second after spawn by StopMeAmoment; Morder does nothing while it
	/// is false.
	/// </summary>
	public bool fAllowToBite;

	/// <summary>
	/// Absolute scale of the piece. The Move methods only flip the sign of the y component and keep
	/// the size at this magnitude.
	/// </summary>
	private float initScale;

	private Transform sizeCaption;
	private TextMesh sizeText;

	/// <summary>
	/// Upper bound that Grow checks before adding, so with whole-number steps cntGrow stops at 50.
	/// </summary>
	private int maxSize;

	/// <summary>
	/// Filled by DoHeartAttractorEffect with the current player objects and heart attractors; each
	/// call overwrites them with a fresh tag search.
	/// </summary>
	public GameObject[] pikunikusArray;
	public GameObject[] heartAttractors1Array;
	public GameObject[] heartAttractors2Array;

	/// <summary>
	/// True for the two seconds of SteppedOnPoop. While it is set, SnapToGrid leaves fAllowToMove
	/// false, so the piece stays stuck.
	/// </summary>
	private bool fOnPoop;

	public GameObject pPoop;
	private GameObject gPoop;

	public GameObject pStrongParticles;
	private GameObject gStrongParticles;

	public GameObject pFireParticles;
	private GameObject gFireParticles;


	/// <summary>
	/// Effect prefabs spawned at this piece's position or at the touched object's position.
	/// prefGhost is spawned on death, while ghostPref is the per-frame trail copy and needs a
	/// playerGhost component.
	/// </summary>
	public GameObject prefSplat;
	public GameObject prefBlood;
	public GameObject prefExplotion;
	public GameObject prefGhost;
	public GameObject prefPuff;
	public GameObject prefFlame;
	public GameObject pSpark;
	public GameObject heartAttractor1Pref;
	public GameObject heartAttractor2Pref;
	public GameObject ghostPref;
	public GameObject pointsTextPref;


	/// <summary>
	/// Handles of the running power-up timers. A new pill or chili stops the old handle first, so a
	/// second pickup restarts the ten seconds instead of letting the first timer end the effect
	/// early.
	/// </summary>
	public Coroutine coroutineSetVincible;
	public Coroutine coroutineStopFire;
	/// <summary>
	/// Only one RemoveBiteTrigger may be pending; Morder stops this one before it starts another.
	/// </summary>
	private Coroutine coroutineRemoveBite;

	/// <summary>
	/// Closed and open boca sprites, swapped by Morder and AbrirBoca.
	/// </summary>
	public Sprite spriteBocaCerrada;
	public Sprite spriteBocaAbierta;
	private Sprite spriteTem;

	public float speedFront;
	private float initialSpeedFront;

	private Vector3 mouse;
	private Vector3 screenPoint;
	private Vector2 offset;
	private float angle;
	private Rigidbody2D rb;

	/// <summary>
	/// While true, bites, horns, bombs, forks and flames neither shrink nor destroy the piece.
	/// DoBluePillCollision sets it and SetVincible clears it ten seconds later.
	/// </summary>
	public bool invincible;
	/// <summary>
	/// Set by DoChiliCollision and cleared by StopFire; DoFlame only spawns a flame while it is
	/// true.
	/// </summary>
	public bool fAbleToFire;

	public bool fStrongerPrimeraVez;

	/// <summary>
	/// Size counter shown on the child TextMesh. It starts at 1, rises through Grow and falls
	/// through Shrink, and a Shrink that would leave it at 1 or below destroys the piece.
	/// </summary>
	public float cntGrow;

	public int cnt;
	public int cntKills;

	/// <summary>
	/// Seconds since the last blink. It starts at the field default of 0, so the first blink comes
	/// after 20 seconds.
	/// </summary>
	private float cntForBlink;
	private float cntForSpeed;

	public Animator anim;


	/// <summary>
	/// While true, Update spawns a ghost copy every frame. It is set when a push starts and cleared
	/// by SnapToGrid, so the trail appears only while the piece is moving.
	/// </summary>
	bool fDoGhost;

	/// <summary>
	/// fOnRange opens a half-second window after a push starts. During that window, repeated Move
	/// calls keep reapplying the heading and flip even though no new force is added.
	/// </summary>
	bool fOnRange;
	float cntOnRange;

	float cntPlayerStopped;


	// Use this for initialization
	void Start () {

		// Stop before Play restarts shakeBody from its first frame even if it is still playing.
		transform.Find ("body").GetComponent<Animation> ().Stop ("shakeBody");
		transform.Find ("body").GetComponent<Animation> ().Play ("shakeBody");

		cntOnRange = 0;
		fOnRange = false;

		cntPlayerStopped = 0;

		fDoGhost = false;

		fAllowToMove=true;
		fAllowToBite=true;

		fOnPoop=false;

		cntForSpeed=0;

		initScale = 1.565f;

		maxSize = 50;

		sizeCaption = transform.Find ("sizeCaption").gameObject.transform;

		fStrongerPrimeraVez = true;

		initialAmountToShrink = 1f;
		amountToShrink = initialAmountToShrink;

		invincible=false;
		fAbleToFire=false;

		initialSpeedFront = 4f;
		speedFront=initialSpeedFront;

		// Grow(0) leaves the size unchanged but writes the starting value 1 into the caption and
		// plays the grow sound and the caption animation.
		cntGrow = 1;

		Grow (0);

		cntKills = 0;

		rb = this.GetComponent<Rigidbody2D> ();

		// These renderers stay hidden until StartSpawnAnim enables them, so the skin and accessory
		// chosen below are in place before anything is drawn.
		transform.Find ("accesso").GetComponent<SpriteRenderer> ().enabled = false;
		transform.Find ("body").GetComponent<SpriteRenderer> ().enabled = false;
		transform.Find ("ojos").GetComponent<SpriteRenderer> ().enabled = false;
		transform.Find ("boca").GetComponent<SpriteRenderer> ().enabled = false;

		// Versus reads the skin and accessory for this piece's team from mainGameVersus, keyed on
		// the object name. The level branch sets neither, so the prefab's own sprites remain.
		if (isPlayerVs) {

			if (mainGameVersus.Get () != null) {

				if (this.gameObject.name == "mainPlayerVs1(Clone)") {
					Skin (mainGameVersus.Get ().iS);

					// A false availability flag clears the accessory with -1 instead of applying
					// the stored id.
					if (mainGameVersus.Get ().fAcceAvailable) {
						AddSelectedAccessory (mainGameVersus.Get ().iA);
					} else {
						AddSelectedAccessory (-1);
					}
				} else {		
					Skin (mainGameVersus.Get ().iS2);

					if (mainGameVersus.Get ().fAcceAvailable2) {
						AddSelectedAccessory (mainGameVersus.Get ().iA2);
					} else {
						AddSelectedAccessory (-1);
					}
				}
			}

		} else if (isPlayerLevel) {
				
		} else if (isPlayerSolo) {

			Skin (sharedGameData.iS);
			if (sharedGameData.fAcceAvailable) {
				AddSelectedAccessory (sharedGameData.iA);
			} else {
				AddSelectedAccessory (-1);
			}

		}

		// Kinematic until a Move call switches it off, so collisions cannot shove an idle piece.
		rb.isKinematic = true;

		transform.Find ("glow").GetComponent<SpriteRenderer> ().enabled = false;

		StartCoroutine (StartSpawnAnim ());

		// Every new piece, including copies spawned from hearts, reports itself to its game
		// manager. Versus also passes the name so the manager knows which team gained.
		if (isPlayerLevel) {
			mainGameLevel.Get ().DoGainHeartLogic ();
		} else if (isPlayerSolo) {
			mainGameSolo.Get ().DoGainHeartLogic ();
		} else if (isPlayerVs) {
			mainGameVersus.Get ().DoGainHeartLogic (this.gameObject.name);
		}

		// Runs once this object is already active, so the tag searches inside it count this piece
		// too.
		DoHeartAttractorEffect();
	}
	
	// Update is called once per frame
	void Update () {

		// The window closes once 0.5 seconds have built up; time is only counted while fOnRange is
		// set.
		if (fOnRange) {
			cntOnRange += Time.deltaTime;
		}

		if (cntOnRange >= 0.5f) {
			cntOnRange = 0;
			fOnRange = false;
		}


		// Counted every frame and reset by each Move call, so the body shake replays every 8
		// seconds while the piece is left alone.
		cntPlayerStopped += Time.deltaTime;

		if (cntPlayerStopped >= 8f) {
			cntPlayerStopped = 0;
			transform.Find ("body").GetComponent<Animation> ().Stop ("shakeBody");
			transform.Find ("body").GetComponent<Animation> ().Play ("shakeBody");
		}

		// One ghost is spawned per frame, so the trail's density follows the frame rate. Each
		// ghost copies the current body sprite and the signed scale, so a mirrored piece leaves
		// mirrored ghosts.
		if (fDoGhost==true) {
			GameObject goo = Instantiate (ghostPref, transform.position, transform.rotation) as GameObject;
			goo.GetComponent<playerGhost> ().ghostSprite = transform.Find("body").GetComponent<SpriteRenderer>().sprite;
			goo.GetComponent<playerGhost> ().ghostLocalScale = transform.localScale;
		}


		cntForBlink += Time.deltaTime;

		if (cntForBlink>20f) {
			anim.SetTrigger ("isBlinking");
			// Random.Range with ints returns 1 to 19, so the next blink comes 1 to 19 seconds
			// later. For example, a value of 5 makes the counter pass 20 about 15 seconds later.
			cntForBlink = Random.Range (1, 20);
		}

	}


	//MOVEMENT

	public void MoveToRight(){

		if (fAllowToMove) {
			fOnRange = true;


			// The rotation is set before transform.right is read, so the force goes along the
			// heading just chosen.
			transform.localEulerAngles = new Vector3 (0, 0, 0);

			rb.isKinematic = false;
			// This is a single force of 600. The piece then coasts until a collision calls
			// SnapToGrid, which stops it and reopens fAllowToMove.
			rb.AddForce (transform.right * 600f);
			fAllowToMove = false;

			// Opening the boca also disables its collider, so a moving piece only bites when
			// Morder is called.
			AbrirBoca ();

			fDoGhost = true;
		}

		// Always true on the call that started the push, and also true on later calls within the
		// half-second window.
		if (fOnRange) {

			transform.localEulerAngles = new Vector3 (0, 0, 0);

			// Above y 3 the piece is mirrored on its local y axis and the sizeCaption's x scale is
			// negated with it. At or below 3, a mirrored piece is restored, and in this method the
			// caption is reset only in that case.
			if (transform.position.y > 3f) {				
				transform.localScale = new Vector3 (initScale, -initScale, initScale);
				sizeCaption.localScale = new Vector3 (-4, 2.2f, 1);
			} else {
				if (transform.localScale.y == -initScale) {
					transform.localScale = new Vector3 (initScale, initScale, initScale);
					sizeCaption.localScale = new Vector3 (4, 2.2f, 1);
				}
			}
		}


		// Any Move call, even one refused by fAllowToMove, restarts the idle shake timer.
		cntPlayerStopped = 0;
	}

	public void MoveToLeft(){

		if (fAllowToMove) {
			fOnRange = true;

			transform.localEulerAngles = new Vector3 (0, 0, 180);

			rb.isKinematic = false;
			rb.AddForce (transform.right * 600f);
			fAllowToMove = false;

			AbrirBoca ();

			fDoGhost = true;
		}

		if (fOnRange) {

			transform.localEulerAngles = new Vector3 (0, 0, 180);

			// Facing left, the test is reversed: below y 3 the piece is mirrored. The caption is
			// reset whenever the piece is at or above 3.
			if (transform.position.y < 3f) {				
				transform.localScale = new Vector3 (initScale, -initScale, initScale);
				sizeCaption.localScale = new Vector3 (-4, 2.2f, 1);
			} else {
				if (transform.localScale.y == -initScale) {
					transform.localScale = new Vector3 (initScale, initScale, initScale);
				}
				sizeCaption.localScale = new Vector3 (4, 2.2f, 1);

			}
		}

		cntPlayerStopped = 0;
	}

	public void MoveToTop(){

		if (fAllowToMove) {
			fOnRange = true;

			transform.localEulerAngles = new Vector3 (0, 0, 90);

			rb.isKinematic = false;
			rb.AddForce (transform.right * 600f);
			fAllowToMove = false;

			AbrirBoca ();

			fDoGhost = true;
		}

		if (fOnRange) {
			transform.localEulerAngles = new Vector3 (0, 0, 90);

			// Facing up, the threshold is on x instead: left of x 5 the piece is mirrored.
			if (transform.position.x < 5f) {				
				transform.localScale = new Vector3 (initScale, -initScale, initScale);
				sizeCaption.localScale = new Vector3 (-4, 2.2f, 1);
			} else {
				if (transform.localScale.y == -initScale) {
					transform.localScale = new Vector3 (initScale, initScale, initScale);
				}
				sizeCaption.localScale = new Vector3 (4, 2.2f, 1);
			}
		}

		cntPlayerStopped = 0;
	}

	public void MoveToBottom(){
		if (fAllowToMove) {
			fOnRange = true;

			transform.localEulerAngles = new Vector3 (0, 0, -90);

			rb.isKinematic = false;
			rb.AddForce (transform.right * 600f);
			fAllowToMove = false;


			AbrirBoca ();

			fDoGhost = true;
		}

		if (fOnRange) {

			transform.localEulerAngles = new Vector3 (0, 0, -90);

			// Facing down, left of x 5 uses the unmirrored scale and the right side mirrors it,
			// which is the reverse of MoveToTop.
			if (transform.position.x < 5f) {				
				transform.localScale = new Vector3 (initScale, initScale, initScale);
				sizeCaption.localScale = new Vector3 (4, 2.2f, 1);
			} else {
				if (transform.localScale.y == initScale) {
					transform.localScale = new Vector3 (initScale, -initScale, initScale);
				}
				sizeCaption.localScale = new Vector3 (-4, 2.2f, 1);
			}
		}

		cntPlayerStopped = 0;
	}	

	/// <summary>
	/// Shows the open sprite and turns off the bite collider. It is called at the start of each
	/// push and at the end of every bite.
	/// </summary>
	public void AbrirBoca(){		
		transform.Find ("boca").GetComponent<SpriteRenderer> ().sprite = spriteBocaAbierta;
		transform.Find ("boca").GetComponent<BoxCollider2D>().enabled=false;

	}

	/// <summary>
	/// Plays the bite look without the collider, flame or timed reopen, so the closed sprite stays
	/// until the next AbrirBoca.
	/// </summary>
	public void FakeMorder(){
		transform.Find ("boca").GetComponent<SpriteRenderer> ().sprite = spriteBocaCerrada;

		anim.SetTrigger ("isAngry");
	}

	/// <summary>
	/// A real bite turns the boca collider on and moves it 0.031 further forward for 0.05 seconds.
	/// RemoveBiteTrigger then puts it back and reopens the boca.
	/// </summary>
	public void Morder(){

		if (fAllowToBite) {
			transform.Find ("boca").GetComponent<SpriteRenderer> ().sprite = spriteBocaCerrada;

			anim.SetTrigger ("isAngry");

			transform.Find ("boca").GetComponent<BoxCollider2D> ().enabled = true;

			transform.Find ("boca").transform.localPosition = new Vector3 (0.45f, 0, 0);

			// Stopping the pending coroutine keeps an earlier bite's timer from closing this
			// bite's window early.
			if (coroutineRemoveBite!=null) {
				StopCoroutine (coroutineRemoveBite);
			}

			coroutineRemoveBite = StartCoroutine (RemoveBiteTrigger ());

			// Each bite also fires a flame while the chili power-up is active.
			DoFlame();
		}

	}

	/// <summary>
	/// Restores the resting boca position and disables the collider; AbrirBoca then swaps the
	/// sprite back to open.
	/// </summary>
	IEnumerator RemoveBiteTrigger(){
		yield return new WaitForSeconds (0.05f);

		transform.Find ("boca").transform.localPosition = new Vector3 (0.419f, 0, 0);
		transform.Find ("boca").GetComponent<BoxCollider2D>().enabled=false;

		AbrirBoca ();
	}

	void DoFlame(){

		if (fAbleToFire) {

			// The flame appears 1.5 units ahead along the current heading. One owner flag is set
			// on it so the flame branch of OnTriggerEnter2D can tell who fired it.
			GameObject gf = Instantiate (prefFlame, transform.position + transform.right*1.5f, transform.rotation) as GameObject;

			if (isPlayerLevel) {
				gf.GetComponent<flame> ().isPlayerLevel = true;
			} else if (isPlayerSolo) {
				gf.GetComponent<flame> ().isPlayerSolo = true;
			} else if (isPlayerVs) {
				if (this.gameObject.name == "mainPlayerVs1(Clone)") {
					gf.GetComponent<flame> ().isP1 = true;
				} else {
					gf.GetComponent<flame> ().isP2 = true;
				}
			}


			DoFlameSound();
		}
	}

	/// <summary>
	/// Ends a push: it stops the body, makes it kinematic again and rounds x and y to whole units.
	/// For example, (3.48, 5.51) becomes (3, 6), and the two-argument Vector3 also sets z to 0.
	/// </summary>
	public void SnapToGrid(){

		// Movement is reopened only when the piece is not stuck in poop. SteppedOnPoop sets
		// fOnPoop before calling this for that reason.
		if (!fOnPoop) {
			fAllowToMove = true;
		}

		rb.velocity = Vector3.zero;
		rb.isKinematic = true;

		int myX = Mathf.RoundToInt (transform.position.x);
		int myY = Mathf.RoundToInt (transform.position.y);
		transform.position = new Vector3 (myX, myY);

		// snapSound is looked up by name on every snap, so it must exist in the scene.
		GameObject.Find ("snapSound").GetComponent<AudioSource>().Play ();

		fDoGhost = false;
	}

	/// <summary>
	/// On hitting another player, velocity and the move gate are cleared at once. The snap then
	/// waits for the yield, so it runs on a later frame than the collision.
	/// </summary>
	IEnumerator DoMainPlayerCollision(){
		
		rb.velocity = Vector3.zero;
		fAllowToMove = false;
		yield return new WaitForSeconds (0f);
		SnapToGrid ();
	}

	IEnumerator DoBugCollision(){
		yield return new WaitForSeconds (0f);
		SnapToGrid ();
	}

	/// <summary>
	/// Horn knockback: after a puff and a spark, an impulse of 10 pushes the piece opposite its
	/// heading. It only snaps after 0.3 seconds of sliding back.
	/// </summary>
	IEnumerator DoHornCollision(){
		Instantiate (prefPuff, this.transform.position, this.transform.rotation);
		Instantiate (pSpark, this.transform.position, this.transform.rotation);
		fAllowToMove = false;
		rb.isKinematic = false;
		rb.velocity = Vector3.zero;
		rb.AddForce (-this.transform.right * 10f,ForceMode2D.Impulse);
		yield return new WaitForSeconds (0.3f);
		SnapToGrid ();
	}



	/// <summary>
	/// Solid contacts stop the push. Bombs are destroyed here and then handled the same way as the
	/// trigger case.
	/// </summary>
	void OnCollisionEnter2D(Collision2D other){
		if (other.gameObject.CompareTag ("wall") || other.gameObject.CompareTag ("brick") || other.gameObject.CompareTag ("gift")
		    || other.gameObject.CompareTag ("bluePill") || other.gameObject.CompareTag ("chili") || other.gameObject.CompareTag ("heart")) {
			SnapToGrid ();
		} else if (other.gameObject.CompareTag ("bomb")) {
			Destroy (other.gameObject);
			DoBombCollision ();
		} else if (other.gameObject.CompareTag ("mainPlayer")) {
			StartCoroutine (DoMainPlayerCollision ());
		} else if (other.gameObject.CompareTag ("bug")) {
			StartCoroutine (DoBugCollision ());
		} 
	}
		
	/// <summary>
	/// Leaving a trigger tagged tip leads to ForkMissed, which scores 20 through mainGameSolo half
	/// a second later, whatever the mode flag.
	/// </summary>
	void OnTriggerExit2D(Collider2D other){
		
		if (other.gameObject.CompareTag ("tip")) {

			StartCoroutine (ForkMissed (other.transform.position));
		} 
	}
		

	/// <summary>
	/// If this piece is destroyed during the wait, Unity stops the coroutine along with it, so a
	/// piece that dies within that half second gets no points.
	/// </summary>
	IEnumerator ForkMissed(Vector3 forkPos){
		yield return new WaitForSeconds (0.5f);

		// The points text is placed on the fork's cell, rounded to whole units with z 0.
		Vector3 tPos = new Vector3 (Mathf.Round(forkPos.x),Mathf.Round(forkPos.y),0);

		GameObject pointsText = Instantiate (pointsTextPref, tPos, Quaternion.Euler(0,0,0)) as GameObject;

		mainGameSolo.Get ().AddToScore (20);

		anim.SetTrigger ("isInLove");

		GameObject.Find ("coinSound").GetComponent<AudioSource> ().Play ();
	}



	/// <summary>
	/// Dispatches on the tag of the overlapping collider. Destroy takes effect at the end of the
	/// frame, so branches that destroy the other object can still read its transform afterwards.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){

		if (other.gameObject.CompareTag ("body")) {

			// Skips any object whose parent has this object's name, which includes other clones of
			// the same prefab, so teammates never feed each other. It also skips invincible pieces
			// and pieces with cntGrow below 1.
			if (other.transform.parent.name != this.gameObject.name && other.transform.parent.GetComponent<mainPlayer> ().cntGrow >= 1 && !other.transform.parent.GetComponent<mainPlayer>().invincible) {
				Grow (1);
			}

		} else if (other.gameObject.CompareTag ("boca")) {

			// Same name check as above: only a boca from a differently named piece shrinks this
			// one. The biter is passed along so Shrink can play its isInLove trigger.
			if (other.transform.parent.name != this.gameObject.name) {

				if (!invincible) {
					Shrink (1, other.transform.parent.gameObject);
					DoShrinkInteraction ();
				} else {
					GameObject.Find ("wrongSound").GetComponent<AudioSource> ().Play ();
				}


			} 

		} else if (other.gameObject.CompareTag ("horn")) {

			// A horn costs 5 size at once. At cntGrow 6 or less that is fatal, because Shrink
			// destroys the piece when the result would be 1 or less.
			if (!invincible) {
				Shrink (5, null);

				DoShrinkInteraction ();

				StartCoroutine (DoHornCollision ());

				// The horn's parent is read as a bug and told to play its attack face.
				other.transform.parent.GetComponent<bug> ().DoAtackFace ();
			} else {
				GameObject.Find ("wrongSound").GetComponent<AudioSource> ().Play ();
			}

		} else if (other.gameObject.CompareTag ("brick")) {

			// Eating a brick, a gift or a bug grows this piece by one and passes this object to
			// the eaten object's Shrink.
			Grow (1);

			other.GetComponent<brick> ().Shrink (this.gameObject);

			Instantiate (pSpark, other.transform.position, this.transform.rotation);


			other.transform.Find ("sprite").GetComponent<Animation> ().Stop ("shakeBrick");
			other.transform.Find ("sprite").GetComponent<Animation> ().Play ("shakeBrick");

		} else if (other.gameObject.CompareTag ("gift")) {

			Grow (1);

			other.GetComponent<giftBox> ().Shrink (this.gameObject);

			Instantiate (pSpark, other.transform.position, this.transform.rotation);

			other.transform.Find ("sprite").GetComponent<Animation> ().Stop ("shakeBrick");
			other.transform.Find ("sprite").GetComponent<Animation> ().Play ("shakeBrick");

		} else if (other.gameObject.CompareTag ("bug")) {

			Grow (1);

			other.GetComponent<bug> ().Shrink (this.gameObject,isPlayerLevel,isPlayerSolo);

			other.transform.Find ("body").GetComponent<Animation> ().Stop ("shakeBody");
			other.transform.Find ("body").GetComponent<Animation> ().Play ("shakeBody");

			Instantiate (pSpark, other.transform.position, this.transform.rotation);

		} else if (other.gameObject.CompareTag ("bluePill")) {

			// Pickups are destroyed first, but their position is still readable for the puff
			// because Destroy is deferred.
			Destroy (other.gameObject);

			Instantiate (prefPuff, other.transform.position, other.transform.rotation);

			DoBluePillCollision ();

		} else if (other.gameObject.CompareTag ("chili")) {

			Destroy (other.gameObject);

			Instantiate (prefPuff, other.transform.position, other.transform.rotation);

			DoChiliCollision ();

		} else if (other.gameObject.CompareTag ("heart")) {

			Instantiate (pSpark, other.transform.position, this.transform.rotation);

			PlayPickUpSound ();

			// Counts every object tagged mainPlayer, this one included. In Versus the count is
			// also split by name into team one and everything else.
			GameObject[] playersArray = GameObject.FindGameObjectsWithTag ("mainPlayer");
			int lenght=playersArray.Length;

			int lenght_P1 = 0;
			int lenght_P2 = 0;

			if (isPlayerVs) {

				foreach(GameObject player in playersArray){
					if ("mainPlayerVs1(Clone)" == player.name) {
						lenght_P1 += 1;
					} else {
						lenght_P2 += 1;
					}
				}
					
			}

			Debug.Log ("p1lenght: " + lenght_P1);

			// A heart adds a copy only while the relevant count is below 3. In Versus with team
			// one at 2 and team two at 3, a team-one pickup spawns a third piece, while a team-two
			// pickup only makes a puff. Solo and level compare the total count instead.
			if (isPlayerSolo == true && lenght < 3) {

				// The copy is loaded from Resources by path and starts on the heart's cell. Its
				// initialRot takes this piece's z angle so StartSpawnAnim picks the matching
				// direction.
				GameObject gheart1 = Instantiate (Resources.Load ("Prefabs/mainPlayerSolo", typeof(GameObject)) as GameObject, other.transform.position, this.transform.rotation) as GameObject;
				GameObject.Find ("boostSound").GetComponent<AudioSource> ().PlayDelayed(0.3f);
				gheart1.GetComponent<mainPlayerSolo> ().initialRot = this.transform.localEulerAngles.z;

			} else if (isPlayerLevel == true && lenght < 3) {

				GameObject gheart2 = Instantiate (Resources.Load ("Prefabs/mainPlayerLevel", typeof(GameObject)) as GameObject, other.transform.position, this.transform.rotation) as GameObject;
				GameObject.Find ("boostSound").GetComponent<AudioSource> ().PlayDelayed(0.3f);
				gheart2.GetComponent<mainPlayerLevel> ().initialRot = this.transform.localEulerAngles.z;

			} else if (this.gameObject.name == "mainPlayerVs1(Clone)" && lenght_P1 < 3) {

				GameObject gheart3 = Instantiate (Resources.Load ("Prefabs/mainPlayerVs1", typeof(GameObject)) as GameObject, other.transform.position, this.transform.rotation) as GameObject;
				GameObject.Find ("boostSound").GetComponent<AudioSource> ().PlayDelayed(0.3f);
				gheart3.GetComponent<mainPlayerVs> ().initialRot = this.transform.localEulerAngles.z; 

				Debug.Log ("p1lenght_b: " + lenght_P1);

			}else if (this.gameObject.name == "mainPlayerVs2(Clone)" && lenght_P2 < 3) {

				GameObject gheart3 = Instantiate (Resources.Load ("Prefabs/mainPlayerVs2", typeof(GameObject)) as GameObject, other.transform.position, this.transform.rotation) as GameObject;
				GameObject.Find ("boostSound").GetComponent<AudioSource> ().PlayDelayed(0.3f);
				gheart3.GetComponent<mainPlayerVs> ().initialRot = this.transform.localEulerAngles.z; 

			}else {
				Instantiate (prefPuff, other.transform.position, this.transform.rotation);
			}

			// The heart is removed whether or not a copy was made.
			Destroy (other.gameObject);

		} else if (other.gameObject.CompareTag ("poop")) {

			// The piece is moved onto the poop's cell before SteppedOnPoop snaps it, so it stops
			// on that cell rather than where it touched.
			Instantiate (prefSplat, other.transform.position, other.transform.rotation);
			Vector3 savePos = other.transform.position;
			Destroy (other.gameObject);
			this.transform.position = savePos;
			StartCoroutine (SteppedOnPoop ());

		} else if (other.gameObject.CompareTag ("bomb")) {

			Destroy (other.gameObject);

			DoBombCollision ();

		} else if (other.gameObject.CompareTag ("fork")) {
			DoForkCollision ();
		} else if (other.gameObject.CompareTag ("flame")) {

			// Bug flames always hurt. In Versus only a flame fired by the other team does, and a
			// flame that hurts is destroyed here. Other flames pass through untouched, and flames
			// from solo or level pieces have no branch.
			if (other.GetComponent<flame> ().isBug) {
				
				DoFlameCollision ();

				Destroy (other.gameObject);

			} else if (isPlayerVs) {

				if (this.gameObject.name == "mainPlayerVs1(Clone)") {

					if (other.GetComponent<flame> ().isP2) {

						DoFlameCollision ();

						Destroy (other.gameObject);
					}

				} else {

					if (other.GetComponent<flame> ().isP1) {

						DoFlameCollision ();
						Destroy (other.gameObject);
					}
				}

			}

		}
	}

	/// <summary>
	/// Starts or restarts the 10-second invincibility, then replaces any attached strongParticles
	/// clone with a fresh one parented to this piece.
	/// </summary>
	public void DoBluePillCollision(){
	
		PlayPickUpSound ();

		if (coroutineSetVincible != null) {
			StopCoroutine (coroutineSetVincible);
		}
		coroutineSetVincible = StartCoroutine (SetVincible ());

		invincible = true;

		PlaySoundInvincible ();

		// The child is found by its instance name, which Instantiate forms by adding "(Clone)" to
		// the prefab name, so this only matches a prefab named strongParticles.
		if (transform.Find ("strongParticles(Clone)")!=null) {
			Destroy (transform.Find ("strongParticles(Clone)").gameObject);
		}

		gStrongParticles = Instantiate (pStrongParticles, transform.position, transform.rotation) as GameObject;
		gStrongParticles.transform.parent = transform;
		// The local scale of 6 is set after parenting, so it is relative to the piece's own scale.
		gStrongParticles.transform.localScale = new Vector3 (6, 6, 6);
	}

	/// <summary>
	/// Same pattern as the blue pill, applied to the 10-second fire power-up and its fireParticles
	/// child.
	/// </summary>
	public void DoChiliCollision(){

		PlayPickUpSound ();

		if (coroutineStopFire != null) {
			StopCoroutine (coroutineStopFire);
		}

		coroutineStopFire = StartCoroutine (StopFire ());

		fAbleToFire = true;

		PlaySoundAbleToFire ();

		if (transform.Find ("fireParticles(Clone)")!=null) {
			Destroy (transform.Find ("fireParticles(Clone)").gameObject);
		}
		gFireParticles = Instantiate (pFireParticles, transform.position, transform.rotation) as GameObject;
		gFireParticles.transform.parent = transform;
		gFireParticles.transform.localScale = new Vector3 (6, 6, 6);
	}
		
	/// <summary>
	/// Spawn sequence started from Start. After the zero-second yield, movement and biting are held
	/// off for half a second while the renderers and the body collider are turned on.
	/// </summary>
	public IEnumerator StartSpawnAnim(){
		
		yield return new WaitForSeconds (0);

		StartCoroutine (StopMeAmoment (.5f));

		transform.Find ("glow").GetComponent<SpriteRenderer> ().enabled = true;
		transform.Find ("body").GetComponent<BoxCollider2D> ().enabled = true;
		transform.Find ("body").GetComponent<SpriteRenderer> ().enabled = true;
		transform.Find ("accesso").GetComponent<SpriteRenderer> ().enabled = true;

		// Accessories tagged ojosAc take the place of the ojos, so the ojos renderer stays off for
		// them.
		if (transform.Find ("accesso").tag != "ojosAc") {
			transform.Find ("ojos").GetComponent<SpriteRenderer> ().enabled = true;
		}
		transform.Find ("boca").GetComponent<SpriteRenderer> ().enabled = true;

		// The copied angle can be read back a little off, so it is rounded to whole degrees first.
		initialRot = Mathf.Round (initialRot) % 360;
		// Rounding before % 360 maps readings like 359.6 to 360 and then 0, and 269.99 to 270.
		// Vertical headings pick a side by x above 5 and horizontal ones by y above 3. C# % keeps
		// the sign, so -90 stays -90, and any value other than 0, 90, 180 or 270 plays no spawn
		// animation.
		if (initialRot == 90) {
			if (transform.position.x > 5f) {//right
				GetComponent<Animation> ().Play ("spawned_right_top");
			} else {//left
				GetComponent<Animation> ().Play ("spawned_left_top");
			}
		} else if (initialRot == 270) {
			if (transform.position.x > 5f) {//right
				GetComponent<Animation> ().Play ("spawned_right_bottom");
			} else {//left
				GetComponent<Animation> ().Play ("spawned_left_bottom");
			}
		} else if (initialRot == 180) {
			if (transform.position.y > 3f) {//top
				GetComponent<Animation> ().Play ("spawned_top_left");
			} else {//bottom
				GetComponent<Animation> ().Play ("spawned_bottom_left");
			}
		} else if (initialRot == 0) {
			if (transform.position.y > 3f) {//top
				GetComponent<Animation> ().Play ("spawned_top_right");
			} else {//bottom
				GetComponent<Animation> ().Play ("spawned_bottom_right");
			}
		}


		// The second Versus piece plays spawnedPlayer2 while no match is active. Animation.Play
		// stops other animations in the same layer by default, so this replaces the directional
		// spawn animation.
		if (this.gameObject.name == "mainPlayerVs2(Clone)" && mainGameVersus.Get ().fPartidaActiva == false) {
			GetComponent<Animation> ().Play ("spawnedPlayer2");
		}

	}

	/// <summary>
	/// After 2 seconds, and only in Versus, forwards to mainGameVersus.MenuIn.
	/// </summary>
	IEnumerator MenuIn(){
		yield return new WaitForSeconds (2);

		if (isPlayerVs) {
			mainGameVersus.Get ().MenuIn ();
		}

	}

	/// <summary>
	/// Waits 10 seconds, clears invincibility and removes the particle child if it is still there.
	/// DoBluePillCollision stops an earlier run before starting a new one, so only the latest
	/// pickup's timer ends the effect.
	/// </summary>
	public IEnumerator SetVincible(){
		yield return new WaitForSeconds (10f);
		invincible=false;

		if (transform.Find ("strongParticles(Clone)")!=null) {
			Destroy (transform.Find ("strongParticles(Clone)").gameObject);
		}
	}

	/// <summary>
	/// Same ten-second pattern for the fire power-up and its fireParticles child.
	/// </summary>
	public IEnumerator StopFire(){
		yield return new WaitForSeconds (10f);
		fAbleToFire = false;

		if (transform.Find ("fireParticles(Clone)")!=null) {
			Destroy (transform.Find ("fireParticles(Clone)").gameObject);
		}
	}

	/// <summary>
	/// Maps a skin index n from 0 to 41 to the sprite comida_n in sharedGameData.dictSprites. An
	/// index outside that range leaves spriteTem at the last skin this piece used, or null if there
	/// was none.
	/// </summary>
	public void Skin(int n){

		switch (n) {
		case 0:			
			spriteTem = sharedGameData.dictSprites ["comida_0"];      
			break;
		case 1:
			spriteTem = sharedGameData.dictSprites ["comida_1"]; 
			break;
		case 2:			
			spriteTem = sharedGameData.dictSprites ["comida_2"]; 
			break;
		case 3:
			spriteTem = sharedGameData.dictSprites ["comida_3"]; 
			break;
		case 4:		
			spriteTem = sharedGameData.dictSprites ["comida_4"]; 
			break;
		case 5:
			spriteTem = sharedGameData.dictSprites ["comida_5"]; 
			break;
		case 6:			
			spriteTem = sharedGameData.dictSprites ["comida_6"]; 
			break;
		case 7:
			spriteTem = sharedGameData.dictSprites ["comida_7"]; 
			break;
		case 8:			
			spriteTem = sharedGameData.dictSprites ["comida_8"]; 
			break;
		case 9:
			spriteTem = sharedGameData.dictSprites ["comida_9"]; 
			break;
		case 10:
			spriteTem = sharedGameData.dictSprites ["comida_10"]; 
			break;
		case 11:
			spriteTem = sharedGameData.dictSprites ["comida_11"]; 
			break;
		case 12:
			spriteTem = sharedGameData.dictSprites ["comida_12"]; 
			break;
		case 13:
			spriteTem = sharedGameData.dictSprites ["comida_13"]; 
			break;
		case 14:
			spriteTem = sharedGameData.dictSprites ["comida_14"]; 
			break;
		case 15:
			spriteTem = sharedGameData.dictSprites ["comida_15"]; 
			break;
		case 16:
			spriteTem = sharedGameData.dictSprites ["comida_16"]; 
			break;
		case 17:
			spriteTem = sharedGameData.dictSprites ["comida_17"]; 
			break;
		case 18:
			spriteTem = sharedGameData.dictSprites ["comida_18"]; 
			break;
		case 19:
			spriteTem = sharedGameData.dictSprites ["comida_19"]; 
			break;
		case 20:
			spriteTem = sharedGameData.dictSprites ["comida_20"]; 
			break;
		case 21:
			spriteTem = sharedGameData.dictSprites ["comida_21"]; 
			break;
		case 22:
			spriteTem = sharedGameData.dictSprites ["comida_22"]; 
			break;
		case 23:
			spriteTem = sharedGameData.dictSprites ["comida_23"]; 
			break;
		case 24:
			spriteTem = sharedGameData.dictSprites ["comida_24"]; 
			break;
		case 25:
			spriteTem = sharedGameData.dictSprites ["comida_25"]; 
			break;
		case 26:
			spriteTem = sharedGameData.dictSprites ["comida_26"]; 
			break;
		case 27:
			spriteTem = sharedGameData.dictSprites ["comida_27"]; 
			break;
		case 28:
			spriteTem = sharedGameData.dictSprites ["comida_28"]; 
			break;
		case 29:
			spriteTem = sharedGameData.dictSprites ["comida_29"]; 
			break;
		case 30:
			spriteTem = sharedGameData.dictSprites ["comida_30"]; 
			break;
		case 31:
			spriteTem = sharedGameData.dictSprites ["comida_31"]; 
			break;
		case 32:
			spriteTem = sharedGameData.dictSprites ["comida_32"]; 
			break;
		case 33:
			spriteTem = sharedGameData.dictSprites ["comida_33"]; 
			break;
		case 34:
			spriteTem = sharedGameData.dictSprites ["comida_34"]; 
			break;
		case 35:
			spriteTem = sharedGameData.dictSprites ["comida_35"]; 
			break;
		case 36:
			spriteTem = sharedGameData.dictSprites ["comida_36"]; 
			break;
		case 37:
			spriteTem = sharedGameData.dictSprites ["comida_37"]; 
			break;
		case 38:
			spriteTem = sharedGameData.dictSprites ["comida_38"]; 
			break;
		case 39:
			spriteTem = sharedGameData.dictSprites ["comida_39"]; 
			break;
		case 40:
			spriteTem = sharedGameData.dictSprites ["comida_40"]; 
			break;		
		case 41:
			spriteTem = sharedGameData.dictSprites ["comida_41"]; 
			break;		
		}
			
		// The body sprite is set in every mode, but the HUD icon only for the two named Versus
		// pieces and for solo.
		transform.Find ("body").GetComponent<SpriteRenderer> ().sprite = spriteTem; 

		if (this.gameObject.name == "mainPlayerVs1(Clone)") {
			GameObject.Find ("p1icon").GetComponent<Image> ().sprite = spriteTem;
		} else if (this.gameObject.name == "mainPlayerVs2(Clone)") {
			GameObject.Find ("p2icon").GetComponent<Image> ().sprite = spriteTem;
		} else if (isPlayerSolo) {
			GameObject.Find ("p1icon").GetComponent<Image> ().sprite = spriteTem;
		}

		// Both p1icon and p2icon are shaken on every call, so both must exist in the scene even in
		// solo.
		GameObject.Find ("p1icon").GetComponent<Animation> ().Play ("shake");
		GameObject.Find ("p2icon").GetComponent<Animation> ().Play ("shake");

	}

	/// <summary>
	/// Bomb hit: the sound, puff and camera shake always happen. Without invincibility the piece
	/// reports a lost heart and is destroyed; with it, the piece just snaps to the grid.
	/// </summary>
	void DoBombCollision(){
		
		DoBombSound ();

		Instantiate (prefPuff, this.transform.position, this.transform.rotation);
		Camera.main.GetComponent<camera> ().ShakeCamera ();

		if (!invincible) {//gameover

			Instantiate (prefBlood, this.transform.position, this.transform.rotation);
			Instantiate (prefGhost, this.transform.position, this.transform.rotation);

			Instantiate (prefExplotion, this.transform.position, this.transform.rotation);

			// Each mode reports the loss to its own manager, and Versus also passes the name so
			// the right team loses.
			if (isPlayerSolo) {
				mainGameSolo.Get ().DoLoseHeartLogic ();
			} else if (isPlayerLevel) {
				mainGameLevel.Get ().DoLoseHeartLogic ();
			} else if (isPlayerVs) {
				mainGameVersus.Get ().DoLoseHeartLogic (this.gameObject.name);
			}

				Destroy (this.gameObject);
		} else {
			SnapToGrid ();
		}
	}

	/// <summary>
	/// Same outcome as a bomb hit, but with the fork sound instead of a random bomb sound.
	/// </summary>
	void DoForkCollision(){

		GameObject.Find ("forkSound").GetComponent<AudioSource> ().Play ();

		Instantiate (prefPuff, this.transform.position, this.transform.rotation);
		Camera.main.GetComponent<camera> ().ShakeCamera ();

		if (!invincible) {//gameover

			Instantiate (prefBlood, this.transform.position, this.transform.rotation);
			Instantiate (prefGhost, this.transform.position, this.transform.rotation);

			Instantiate (prefExplotion, this.transform.position, this.transform.rotation);

			if (isPlayerSolo) {
				mainGameSolo.Get ().DoLoseHeartLogic ();
			} else if (isPlayerLevel) {
				mainGameLevel.Get ().DoLoseHeartLogic ();
			} else if (isPlayerVs) {
				mainGameVersus.Get ().DoLoseHeartLogic (this.gameObject.name);
			}

				Destroy (this.gameObject);
		} else {
			SnapToGrid ();
		}
	}

	/// <summary>
	/// Same outcome as a bomb hit, used for flames from a bug or from the opposing Versus team.
	/// </summary>
	void DoFlameCollision(){
		
		DoBombSound ();

		Instantiate (prefPuff, this.transform.position, this.transform.rotation);
		Camera.main.GetComponent<camera> ().ShakeCamera ();

		if (!invincible) {//gameover

			Instantiate (prefBlood, this.transform.position, this.transform.rotation);
			Instantiate (prefGhost, this.transform.position, this.transform.rotation);

			Instantiate (prefExplotion, this.transform.position, this.transform.rotation);

			if (isPlayerSolo) {
				mainGameSolo.Get ().DoLoseHeartLogic ();
			} else if (isPlayerLevel) {
				mainGameLevel.Get ().DoLoseHeartLogic ();	
			} else if (isPlayerVs) {
				mainGameVersus.Get ().DoLoseHeartLogic (this.gameObject.name);
			}

				Destroy (this.gameObject);
		} else {
			SnapToGrid ();
		}
	}

	/// <summary>
	/// The cap is tested before adding, so with steps of 1 the size stops at 50. At 50 a call
	/// changes nothing but still updates the text and plays the grow sound and the caption
	/// animation.
	/// </summary>
	public void Grow(float amount){
		
		if (cntGrow < maxSize) {
			cntGrow += amount;
		}
		// GetComponentInChildren returns the first TextMesh on this object or its children, and
		// that one is written as the caption.
		this.GetComponentInChildren<TextMesh> ().text = cntGrow.ToString ();

		GameObject.Find ("growSound").GetComponent<AudioSource> ().Play ();

		transform.Find ("sizeCaption").GetComponent<Animation> ().Play ();

	}

	/// <summary>
	/// Subtracts only if the result stays above 1; otherwise the piece dies. A piece at cntGrow 3
	/// that is bitten once drops to 2, and a second bite (2 - 1 = 1) destroys it, so a shrink never
	/// leaves the size at 1.
	/// </summary>
	public void Shrink(float amount, GameObject other){
		if (cntGrow-amount > 1) {
			cntGrow -= amount ;
			this.GetComponentInChildren<TextMesh> ().text = cntGrow.ToString ();
		} else {

			Camera.main.GetComponent<camera> ().ShakeCamera ();

			Instantiate (prefBlood, this.transform.position, this.transform.rotation);
			Instantiate (prefGhost, this.transform.position, this.transform.rotation);

			Instantiate (prefExplotion, this.transform.position, this.transform.rotation);

			if (isPlayerSolo) {
				mainGameSolo.Get ().DoLoseHeartLogic ();
			} else if (isPlayerLevel) {
				mainGameLevel.Get ().DoLoseHeartLogic ();	
			} else if (isPlayerVs) {
				mainGameVersus.Get ().DoLoseHeartLogic (this.gameObject.name);
			}

				// Destroy takes effect at the end of the frame, so the biter's isInLove trigger
				// below still runs. other is null for horn hits.
				Destroy (this.gameObject);
			if (other != null) {
				other.GetComponent<mainPlayer> ().anim.SetTrigger ("isInLove");
			}
		}
	}

	/// <summary>
	/// Reaction to being bitten or hit by a horn: restarts the body shake, plays the shrink sound
	/// and sets the isSad trigger.
	/// </summary>
	public void DoShrinkInteraction(){
		transform.Find ("body").GetComponent<Animation> ().Stop ("shakeBody");
		transform.Find ("body").GetComponent<Animation> ().Play ("shakeBody");

		GameObject.Find ("shrinkSound").GetComponent<AudioSource>().Play ();

		anim.SetTrigger ("isSad");
	}

	public void AumentarKills(){
		cntKills++;
	}

	public void PlayPickUpSound(){
		GameObject.Find ("pickSound").GetComponent<AudioSource> ().Play ();
	}

	/// <summary>
	/// Loads the fire clip from Resources on each call and plays it as a one-shot on timerSound's
	/// AudioSource, so it overlaps whatever that source is already playing.
	/// </summary>
	public void PlaySoundAbleToFire(){
		
		AudioClip soundSt = (AudioClip)Resources.Load ("sounds/fire", typeof(AudioClip));
		GameObject.Find ("timerSound").GetComponent<AudioSource> ().PlayOneShot (soundSt);  
	}
		
	public void PlaySoundMuerde(){
		GameObject.Find ("muerdeSound").GetComponent<AudioSource> ().Play ();  
	}

	public void PlaySoundWrong(){
		GameObject.Find ("wrongSound").GetComponent<AudioSource> ().Play ();  
	}

	public void PlaySoundFork(){
		GameObject.Find ("forkSound").GetComponent<AudioSource> ().Play ();
	}

	public void PlaySoundInvincible(){
		GameObject.Find ("invincibleSound").GetComponent<AudioSource> ().Play ();  
	}

	public void PlaySoundFaster(){
		GameObject.Find ("fasterSound").GetComponent<AudioSource> ().Play ();  
	}

	public void PlaySoundStronger(){
		GameObject.Find ("strongerSound").GetComponent<AudioSource> ().Play ();  
	}	

	/// <summary>
	/// -1 clears the accessory. Ids 4, 5 and 27 hide the eyes, and also tag it "ojosAc" so
	/// the spawn animation does not show the eyes again. Id 16 reorders the mouth and eyes so they
	/// draw around it.
	/// </summary>
	public void AddSelectedAccessory(int iA){

		// The accesso child's rotation is reset first, and each id then sets its own sprite,
		// position, scale, tag and sorting.
		GameObject accessoire = transform.Find ("accesso").gameObject;		
		accessoire.transform.localEulerAngles = new Vector3 (0, 0, 0);

		Sprite accSprite = new Sprite();


		// An id with no case leaves accSprite as the new Sprite made above, with position, scale,
		// tag and sorting kept from before. Case -1 also keeps those values and does not re-enable
		// the ojos.
		switch (iA) {
		case (-1):
			accSprite = null;
			accessoire.transform.tag = "cuerpoAc";
			break;
		case (0):
			accSprite = sharedGameData.dictSpritesAc ["a_0"];
			accessoire.transform.localPosition = new Vector2 (0.33f, .65f);
			accessoire.transform.localScale = new Vector2 (4f, 4f);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="bodies";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=0;
			break;
		case (1):
			accSprite = sharedGameData.dictSpritesAc ["a_1"];
			accessoire.transform.localPosition = new Vector2 (0.23f, .74f);
			accessoire.transform.localScale = new Vector2 (4, 4);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="bodies";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=1;
			break;
		case (2):
			accSprite = sharedGameData.dictSpritesAc ["a_2"];
			accessoire.transform.localPosition = new Vector2 (0.205f, .57f);
			accessoire.transform.localScale = new Vector2 (2f, 3f);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="bodies";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=1;
			break;
		case (3):
			accSprite = sharedGameData.dictSpritesAc ["a_3"];
			accessoire.transform.localPosition = new Vector2 (0f, .68f);
			accessoire.transform.localScale = new Vector2 (4.5f, 4.5f);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="bodies";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=1;
			break;
		case (4):
			accSprite = sharedGameData.dictSpritesAc ["a_4"];
			transform.Find ("ojos").GetComponent<SpriteRenderer> ().enabled = false;
			accessoire.transform.localPosition = new Vector2 (0.16f, .37f);
			accessoire.transform.localScale = new Vector2 (2.5f, 3f);
			accessoire.transform.tag = "ojosAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="faces";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=2;
			break;
		case (5):
			accSprite = sharedGameData.dictSpritesAc ["a_5"];
			transform.Find ("ojos").GetComponent<SpriteRenderer> ().enabled = false;
			accessoire.transform.localPosition = new Vector2 (0.16f, .37f);
			accessoire.transform.localScale = new Vector2 (3f, 4f);
			accessoire.transform.tag = "ojosAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="faces";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=2;
			break;
		case (6):
			accSprite = sharedGameData.dictSpritesAc ["a_6"];
			accessoire.transform.localPosition = new Vector2 (0.19f, .58f);
			accessoire.transform.localScale = new Vector2 (4f, 4f);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="bodies";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=1;
			break;
		case (7):
			accSprite = sharedGameData.dictSpritesAc ["a_7"];
			accessoire.transform.localPosition = new Vector2 (0f, .56f);
			accessoire.transform.localScale = new Vector2 (3f, 3f);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="bodies";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=1;
			break;			
		case (8):
			accSprite = sharedGameData.dictSpritesAc ["a_8"];
			accessoire.transform.localPosition = new Vector2 (0f, .45f);
			accessoire.transform.localScale = new Vector2 (4f, 4f);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="bodies";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=1;
			break;	
		case (9):
			accSprite = sharedGameData.dictSpritesAc ["a_9"];
			accessoire.transform.localPosition = new Vector2 (0.04f, .53f);
			accessoire.transform.localScale = new Vector2 (3f, 3f);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="bodies";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=1;
			break;
		case (10):
			accSprite = sharedGameData.dictSpritesAc ["a_10"];
			accessoire.transform.localPosition = new Vector2 (0.25f, .53f);
			accessoire.transform.localScale = new Vector2 (3f, 3f);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="bodies";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=1;
			break;
		case (11):
			accSprite = sharedGameData.dictSpritesAc ["a_11"];
			accessoire.transform.localPosition = new Vector2 (0.23f, .58f);
			accessoire.transform.localScale = new Vector2 (2f, 2f);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="bodies";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=1;
			break;
		case (12):
			accSprite = sharedGameData.dictSpritesAc ["a_12"];
			accessoire.transform.localPosition = new Vector2 (0.24f, .6f);
			accessoire.transform.localScale = new Vector2 (2f, 2f);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="bodies";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=1;
			break;
		case (13):
			accSprite = sharedGameData.dictSpritesAc ["a_13"];
			accessoire.transform.localPosition = new Vector2 (0.23f, .55f);
			accessoire.transform.localScale = new Vector2 (2f, 2f);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="bodies";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=1;
			break;
		case (14):
			accSprite = sharedGameData.dictSpritesAc ["a_14"];
			accessoire.transform.localPosition = new Vector2 (0.05f, .45f);
			accessoire.transform.localScale = new Vector2 (2f, 2f);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="faces";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=2;
			break;
		case (15):
			accSprite = sharedGameData.dictSpritesAc ["a_15"];
			accessoire.transform.localPosition = new Vector2 (0.12f, -.29f);
			accessoire.transform.localScale = new Vector2 (2f, 2f);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="bodies";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=1;
			break;
		case (16):
			transform.Find ("boca").GetComponent<SpriteRenderer>().sortingOrder=0;
			transform.Find ("ojos").GetComponent<SpriteRenderer>().sortingOrder=3;
			accSprite = sharedGameData.dictSpritesAc ["a_16"];
			accessoire.transform.localPosition = new Vector2 (0.235f, .36f);
			accessoire.transform.localScale = new Vector2 (4f, 4f);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="faces";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=1;
			break;
		case (17):
			accSprite = sharedGameData.dictSpritesAc ["a_17"];
			accessoire.transform.localPosition = new Vector2 (0.16f, -.36f);
			accessoire.transform.localScale = new Vector2 (2f, 2f);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="bodies";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=1;
			break;
		case (18):
			accSprite = sharedGameData.dictSpritesAc ["a_18"];
			accessoire.transform.localPosition = new Vector2 (0.06f, .57f);
			accessoire.transform.localScale = new Vector2 (3f, 3f);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="bodies";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=1;
			break;
		case (19):
			accSprite = sharedGameData.dictSpritesAc ["a_19"];
			accessoire.transform.localPosition = new Vector2 (0.236f, .57f);
			accessoire.transform.localScale = new Vector2 (3f, 3f);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="bodies";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=1;
			break;
		case (20):
			accSprite = sharedGameData.dictSpritesAc ["a_20"];
			accessoire.transform.localPosition = new Vector2 (0.247f, .555f);
			accessoire.transform.localScale = new Vector2 (3f, 3f);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="bodies";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=1;
			break;
		case (21):
			accSprite = sharedGameData.dictSpritesAc ["a_21"];
			accessoire.transform.localPosition = new Vector2 (0.236f, .499f);
			accessoire.transform.localScale = new Vector2 (3f, 3f);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="bodies";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=1;
			break;
		case (22):
			accSprite = sharedGameData.dictSpritesAc ["a_22"];
			accessoire.transform.localPosition = new Vector2 (0.06f, .422f);
			accessoire.transform.localScale = new Vector2 (3f, 3f);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="bodies";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=1;
			break;
		case (23):
			accSprite = sharedGameData.dictSpritesAc ["a_23"];
			accessoire.transform.localPosition = new Vector2 (0.233f, .636f);
			accessoire.transform.localScale = new Vector2 (3f, 3f);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="bodies";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=1;
			break;
		case (24):
			accSprite = sharedGameData.dictSpritesAc ["a_24"];
			accessoire.transform.localPosition = new Vector2 (0.239f, .57f);
			accessoire.transform.localScale = new Vector2 (3f, 3f);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="bodies";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=1;
			break;
		case (25):
			accSprite = sharedGameData.dictSpritesAc ["a_25"];
			accessoire.transform.localPosition = new Vector2 (0.236f, .594f);
			accessoire.transform.localScale = new Vector2 (3f, 3f);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="bodies";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=1;
			break;
		case (26):
			accSprite = sharedGameData.dictSpritesAc ["a_26"];
			accessoire.transform.localPosition = new Vector2 (0.219f, .187f);
			accessoire.transform.localScale = new Vector2 (3f, 3f);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="faces";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=4;
			break;
		case (27):
			accSprite = sharedGameData.dictSpritesAc ["a_27"];
			transform.Find ("ojos").GetComponent<SpriteRenderer> ().enabled = false;
			accessoire.transform.localPosition = new Vector2 (0.256f, .301f);
			accessoire.transform.localScale = new Vector2 (4.5f, 4.5f);
			accessoire.transform.tag = "ojosAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="faces";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=4;
			break;
		case (28):
			accSprite = sharedGameData.dictSpritesAc ["a_28"];
			accessoire.transform.localPosition = new Vector2 (0.243f, .497f);
			accessoire.transform.localScale = new Vector2 (3f, 3f);
			accessoire.transform.tag = "cuerpoAc";
			accessoire.GetComponent<SpriteRenderer>().sortingLayerName="bodies";
			accessoire.GetComponent<SpriteRenderer>().sortingOrder=1;
			break;
		}
		// The sprite is applied after the switch, so -1 assigns null and the accessory draws
		// nothing.
		transform.Find ("accesso").GetComponent<SpriteRenderer> ().sprite = accSprite;
	}

	/// <summary>
	/// Drops poop on the cell behind the heading: facing 90 puts it one below, 270 one above, 180
	/// one to the right and 0 one to the left. Any other rounded angle leaves poopPos at the
	/// origin.
	/// </summary>
	public void DoPoopNow(){
		Vector3 poopPos = new Vector3 ();

		if (Mathf.Round (this.transform.localEulerAngles.z) == 90) {
			poopPos = new Vector3 (this.transform.position.x, this.transform.position.y-1, this.transform.position.z);
		} else if (Mathf.Round (this.transform.localEulerAngles.z) == 270) {
			poopPos = new Vector3 (this.transform.position.x, this.transform.position.y+1, this.transform.position.z);
		} else if (Mathf.Round (this.transform.localEulerAngles.z) == 180) {
			poopPos = new Vector3 (this.transform.position.x+1, this.transform.position.y, this.transform.position.z);
		} else if (Mathf.Round (this.transform.localEulerAngles.z) == 0) {
			poopPos = new Vector3 (this.transform.position.x-1, this.transform.position.y, this.transform.position.z);
		}

		InstantiatePoop (poopPos);
	}

	/// <summary>
	/// The poop is rounded onto the grid with z 0. From (3.02, 4.98) facing 90, poopPos is (3.02,
	/// 3.98) and the poop lands at (3, 4).
	/// </summary>
	void InstantiatePoop(Vector3 pos){
		gPoop = Instantiate (pPoop, pos, this.transform.rotation) as GameObject;
		int myX = Mathf.RoundToInt (pos.x);
		int myY = Mathf.RoundToInt (pos.y);
		gPoop.transform.position = new Vector3 (myX, myY, 0);
	}


	/// <summary>
	/// Keeps the piece stuck for 2 seconds. fOnPoop is set before SnapToGrid so the snap does not
	/// reopen movement, and both flags are restored after the wait.
	/// </summary>
	public IEnumerator SteppedOnPoop(){
		fOnPoop = true;
		fAllowToMove = false;
		SnapToGrid ();
		GameObject.Find ("poopSound").GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds (2f);
		fOnPoop = false;
		fAllowToMove = true;
	}

	/// <summary>
	/// Holds movement and biting for waitTime seconds, then reopens both, regardless of what
	/// changed them in the meantime.
	/// </summary>
	public IEnumerator StopMeAmoment(float waitTime){
		fAllowToMove = false;
		fAllowToBite = false;
		yield return new WaitForSeconds (waitTime);
		fAllowToMove = true;
		fAllowToBite = true;
	}

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so 0, 1 or 2 pick one of three flame sounds
	/// with equal odds.
	/// </summary>
	public void DoFlameSound(){

		switch (Random.Range (0, 3)) {
		case (0):
			GameObject.Find ("flame1Sound").GetComponent<AudioSource> ().Play ();						
			break;
		case (1):
			GameObject.Find ("flame2Sound").GetComponent<AudioSource> ().Play ();
			break;
		case (2):
			GameObject.Find ("flame3Sound").GetComponent<AudioSource> ().Play ();
			break;
		}
	}

	/// <summary>
	/// Same pattern as the flame sounds, with four explosion sources, fireE1 to fireE4.
	/// </summary>
	public void DoBombSound(){

		switch (Random.Range (0, 4)) {
		case (0):
			GameObject.Find ("fireE1").GetComponent<AudioSource> ().Play ();						
			break;
		case (1):
			GameObject.Find ("fireE2").GetComponent<AudioSource> ().Play ();
			break;
		case (2):
			GameObject.Find ("fireE3").GetComponent<AudioSource> ().Play ();
			break;
		case (3):
			GameObject.Find ("fireE4").GetComponent<AudioSource> ().Play ();
			break;
		}

	}


	/// <summary>
	/// Adds one heart attractor for this piece and restacks all attractors of its team in a column.
	/// Versus team one stacks downward at x -1.4 from y = 4 minus the difference between player and
	/// attractor counts. Team two stacks upward at x 11.3 from y = 2 plus that difference. With 3
	/// pieces and 3 attractors on team one, the difference is 0, so they sit at y 4, 3 and 2.
	/// </summary>
	void DoHeartAttractorEffect(){
			
		if (isPlayerVs) {

			int lenghtP1 = 0;
			int lenghtP2 = 0;

			pikunikusArray = GameObject.FindGameObjectsWithTag ("mainPlayer");

			foreach(GameObject player in pikunikusArray){
				if ("mainPlayerVs1(Clone)" == player.name) {
					lenghtP1 += 1;
				} else {
					lenghtP2 += 1;
				}
			}

			if (this.gameObject.name == "mainPlayerVs1(Clone)") {

				// The new attractor is active at once, so the tag search below already includes
				// it.
				GameObject g1 = Instantiate (heartAttractor1Pref, this.transform.position, this.transform.rotation) as GameObject;

				heartAttractors1Array = GameObject.FindGameObjectsWithTag ("attractorP1");
				int newLenghtP1 = heartAttractors1Array.Length;
				int diffLengthP1 = lenghtP1 - newLenghtP1;
				float yP1 = 4f;
				yP1 -= diffLengthP1;

				foreach (GameObject attractorP1 in heartAttractors1Array) {

					attractorP1.transform.position = new Vector3 (-1.4f, yP1, 0);

					yP1--;
				}

			} else {
				GameObject g1 = Instantiate (heartAttractor2Pref, this.transform.position, this.transform.rotation) as GameObject;

				heartAttractors2Array = GameObject.FindGameObjectsWithTag ("attractorP2");
				int newLenghtP2 = heartAttractors2Array.Length;
				int diffLengthP2 = lenghtP2 - newLenghtP2;
				float yP2 = 2f;
				yP2 += diffLengthP2 * 1f;

				foreach (GameObject attractorP2 in heartAttractors2Array) {

					attractorP2.transform.position = new Vector3 (11.3f, yP2, 0);

					yP2++;
				}
			}

		} else {
			
			// Outside Versus, all pieces share one column counted against every mainPlayer object.
			// With 2 pieces but 3 attractors the difference is -1, so the column starts at y 5 and
			// runs 5, 4, 3.
			pikunikusArray = GameObject.FindGameObjectsWithTag ("mainPlayer");

			GameObject g1 = Instantiate (heartAttractor1Pref, this.transform.position, this.transform.rotation) as GameObject;

			heartAttractors1Array = GameObject.FindGameObjectsWithTag ("attractorP1");
			int lenghtPlayers = pikunikusArray.Length;
			int newLenghtPlayers = heartAttractors1Array.Length;
			int diffLength = lenghtPlayers - newLenghtPlayers;
			float y = 4f;
			y -= 1f * diffLength;

			foreach (GameObject attractorP1 in heartAttractors1Array) {

				attractorP1.transform.position = new Vector3 (-1.4f, y, 0);

				y--;
			}
			
		}

	}



}
