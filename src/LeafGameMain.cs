/*
 * Sets up the leaf game's sounds and result handling around a LeafSpawner. Start checks the
 * spawner, resets the SoundManager, registers two clips, starts spawning, and only then
 * subscribes. An event raised during StartSpawn itself would therefore not reach this class. Wrong
 * clicks cost a life, and the game ends badly at zero lives. When the spawner reports the game
 * done, all leaves are removed and the good end waits for the pickup sound to play.
 */
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using Scripts.Interface;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeafGameMain : MainGameScript
{
    [Header("References")]
    public LifeHUD lifeHud;
    public AudioClip _elementClickClip;
    public AudioClip _elementPickupClip;
    public LeafSpawner leafSpawner;

    SoundManager _sManager;
    SoundClip elementClickSoundclip;
    SoundClip elementPickupSoundclip;

    public void Start()
    {
        if(leafSpawner == null)
        {
            // A missing spawner stops Start before any sound setup.
            throw new System.Exception("Please assign leafSpawner reference!");
        }
        SoundManager.reset();
        _sManager = SoundManager.getInstance();
        elementClickSoundclip = _sManager.addSound(_elementClickClip,"SFX");
        elementPickupSoundclip = _sManager.addSound(_elementPickupClip, "SFX");

        leafSpawner.StartSpawn();
        leafSpawner.OnGameDeadDelegate += LeafGameDone;
        leafSpawner.OnElementClickEvent += OnElementClick;
    }

    /// <summary>
    /// Handles right and wrong clicks; good selects the sound. Only wrong clicks cost a life.
    /// </summary>
    private void OnElementClick(bool good)
    {
        if (gameIsDead)
        {
            return;
        }
        _sManager.Play(good ? elementPickupSoundclip : elementClickSoundclip);
        if (!good)
        {
            if( lifeHud.decreaseLifes() <= 0)
            {
                Debug.Log("END GAME BAD!");
                die(DIE_STATUS.BAD);
            }
        }        
    }

    void LeafTakeLife()
    {
        _sManager.Play(elementClickSoundclip);
    }

    void LeafGameDone()
    {
        // Leaves are removed first, and the good result follows after the wait.
        leafSpawner.KillAll();
        StartCoroutine(waitForSoundCompletion());
    }

    IEnumerator waitForSoundCompletion()
    {
        // Plays the pickup sound and waits its Length in seconds before declaring a good end.
        yield return new WaitForSeconds(_sManager.Play(elementPickupSoundclip).Length);
        die(DIE_STATUS.GOOD);
    }
}
