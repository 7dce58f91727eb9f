/*
 * Builds a menu screen's sound and button behaviour. Awake resets the SoundManager singleton and
 * registers four clips, setting relative volumes on three of them. Start waits for the end of the
 * frame, then collects every InterfaceClickableButton in the scene and configures it from the
 * inspector values. It subscribes to each button's enter and click events, hooks the bottom
 * buttons, and plays the on-load clip after a second frame end. While that clip is playing, button
 * enter, click and PlaySound do nothing. Bottom buttons rise to hoverY_position and shine on
 * hover; buttons named "settings" and "cuprins" only shine.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Sound;
using UnityEngine;

public class InterfaceClickableObjectsManager : MonoBehaviour
{


    #region Button Pop settings
    [Header("Scale Settings")]
    public Ease easeType = Ease.Linear;
    /// <summary>
    /// Read by InterfaceClickableButton.OnLoad: NONE shows buttons at once, SCALE grows them from
    /// zero, FADE raises their alpha from zero.
    /// </summary>
    public enum OccurrenceType { NONE, SCALE, FADE };
    #endregion

    #region button hover animation and settings
    public Ease hoverEaseType = Ease.Linear;

    #region References 
    [Header("References")]
    public InterfaceClickableButton[] clickableButtons;

    public GameObject[] hoverableBottomButtons;
    #endregion

    #region Audio refenreces 
    [Header("Audio references")]
    public AudioClip enterFXClip;
    public AudioClip clickFXClip;
    public AudioClip backgroundClip;
    public AudioClip onLoadClip;
    #endregion

    #region
    [Header("Audio settings")]
    public float backgroundVolume;
    public float buttonMouseEnterVolume;
    public float onLoadSoundclipVolume;
    #endregion

    #region Bottom button settings
    [Header("Bottom button settings")]
    public float defaultY_position;
    public float hoverY_position;
    public float hoverAnimationSpeed;
    #endregion

    #region Button Scale Settings
    public float scaleValue = 1;
    public float scaleDuration = 1;

    public float rotationSpeed = 0.1f;
    public float overScale = 1.1f;
    public float scaleSpeed = 1f;
    #endregion

    #region Button Over Settings
    [Header("Button over settings")]
    public float rotation = 0.0f;
    #endregion

    #region Button Fade Settings
    [Header("Fade Settings")]
    public float fadeValue = 1;
    public float fadeDuration = 1;
    #endregion

    #region Ouystanding Settings
    [Header("Settings")]
    public float delay = 0.5f;

    #endregion
    #endregion

    private SoundManager sManager;
    private SoundClip enterFXSoundclip;
    private SoundClip clickFXSoundclip;
    private SoundClip backgroundSoundclip;
    private SoundClip onLoadSoundclip;

    public OccurrenceType occurrenceType = OccurrenceType.NONE;
    private _2dxFX_Shiny_Reflect shinyReflect;
    public void Awake()
    {
        // Reset comes before getInstance and addSound, so the four clips are registered on the
        // freshly reset manager.
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        enterFXSoundclip = sManager.addSound(enterFXClip, "SFX");
        clickFXSoundclip = sManager.addSound(clickFXClip, "SFX");
        backgroundSoundclip = sManager.addSound(backgroundClip, "BACKGROUND");
        onLoadSoundclip =  sManager.addSound(onLoadClip, "SFX");
         // clickFXSoundclip gets no relative volume here and keeps whatever addSound gave it.
         onLoadSoundclip.RelativeVolume = onLoadSoundclipVolume;
        backgroundSoundclip.RelativeVolume = backgroundVolume;
        enterFXSoundclip.RelativeVolume = buttonMouseEnterVolume;

    }

    // Use this for initialization
    public IEnumerator Start()
    {
        // Waiting for the frame to end lets every object in the scene finish starting before the
        // buttons are collected and configured.
        yield return new WaitForEndOfFrame();
        // Overwrites any array assigned in the inspector with the buttons found at runtime.
        clickableButtons = FindObjectsOfType<InterfaceClickableButton>();

        foreach (InterfaceClickableButton button in clickableButtons)
        {
      
            button.OnLoad(scaleValue, scaleDuration, fadeValue, fadeDuration, delay, easeType, this);
            button.ApplyButtonSettings(rotation, rotationSpeed, overScale, scaleSpeed);

            button.OnButtonEnter += OnClickableButtonEnterEvent;
            button.OnButtonClick += OnClickableButtonClickEvent;
        }
        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
        foreach (GameObject button in hoverableBottomButtons)
        {
            // Bottom buttons are plain GameObjects, so they get a MouseEventSystem if they lack
            // one.
            button.GetOrAddComponent<MouseEventSystem>().MouseEvent += OnHoverableButtonMouseEvent;
        }
        
        // A second frame-end wait before the on-load clip starts; the button handlers check this
        // clip to block input while it plays.
        yield return new WaitForEndOfFrame();
          onLoadSoundclip.Play();
        

    }




    /// <summary>
    /// CleanUp runs on every event type before any sound is played.
    /// </summary>
    private void OnHoverableButtonMouseEvent(GameObject target, MouseEventType type)
    {
        sManager.CleanUp();
        if (type == MouseEventType.MOUSE_DOWN)
        {
            sManager.Play(clickFXSoundclip);
        }

        if (type == MouseEventType.ENTER)
        {
                // "settings" and "cuprins" never move. For "cuprins" the shiny effect sits on its
                // first child rather than on the object itself.
                if(target.name != "settings" && target.name != "cuprins")
                {
             shinyReflect = target.GetComponent<_2dxFX_Shiny_Reflect>();
            sManager.Play(enterFXSoundclip);
            target.transform.DOLocalMoveY(hoverY_position, hoverAnimationSpeed).SetEase(hoverEaseType);
                }else if(target.name == "cuprins"){
                      shinyReflect = target.transform.GetChild(0).GetComponent<_2dxFX_Shiny_Reflect>();
                }
                else
                {
                    shinyReflect = target.GetComponent<_2dxFX_Shiny_Reflect>();
                }

                // A missing effect is logged and the handler returns, so nothing is enabled.
                if (shinyReflect == null)
            {
                Debug.LogError("No component of type  " + typeof(_2dxFX_Shiny_Reflect) + " atached on this gameObject! ");
                return;
            }

            shinyReflect.enabled = true;
        }
        
        
        if (type == MouseEventType.EXIT)
        {
            if(target.name != "settings" && target.name != "cuprins")
            {
                
            // DOKill stops a hover move still in progress, so it cannot fight the tween back to
            // defaultY_position.
            target.transform.DOKill();
            target.transform.DOLocalMoveY(defaultY_position, hoverAnimationSpeed).SetEase(hoverEaseType);
            }else if(target.name == "cuprins"){
                      shinyReflect = target.transform.GetChild(0).GetComponent<_2dxFX_Shiny_Reflect>();
                }
                else
                {
                    shinyReflect = target.GetComponent<_2dxFX_Shiny_Reflect>();
                }
            if (shinyReflect == null)
            {
                Debug.LogError("No component of type  " + typeof(_2dxFX_Shiny_Reflect) + " atached on this gameObject! ");
                return;
            }
            shinyReflect.enabled = false;
        }
    }

    /// <summary>
    /// StopAll before Play makes the click replace whatever else is sounding.
    /// </summary>
    private void OnClickableButtonClickEvent(InterfaceClickableButton target)
    {
        if(sManager.IsPlaying( onLoadSoundclip))
        {
            return;
        }
        sManager.CleanUp();
        sManager.StopAll (); 
        sManager.Play(clickFXSoundclip);
    }
    private void OnClickableButtonEnterEvent(InterfaceClickableButton target)
    {

       if(sManager.IsPlaying( onLoadSoundclip))
        {
            return;
        }
        sManager.CleanUp();

        sManager.StopAll ();   
        sManager.Play(enterFXSoundclip);
    }

    /// <summary>
    /// Registers the clip with addSound on every call, with no category, then plays it.
    /// </summary>
    public void PlaySound(AudioClip soundCLip)
    {
        if(sManager.IsPlaying( onLoadSoundclip))
        {
            return;
        }
        SoundClip sc = sManager.addSound(soundCLip);
        sManager.CleanUp();
        sManager.Play(sc);
    }
}
