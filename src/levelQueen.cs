using UnityEngine;

public class levelQueen : MonoBehaviour {
    Animator anim;
    float cntForBlink;

    void Awake()
    {
        anim = transform.Find("ojos").GetComponent<Animator>();
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        cntForBlink += Time.deltaTime;
        // Blinks once the counter passes 20 seconds.
        if (cntForBlink > 20)
        {
            anim.SetTrigger("isBlinking");
            // Restarting at an integer from 1 to 19 spaces later blinks about 1 to 19 seconds
            // apart.
            cntForBlink = Random.Range(1, 20);
        }


    }
}
