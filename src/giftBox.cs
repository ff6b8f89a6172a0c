/*
 * Runs a box that starts with its sprite at zero scale, plays a spawn animation, and starts a
 * vertical shake two seconds later. Each Shrink call takes one life. When life reaches zero it
 * sets the biter's love trigger, spawns a puff, plays a sound, raises the stored accessory index
 * and destroys the box.
 */
using UnityEngine;
using System.Collections;

public class giftBox : MonoBehaviour {
    public int life;
    public GameObject prefPuff;
    public string name;
    int accessoriesAmount;

  // Use this for initialization
  void Start () {
        accessoriesAmount = 29;
        transform.Find("sprite").localScale = Vector3.zero;
        transform.Find("sprite").GetComponent<Animation>().Play("spawnedBrick");
        StartCoroutine(CoShakeVertical(2));
        // Start overwrites any inspector value, so five Shrink calls destroy the box.
        life = 5;

    }

    IEnumerator CoShakeVertical(float time) {
        yield return new WaitForSeconds(time);
        transform.Find("sprite").GetComponent<Animation>().Play("shakeVertical");
    }

    public void Shrink(GameObject biter) {
        life--;
        if (life == 0) {

            biter.GetComponent<mainPlayer>().anim.SetTrigger("isInLove");

            Instantiate(prefPuff, transform.position, transform.rotation);
            GameObject.Find("muerdeSound").GetComponent<AudioSource>().Play();
            CheckUnlockables();
            Destroy(gameObject);
        }
    }

    void CheckUnlockables () {
        // A missing Aindex counts as 1, since index 0 is free, so the first box raises it to 2 and
        // unlocks index 1.
        int aIndex = PlayerPrefs.GetInt("Aindex", 1);
        // The index stops at accessoriesAmount, so at 29 no caption or sound plays.
        if (aIndex < accessoriesAmount) {
            aIndex++;
            PlayerPrefs.SetInt("Aindex", aIndex);
            GameObject.Find("infoCaptionManager").GetComponent<infoCaptionManager>().ShowInfoCaption("New Accessory unlocked!");
            GameObject.Find("hsSound").GetComponent<AudioSource>().Play();
        }
    }
}
