/*
 * Drives one selectable letter slot, an ObjectSequence whose current child is itself an
 * ObjectSequence holding the visible shape. Desintegrate and Integrate fetch that inner shape's
 * dissolve effect and animate it out or in with a coroutine, and InTransition stays true while it
 * runs. A_LetterSequence calls these two methods and polls InTransition between rounds. Mouse
 * input comes from a SequenceMouseEvent. A click is raised only on a settled, mostly visible
 * shape, and hover enter and exit are raised only while captureMouseEvents is on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EduUtils.Events;
using EduUtils.GameUtil;
using System;
using EduUtils.Visual;
using DG.Tweening;

public class A_LetterElement : ObjectSequence
{
    [Header("References")]
    public _2dxFX_DesintegrationFX desintegrationFX;
    [ReadOnly]
    public bool isGoodElement;
    public bool InTransition { get; private set; }
    public bool captureMouseEvents = true;

    public event Action<A_LetterElement> OnElementClickEvent;
    public event Action<string> OnElementEnter;
    public event Action OnElementExit;


    public void Start()
    {
        // GetOrAddComponent reuses an existing SequenceMouseEvent instead of stacking a second
        // one.
        gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent += OnElementClick;
    }

    
    public void Desintegrate()
    {
        // The effect is looked up on each call because the selected outer and inner children
        // change between rounds.
        desintegrationFX = CurrentChild.GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_DesintegrationFX>();
        InTransition = true;
        StartCoroutine(DoFXIntegration(1));
        // Hover sounds stop as soon as the fade-out starts, and clicks are blocked separately by
        // the checks in OnElementClick.
        captureMouseEvents = false;

    }
    public void Integrate()
    {
        // Mouse capture returns at the start of the fade-in, before InTransition clears.
        captureMouseEvents = true;

        desintegrationFX = CurrentChild.GetComponent<ObjectSequence>().CurrentChild.GetComponent<_2dxFX_DesintegrationFX>();
        InTransition = true;
        StartCoroutine(DoFXIntegration(-1));
    }

    /// <summary>
    /// side 1 runs toward 1, side -1 toward 0, at about 1 unit per second, so a full dissolve lasts
    /// about one second. It stops within 0.025 of the target or past it, then snaps to it exactly.
    /// It works on the effect it started with, even when a later call changes desintegrationFX.
    /// </summary>
    IEnumerator DoFXIntegration(int side)
    {
        _2dxFX_DesintegrationFX fx = desintegrationFX;
        float maxNumber = side == 1 ? 1 : 0;
        while (true)
        {
            fx.Desintegration += 0.01f * Time.deltaTime * side * 100;
            if(side * (maxNumber - fx.Desintegration) < 0.025f)
            {
                Debug.LogFormat("Transition end!");
                // InTransition is cleared with no yield before the snap below, so a poller sees
                // the element ready only once the value is final.
                InTransition = false;
                break;
            }
            yield return null;
        }
        fx.Desintegration = maxNumber;
    }
    void OnElementClick(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            // This check applies even when captureMouseEvents is off. After a fade-out the
            // dissolve sits at 1, so a dissolved element ignores clicks until it fades back in.
            if(InTransition || desintegrationFX.Desintegration > 0.5f)
            {
                return;
            }
            OnElementClickEvent?.Invoke(this);
        }
        // A CLICK that passes the check above also reaches here but matches neither branch.
        if(captureMouseEvents)
        {
            if (type == MouseEventType.ENTER)
            {
                string songName = CurrentChild.GetComponent<ObjectSequence>().CurrentChild.name;
                OnElementEnter?.Invoke(songName);
            }
            if (type == MouseEventType.EXIT)
            {
                OnElementExit?.Invoke();
            }
        }
    }

    
}
