/*
 * Spawns a fork off-screen, lined up with the first mainPlayer's row or column, or with a random
 * cell 0 to 5 when there is none. It plays one of four sounds, flies along its local up at 7 units
 * per second and is destroyed after 3 seconds, about 21 units of travel.
 */
using UnityEngine;

public class fork : MonoBehaviour
{

	// Use this for initialization
	void Start () {
        PlaySound();
        Vector3 pPos = GetFirstPikunikuPos();
        // Rotation sets both the start side and the direction: at 270 the local up points to +x,
        // so the fork starts at x -8 and moves right, reaching about x 13 before it is destroyed.
        // At 90 it starts at 18 and moves left, at 180 it starts at y 12 and moves down, and at 0
        // it starts at y -6 and moves up.
        if (transform.localEulerAngles.z == 270) // izquierdo
        {
            transform.position = new Vector3(-8, Mathf.RoundToInt(pPos.y), 1);
        }
        else if (transform.localEulerAngles.z == 90) // derecho
        {
            transform.position = new Vector3(18, Mathf.RoundToInt(pPos.y), 1);
        }
        else if (transform.localEulerAngles.z == 180) // arriba
        {
            transform.position = new Vector3(Mathf.RoundToInt(pPos.x), 12, 1);
        }
        else if (transform.localEulerAngles.z == 0) // abajo
        {
            transform.position = new Vector3 (Mathf.RoundToInt(pPos.x), -6, 1);
        }
        Destroy(gameObject, 3);
    }
    private void Update()
    {
        transform.Translate(Vector3.up * Time.deltaTime*7);
    }

    void PlaySound()
    {
        // The upper bound is exclusive, so 1 to 4 selects among the four sounds.
        switch (Random.Range(1, 5))
        {
            case 1:
                GameObject.Find("fw1Sound").GetComponent<AudioSource>().Play();
                break;
            case 2:
                GameObject.Find("fw2Sound").GetComponent<AudioSource>().Play();
                break;
            case 3:
                GameObject.Find("fw3Sound").GetComponent<AudioSource>().Play();
                break;
            case 4:
                GameObject.Find("fw4Sound").GetComponent<AudioSource>().Play();
                break;
        }
    }

    Vector3 GetFirstPikunikuPos()
    {
        GameObject piku = GameObject.FindGameObjectWithTag("mainPlayer");
        if(piku != null)
        {
            return piku.transform.position;
        }
        else
        {
            // The fallback target is a random whole cell with x and y from 0 to 5.
            int rndX = Random.Range(0, 6);
            int rndY = Random.Range(0, 6);
            return new Vector3(rndX, rndY, 0);
        }
    }
}
