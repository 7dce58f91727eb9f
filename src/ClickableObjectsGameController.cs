/*
 * Links the matching gameplay manager to sound and lives. Each click plays a good or bad effect,
 * and a bad click costs a life, ending the game as BAD at zero. When the manager reports that all
 * answers have been found, the GOOD ending is delayed until the pickup, good and appear clips are
 * silent.
 */
using EduUtils;
using EduUtils.GameUtil;
using EduUtils.Sound;
using Scripts.Interface;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClickableObjectsGameController : MainGameScript
{
    [SerializeField] private LifeHUD lifeHud = null;

    public ClickableObjectGameplayManager clickableManager;

    public AudioClip _elementApearClip;
    public AudioClip _elementGoodClickClip;
    public AudioClip _elementBadClickClip;
    public AudioClip _elementPickupClip;

    private SoundManager _sManager;

    private SoundClip elementApearSoundclip;
    private SoundClip elementGoodSoundclip;
    private SoundClip elementPickupSoundclip;
    private SoundClip elementBadSoudClip;

    void Start()
    {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();

        elementApearSoundclip   = _sManager.addSound(_elementApearClip, "SFX");
        elementGoodSoundclip    = _sManager.addSound(_elementGoodClickClip, "SFX");
        elementPickupSoundclip  = _sManager.addSound(_elementPickupClip, "SFX");
        elementBadSoudClip      = _sManager.addSound(_elementBadClickClip, "SFX");

        clickableManager.ShapeClickEvent += ShapeClicked;
        clickableManager.OnGameDone += Die;
    }

    private void ShapeClicked(bool goodClick)
    {
        _sManager.Play(goodClick ? elementGoodSoundclip : elementBadSoudClip);

        if(!goodClick)
        {
            // A result of zero or less from decreaseLifes ends the game as BAD immediately,
            // without waiting for sounds.
            if(lifeHud.decreaseLifes() <= 0)
            {
                Debug.Log("END GAME BAD!");
                die(DIE_STATUS.BAD);
            }
        }
    }
    private void Die()
    {
        StartCoroutine(waitForSoundCompletion());
    }
    /// <summary>
    /// Polls once per frame, so die runs on the first frame after all three checked clips have
    /// stopped.
    /// </summary>
    private IEnumerator waitForSoundCompletion()
    {
        while (isAnySoundPlaying())
            yield return new WaitForEndOfFrame();

        die(DIE_STATUS.GOOD);
    }
    private bool isAnySoundPlaying()
    {
        return _sManager.IsPlaying(elementPickupSoundclip) ||
                _sManager.IsPlaying(elementGoodSoundclip) ||
                _sManager.IsPlaying(elementApearSoundclip);
    }
}
