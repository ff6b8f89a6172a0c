/*
 * Base projectile for player and bug flames. A subclass sets speed in Awake, Start gives one push
 * along the flame's right, and the flame is destroyed after 3 seconds if nothing stops it earlier.
 * The trigger handler decides by tag what burns and what stops the flame.
 */
using UnityEngine;

public class flame : MonoBehaviour
{
    protected int speed;
    public GameObject pFlameSpark;
    public GameObject pPuff, pBlood, pExplotion;
    public bool isPlayerLevel, isPlayerSolo;
    public bool isBug, isP1, isP2;


    // Use this for initialization
    void Start()
    {
        Destroy(gameObject, 3);
        // speed is 0 unless a subclass's Awake set it before Start.
        GetComponent<Rigidbody2D>().AddForce(transform.right * speed);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Bricks, gifts and poop burn; the flame itself keeps going.
        if (other.gameObject.CompareTag("brick") || other.gameObject.CompareTag("gift") || other.gameObject.CompareTag("poop"))
		{
			Instantiate(pFlameSpark, other.transform.position, transform.rotation);
            Instantiate(pPuff, other.transform.position, transform.rotation);
            Destroy(other.gameObject);
		}
        else if (other.gameObject.CompareTag("bug"))
        {
            // Bug flames pass through bugs. A bug that is firing survives with just sparks, and
            // the flame is used up either way.
            if (!isBug)
            {
                if (!other.GetComponent<bug>().fAbleToFire)
                {
                    Instantiate(pBlood, other.transform.position, transform.rotation);
                    Instantiate(pExplotion, other.transform.position, transform.rotation);
                    Instantiate(pFlameSpark, other.transform.position, transform.rotation);
                    Instantiate(pPuff, other.transform.position, transform.rotation);

                    // Only level and solo flames report through KillByFlame; a versus flame
                    // destroys the bug without notifying anyone.
                    if (isPlayerLevel || isPlayerSolo)
                    {
                        other.GetComponent<bug>().KillByFlame();
                    }
                    Destroy(other.gameObject);
                }
                else
                {
                    Instantiate(pFlameSpark, other.transform.position, transform.rotation);
                    Instantiate(pPuff, other.transform.position, transform.rotation);
                }
                Destroy(gameObject);
                Camera.main.GetComponent<camera>().ShakeCamera();
            }
        }
		else if (other.gameObject.CompareTag("heart") || other.gameObject.CompareTag("bluePill")
            || other.gameObject.CompareTag("chili") ||  other.gameObject.CompareTag("bomb"))
		{
			// These pickups stop the flame but are left intact.
			Instantiate(pFlameSpark, other.transform.position, transform.rotation);
            Instantiate(pPuff, other.transform.position, transform.rotation);
            Destroy(gameObject);
		}
        else if (other.gameObject.CompareTag("flame"))
        {
            // Flames cancel when their isP1 values differ, or when a level or solo player flame
            // meets a bug flame. The test reads the same from either side, so the other flame's
            // own callback removes it too. Two bug flames pass through each other.
            if (isP1 != other.GetComponent<flame>().isP1
                ||(isPlayerLevel && other.GetComponent<flame>().isBug) 
                ||(isPlayerSolo && other.GetComponent<flame>().isBug) 
                ||(isBug && other.GetComponent<flame>().isPlayerLevel)
                ||(isBug && other.GetComponent<flame>().isPlayerSolo))
            {
                Instantiate(pFlameSpark, other.transform.position, transform.rotation);
                Instantiate(pPuff, other.transform.position, transform.rotation);
                Destroy(gameObject);
            }
        }
        else if (other.gameObject.CompareTag("horn") && !isBug)
        {
            // The horn blocks non-bug flames and survives.
            Instantiate(pFlameSpark, other.transform.position, transform.rotation);
            Instantiate(pPuff, other.transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }
}
