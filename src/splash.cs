using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class splash : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        StartCoroutine(LoadNextScene());

    }

    IEnumerator LoadNextScene()
    {
        // Waits four seconds. Players with no saved name then go to enterName, and everyone else
        // goes to versus.
        yield return new WaitForSeconds(4f);
        //Validate if we need to follow to our enter name scene or go directly to our menu if we already have a user
        if (PlayerPrefs.GetString("myName") == string.Empty)
        {
            SceneManager.LoadScene("enterName");
        }
        else
        {
            // The logo is swapped for the loading text just before the load.
            GameObject.Find("logo").GetComponent<CanvasGroup>().alpha = 0;
            GameObject.Find("loadingText").GetComponent<CanvasGroup>().alpha = 1;

            SceneManager.LoadScene("versus");
        }
    }
}
