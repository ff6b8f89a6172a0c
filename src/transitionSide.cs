/*
 * Caches its Animator in Awake so that DoAnimation can later fire the transition trigger on it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class transitionSide : MonoBehaviour
{
    public Animator anim;

    private void Awake()
    {
        anim = GetComponent<Animator>();
    }

    public void DoAnimation()
    {
        anim.SetTrigger("fTransition");
    }
}
