using EduUtils.GameUtil;
using EduUtils.Sound;
using Scripts.Interface;
using System.Collections.Generic;
using UnityEngine;

public class FairySortMain : MainGameScript
{
    [Header("References")]
    public LifeHUD lifeHud;
    /// <summary>
    /// In FairySort's SoundEvent order: the elements come in, a good one is collected, a tap.
    /// </summary>
    public AudioClip[] _elementClips;
    public FairySort fairySort;

    SoundManager _sManager;
    List<SoundClip> elementSoundclips;

    /// <summary>
    /// Joined in Awake, as FairySort raises its first SoundEvent from its own Start.
    /// </summary>
    public void Awake()
    {
        // The sound manager is reset so clips from an earlier scene are not kept.
        SoundManager.reset();
        _sManager = SoundManager.getInstance();
        elementSoundclips = _sManager.addSounds(_elementClips, "SFX");

        fairySort.SoundEvent += PlaySound;
        fairySort.ShapeClickEvent += OnShapeClick;
        fairySort.OnGameDoneEvent += OnGameDone;
    }

    private void PlaySound(int index)
    {
        _sManager.Play(elementSoundclips[index]);
    }

    /// <summary>
    /// Only wrong taps cost a life.
    /// </summary>
    private void OnShapeClick(bool good)
    {
        if (!good)
        {
            if (lifeHud.decreaseLifes() <= 0)
            {
                Debug.Log("END GAME BAD!");
                die(DIE_STATUS.BAD);
            }
        }
    }

    private void OnGameDone()
    {
        die(DIE_STATUS.GOOD);
    }
}
