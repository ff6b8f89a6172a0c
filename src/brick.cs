using UnityEngine;

public class brick : MonoBehaviour {
    public float life;
    public GameObject prefPuff;
    /// <summary>
    /// "s" + k, the PlayerPrefs key that reads as skin k unlocked. Story bricks carry "story" and
    /// unlock nothing.
    /// </summary>
    public string skinID;

  // Use this for initialization
  void Start () {
        // Three bites of the default amountToShrink (1) use a brick up.
        life = 3;
    }

    /// <summary>
    /// Each bite takes the biter's amountToShrink off the brick; the bite that uses it up triggers
    /// the effects.
    /// </summary>
    public void Shrink(GameObject biter) {
        if (life <= 0) {
            return;
        }
        life -= biter.GetComponent<mainPlayer>().amountToShrink;
        if (life <= 0) {

            biter.GetComponent<mainPlayer>().anim.SetTrigger("isInLove");

            Instantiate(prefPuff, transform.position, transform.rotation);
            GameObject.Find("muerdeSound").GetComponent<AudioSource>().Play();
            CheckUnlockables();
            Destroy(gameObject);
        }
    }

    void CheckUnlockables () {
        // Eating a brick is what unlocks its skin; an unlocked skin is not announced again.
        if (skinID != "story" && PlayerPrefs.GetInt(skinID) != 1) {
            PlayerPrefs.SetInt(skinID, 1);
            GameObject.Find("infoCaptionManager").GetComponent<infoCaptionManager>().ShowInfoCaption("New Skin unlocked!");
            GameObject.Find("hsSound").GetComponent<AudioSource>().Play();
        }
    }
}
