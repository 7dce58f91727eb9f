/*
 * Keeps one scene-wide instance that plays named states on the head Animator. A second copy
 * destroys its own GameObject, and every Awake plays the "bubuhead" state.
 */
using UnityEngine;

public class A_LetterHeadManager : MonoBehaviour
{
    public Animator headAnimation;

    public static A_LetterHeadManager Instance { get; private set; }
    public void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            Instance = this;
        }
        DoAnimation("bubuhead");
    }
    public void DoAnimation(string name)
    {
        headAnimation.Play(name);
    }
}
