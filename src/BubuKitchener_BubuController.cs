/*
 * A single shared controller for Bubu's face and arm. The level generator calls it to move the arm
 * in and out and to show face 0 or 2 after a click. Every face change starts a one-second timer
 * that sets face 1 again.
 */
using DG.Tweening;
using EduUtils.Visual;
using System.Collections;
using UnityEngine;

public class BubuKitchener_BubuController : MonoBehaviour
{
    public static BubuKitchener_BubuController Instance { get; private set; }

    public ObjectSequence bubuFaceSequence;

    [SerializeField] DOTweenAnimation armAnimation;

    public Tween ArmTween => armAnimation.tween;

    public void Awake()
    {
        // A second copy destroys itself, so Instance always points to the first one awakened.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
    }

    public void Init()
    {
        SetBubuFace(1);
    }

    public void SetBubuFace(int _index)
    {
        bubuFaceSequence.setCurrentChildIndex(_index);

        // Stopping all routines first means a face set within the second cancels the earlier reset
        // timer.
        StopAllCoroutines();
        StartCoroutine(ResetFaceRoutine());
    }

    IEnumerator ResetFaceRoutine()
    {
        yield return new WaitForSeconds(1);
        // This calls SetBubuFace again, so face 1 is reapplied each second after any change.
        SetBubuFace(1);
    }

    public void MoveArmIn()
    {
        ArmTween.PlayForward();
    }

    public void MoveArmOut()
    {
        ArmTween.PlayBackwards();
    }
}
