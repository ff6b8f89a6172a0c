using UnityEngine;

public class heart : MonoBehaviour {
    // Use this for initialization
    void Start () {
        // Plays the beat once on spawn.
        transform.Find("sprite").GetComponent<Animation>().Play("heartBeat");
    }
}
