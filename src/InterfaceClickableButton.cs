/*
 * Plays a sprite button's entrance animation and hover effects, and passes its mouse input on as
 * events. A manager calls OnLoad to choose scaled, faded or instant appearance and to subscribe to
 * mouse events, then calls ApplyButtonSettings to store the hover values used later. A mouse-down
 * raises OnButtonClick. Entering turns on the shiny effect, raises OnButtonEnter and tweens scale
 * and rotation. Leaving kills those tweens and tweens back to scale 1 and zero rotation. While a
 * _2dxFX_GrayScale component is attached, all of this is skipped.
 */
using System;
using DG.Tweening;
using EduUtils.Events;
using UnityEngine;

public class InterfaceClickableButton : MonoBehaviour
{

    /// <summary>
    /// Hover targets set only by ApplyButtonSettings; until it runs they are 0, so a hover would
    /// tween the scale to zero.
    /// </summary>
    private float rotation;
    private float overScale;
    private float rotationSpeed;
    private float scaleSpeed;

    #region button event
    public event Action<InterfaceClickableButton> OnButtonEnter;

    public event Action<InterfaceClickableButton> OnButtonClick;
    #endregion

    private _2dxFX_Shiny_Reflect shinyReflect;
    /// <summary>
    /// Kept so the exit branch can kill a hover tween that is still running before it reverses the
    /// animation.
    /// </summary>
    Tween scaleTween;
    Tween rotateTween;

    // Use this for initialization
    public void Awake()
    {
        shinyReflect = GetComponent<_2dxFX_Shiny_Reflect>();
        if (shinyReflect == null)
        {
            Debug.LogError("No component of type  " + typeof(_2dxFX_AL_Shiny_Reflect) + " atached on this gameObject! ");
        }
    }


    /// <summary>
    /// Sets the resting look before any animation. SCALE starts at zero scale with opaque sprites
    /// and grows to scaleTo after delay. FADE sets alpha to 0 and tweens it to fadeTo, leaving
    /// scale untouched. Any other type shows the button at scale 1 and fully opaque at once.
    /// </summary>
    public void OnLoad(float scaleTo, float scaleDuration, float fadeTo, float fadeDuration, float delay, Ease easeType, InterfaceClickableObjectsManager _interfaceManager)
    {
        if (_interfaceManager.occurrenceType == InterfaceClickableObjectsManager.OccurrenceType.SCALE)
        {
            transform.localScale = Vector3.zero;
            doFade(false, 1, 1, .5f, 0.5f); 
            transform.DOScale(scaleTo, scaleDuration).SetEase(easeType).SetDelay(delay);
        }
        else if (_interfaceManager.occurrenceType == InterfaceClickableObjectsManager.OccurrenceType.FADE)
        {
            doFade(false, 0, 1, .5f, 0.5f);
            doFade(true, 0, fadeTo, fadeDuration, delay);
        }
        else
        {
            transform.localScale = Vector3.one;
            doFade(false, 1, 1, .5f, 0.5f);
        }

        // Each call adds another subscription, so calling OnLoad twice would deliver each mouse
        // event twice.
        gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += gameButtonMouseEvent;
    }

    public void ApplyButtonSettings(float rotation, float rotationSpeed, float overScale, float scaleSpeed)
    {
        this.rotation = rotation;
        this.overScale = overScale;
        this.rotationSpeed = rotationSpeed;
        this.scaleSpeed = scaleSpeed;
    }


    /// <summary>
    /// When fade is true, tweens the alpha of every SpriteRenderer in children (including this
    /// object's own) and ignores side. Otherwise it sets alpha to side at once and keeps RGB.
    /// </summary>
    private void doFade(bool fade, float side, float fadeTo = 1.0f, float fadeDuration = 0.5f, float delay = 0.5f)
    {
        foreach (SpriteRenderer child in GetComponentsInChildren<SpriteRenderer>())
        {
            if (fade)
            {
                child.DOFade(fadeTo, fadeDuration).SetDelay(delay);
            }
            else
            {
                child.color = new Color(child.color.r, child.color.g, child.color.b, side);
            }
        }
    }

    private void gameButtonMouseEvent(GameObject target, MouseEventType type)
    {
        // A grayscale effect marks the button as inactive, so clicks and hovers are swallowed.
        if (GetComponent<_2dxFX_GrayScale>() != null)
        {
            return;
        }

        if (type == MouseEventType.MOUSE_DOWN)
        {
            if (OnButtonClick != null)
            {
                OnButtonClick(this);
            }
        }

        if (type == MouseEventType.ENTER)
        {
            shinyReflect.enabled = true;
            if (OnButtonEnter != null)
            {
                OnButtonEnter(this);
            }

            // Tweens started on enter are not killed first, so a repeated enter stacks a new tween
            // on top of the old one.
            scaleTween = transform.DOScale(overScale, scaleSpeed);
            rotateTween = transform.DORotate(new Vector3(0, 0, rotation), rotationSpeed);
        }

        if (type == MouseEventType.EXIT)
        {
            shinyReflect.enabled = false;
            if (rotateTween != null)
            {
                rotateTween.Kill();
            }
            if (scaleTween != null)
            {
                scaleTween.Kill();
            }

            // Cleared so a later exit has no stale tween to kill; the return tweens below are not
            // stored.
            rotateTween = null;
            scaleTween = null;
            transform.DOScale(1, scaleSpeed);
            transform.DORotate(Vector3.zero, rotationSpeed);
        }
    }
}
