/*
 * Shakes player one's back bar when this object is named p1FillBar, and player two's back bar for
 * any other name.
 */
using UnityEngine;

public class fillBar : MonoBehaviour {
	
    public void ShakeBar()
    {
        if (gameObject.name == "p1FillBar")
        {
            GameObject.Find("backBar1").GetComponent<Animation>().Play("shakeBar");
        }
        else
        {
            GameObject.Find("backBar2").GetComponent<Animation>().Play("shakeBar");
        }
    }
}
