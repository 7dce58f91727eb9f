/*
 * A scene object that reports at most one click, and only while canClick is set. It can slide its
 * Animator's transform along one axis to a configured local coordinate. DoMouseAppear waits until
 * the end of the frame, tweens the transform, and enables the Animator only after the tween
 * completes, keeping InTransition true in between. MouseLevel subscribes to the click event,
 * toggles canClick, and passes the result back through HandleResult, which slides only on a
 * correct answer.
 */
using DG.Tweening;
using EduUtils.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClickableObject : MonoBehaviour
{
    [Header("References")]
    [SerializeField]
    public Animator mouseAnimator;

    [Header("Settings")]
    [SerializeField]
    private string assignedString = "";
    [SerializeField]
    private float moveDuration = 0.5f;
    [SerializeField]
    private bool Y_Movement = true;
    [SerializeField]
    private float POSITION_Y;
    [SerializeField]
    private float POSITION_X;
    [SerializeField]
    private Ease moveTypeIn = Ease.InExpo;

     public event Action<ClickableObject> OnObjectClickEvent;

    public bool InTransition { get; private set; } = false;
    public bool IsAnimated { get; private set; }
    public string AssignedString { get => assignedString; private set => assignedString = value; }

    public bool canClick;
    bool clicked;

    Tween moveTween;

    public void Start()
    {
        if (mouseAnimator == null)
        {
            // With no Animator assigned, the one on this GameObject is used.
            mouseAnimator = GetComponent<Animator>();
        }
        // The Animator stays disabled until the slide has finished.
        mouseAnimator.enabled = false;
        gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += OnObjectClick;
    }

    void OnObjectClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            // clicked is set only after the event fires and is never cleared. Clicks while
            // canClick is false are dropped without marking the object clicked.
            if(clicked || !canClick)
            {
                return;
            }
            OnObjectClickEvent?.Invoke(this);
            clicked = true;
        }
    }
    public void DoMouseAppear()
    {
        StartCoroutine( DoMouseAppearCoroutine());
    }

    public void HandleResult(bool correct)
    {
        if (correct)
        {
            DoMouseAppear();
        }
    }

    IEnumerator DoMouseAppearCoroutine()
    {
        yield return new WaitForEndOfFrame();
        InTransition = true;
        Vector3 destination = Vector3.zero;
        // Only one axis moves and z is always 0. For example, with Y_Movement on, a transform at
        // (3, -2) slides to (3, POSITION_Y, 0).
        if (Y_Movement)
        {
            destination = new Vector3(mouseAnimator.transform.localPosition.x, POSITION_Y, 0);
        }
        else
        {
            destination = new Vector3(POSITION_X, mouseAnimator.transform.localPosition.y, 0);
        }

        moveTween = mouseAnimator.transform.DOLocalMove(destination, moveDuration).SetEase(moveTypeIn);

        // InTransition stays true until the tween completes.
        yield return moveTween.WaitForCompletion();
        mouseAnimator.enabled = true;
        InTransition = false;
    }
}
