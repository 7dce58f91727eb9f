/*
 * Wires the letter game's sounds and results to A_LetterSequence events. Start resets the
 * SoundManager, registers the click clips and the hover clips, then subscribes to the sequence's
 * four events. Hovering plays the clip whose Name matches the hovered shape, and leaving stops all
 * sounds. A good click plays a sound and spawns a star effect at the element. A bad click plays a
 * sound and costs a life, and the game ends with a bad result when lives run out. The sequence's
 * game-end event ends it with a good result.
 */
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using Scripts.Interface;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class A_LetterChoose : MainGameScript
{
    public ParticleSystemCleaner bigStarFX;
    public LifeHUD lifeHud;
    public AudioClip[] clips;
    public AudioClip elementGoodClickClip;
    public AudioClip elementBadClickClip;

    [SerializeField]
    A_LetterSequence letterSequence;
    SoundManager _sManager;
    SoundClip elementGoodSoundclip;
    SoundClip elementBadSoundclip;
    List<SoundClip> soundCLips;
    void Start()
    {
        // The manager is reset before any clip is registered, so every handle stored below comes
        // from the instance obtained after the reset.
        SoundManager.reset();
        _sManager = SoundManager.getInstance();
        elementGoodSoundclip = _sManager.addSound(elementGoodClickClip, "SFX");
        elementBadSoundclip = _sManager.addSound(elementBadClickClip, "SFX");
        soundCLips = _sManager.addSounds(clips);

        letterSequence.OnGameEnd += LetterSequence_OnGameEnd;
        letterSequence.OnShapeClick += OnShapeClick;
        letterSequence.OnElementEnter += OnElementMouseEnter;
        letterSequence.OnElementExit += OnElementMouseExit;



    }

    private void OnElementMouseEnter(string songName)
    {
        // The name passed in is the name of the hovered element's innermost selected child, and
        // the first clip with that exact Name is played.
        soundCLips.Where(song => song.Name.Equals(songName)).FirstOrDefault().Play();
    }

    private void OnElementMouseExit()
    {
        _sManager.StopAll();
    }

    /// <summary>
    /// Handles both right and wrong clicks; the bool says which.
    /// </summary>
    void OnShapeClick(bool matchDone, A_LetterElement target)
    {
        // Once the game is dead, late clicks neither play sounds nor cost further lives.
        if(gameIsDead)
        {
            return;
        }
        if (matchDone)
        {
            _sManager.Play(elementGoodSoundclip);
            Instantiate(bigStarFX, target.transform.position, Quaternion.identity);
        }
        else
        {
            _sManager.Play(elementBadSoundclip);
            // The count returned after the decrement decides the end, and zero or below ends the
            // game with a bad result.
            if (lifeHud.decreaseLifes() <= 0)
            {
                Debug.Log("END GAME BAD!");
                die(DIE_STATUS.BAD);
            }
        }
    }

    private void LetterSequence_OnGameEnd()
    {
        die(DIE_STATUS.GOOD);
    }
}
