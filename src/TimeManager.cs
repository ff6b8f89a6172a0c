using UnityEngine;
using System.Collections;
public class TimeManager : MonoBehaviour
{
    //This class is used to manage the time fo the matchs adding some slow motion depends in the player action or events
    Coroutine coSlowMotion;
    public void DoSlowMotion(float slowTimeTo, float howManyTime)
    {
        // This scales all game time. WaitForSeconds runs on scaled time, so 0.5 for 2 seconds
        // lasts about one real second.
        Time.timeScale = slowTimeTo;
        // A newer slow motion replaces the running one, so the earlier wait cannot end it early.
        if (coSlowMotion != null) StopCoroutine(coSlowMotion);
        coSlowMotion = StartCoroutine(CoDoSlowMotion(howManyTime));
    }

    IEnumerator CoDoSlowMotion(float howManyTime)
    {
        yield return new WaitForSeconds(howManyTime);
        Time.timeScale = 1;
    }
}
