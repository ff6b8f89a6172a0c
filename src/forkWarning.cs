/*
 * Fork warning marker: PlayAnim fires the fMove trigger and PlaySound plays forkBlipSound.
 */
using UnityEngine;

public class forkWarning : MonoBehaviour
{
    private Animator anim;
    // Use this for initialization
    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    public void PlayAnim()
    {
        anim.SetTrigger("fMove");
    }
    public void PlaySound()
    {
        GameObject.Find("forkBlipSound").GetComponent<AudioSource>().Play();
    }
}
