/*
 * Name-entry screen. SaveName stores a name of five or more characters under the myName
 * PlayerPrefs key and loads the versus scene. A shorter name instead shows an error caption and
 * plays a sound. The text fields are found by object name in Start, before any button can call
 * SaveName.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class enterName : MonoBehaviour {

	private Text inputText;
	private Text captionText;
	
	void Start () {
		inputText = GameObject.Find("inputText").GetComponent<Text>();
		captionText = GameObject.Find("captionText").GetComponent<Text>();
	}
	
	public void SaveName()
	{
		if(inputText.text != string.Empty && inputText.text.Length > 4)
		{
			PlayerPrefs.SetString("myName" , inputText.text);
			GameObject.Find("botonSound").GetComponent<AudioSource>().Play();
            StartCoroutine(LoadNextScene());
        }
		else
		{
			captionText.text = "Name too short :(";
            GameObject.Find("emptySound").GetComponent<AudioSource>().Play();
			return;
		}
	}

    private IEnumerator LoadNextScene()
    {
        yield return new WaitForSeconds(0f);
        // Hides the input field and shows the loading text before the scene load.
        GameObject.Find("InputField").GetComponent<CanvasGroup>().alpha = 0;
        GameObject.Find("loadingText").GetComponent<CanvasGroup>().alpha = 1;
        SceneManager.LoadScene("versus");
    }

}
