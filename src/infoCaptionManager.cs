/*
 * Puts the given text into the scene's caption and replays its fade-in animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class infoCaptionManager : MonoBehaviour {

    public void ShowInfoCaption (string text) {
        GameObject.Find("infoCaptionText").GetComponent<Text>().text = text;
        GameObject.Find("infoCaption").GetComponent<Animation>().Play("fadeInInfoCaption");
    }
}
