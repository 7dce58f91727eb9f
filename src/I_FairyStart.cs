/*
 * Starts the fairy route game and turns connection point events into sounds and outcomes. Start
 * registers the clips and subscribes to every connection point in the scene. It then flies the
 * fairy to a first point and activates it. Arrow clicks play the good or bad sound, and wrong ones
 * cost a life; reaching the final point plays the good sound and ends the game good once that
 * sound finishes.
 */
using System.Collections;
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Sound;
using Scripts.Interface;
using UnityEngine;

public class I_FairyStart : MainGameScript
{
    [Header("References")] 
    public LifeHUD lifeHud;
    public AudioClip goodFXClip;
    public AudioClip badFXClip;
    
    public I_Fairy _fairy;
    public I_ConnectionPoint[] _firstConnectionPoints;
    public I_ConnectionPoint[] _allConnectionPoints;

    [Header("Settings")] 
    public bool testMode;
    public int pointIndex;

    private SoundManager sManager;
    private SoundClip goodFXSoundclip;
    private SoundClip badFXSoundclip;
    private void Start()
    {
        SoundManager.reset();

        sManager = SoundManager.getInstance();

        goodFXSoundclip = sManager.addSound(goodFXClip, "SFX");
        badFXSoundclip = sManager.addSound(badFXClip, "SFX");
        
        // The scene search replaces whatever the inspector held, so every point in the scene is
        // wired.
        _allConnectionPoints = FindObjectsOfType<I_ConnectionPoint>();
        foreach (var connectionPoint in _allConnectionPoints)
        {
            connectionPoint.OnArrowClickEvent += PlaySoundOnArrowClick;
            connectionPoint.OnFairyReachedEvent += PlaySoundOnFairyReachedPoint;
        }


        I_ConnectionPoint firstConnectionPoint;
        
        if (testMode)
            firstConnectionPoint = _firstConnectionPoints[pointIndex];
        else
            firstConnectionPoint = UnityEngine.Random.value >= 0.5f ? _firstConnectionPoints[0] : _firstConnectionPoints[1];
        
        _fairy.transform.DOMove(firstConnectionPoint.transform.position, .5f)
            .SetEase(Ease.OutExpo)
            .OnComplete(() =>
            {
                firstConnectionPoint.ActivatePoint();
            });
    }

    private void PlaySoundOnFairyReachedPoint(bool finish)
    {
        if (finish)
        {
            sManager.CleanUp();
            sManager.Play(goodFXSoundclip);
            // Waiting the clip's length lets the sound finish before die is called.
            StartCoroutine(SoundDone(goodFXSoundclip.Clip.length));
        }
    }

    private IEnumerator SoundDone(float delay)
    {
        yield return new WaitForSeconds(delay);
        die(DIE_STATUS.GOOD);
    }

    private void PlaySoundOnArrowClick(bool goodArrow)
    {
        sManager.CleanUp();
        sManager.Play(goodArrow ? goodFXSoundclip : badFXSoundclip);
        // Without a LifeHUD, wrong clicks only play the bad sound.
        if(!goodArrow && lifeHud != null)
        {
            if (lifeHud.decreaseLifes() <= 0)
            {
                Debug.Log("END GAME BAD!");
                die(DIE_STATUS.BAD);
            }
        }

    }
}
