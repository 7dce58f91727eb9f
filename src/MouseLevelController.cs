/*
 * Walks the player through mouseLevels in order, moving the camera to each. Each step cleans up
 * sounds, plays the mouse sound and advances levelIndex, ending with a good result past the last
 * level. It then moves the camera, hides the previous level, picks a question, registers its voice
 * clip, and waits for the mouse sound to end. Only after that wait does it enable clicks and ask.
 * Wrong answers play a random bad clip and cost a life. Right answers clear sounds and play the
 * good clip. The relisten button replays the current question while one is set and not already
 * playing.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using Scripts.Interface;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MouseLevelController : MainGameScript
{
    [Header("References")]
    public LifeHUD lifeHud;
    public GameObject relistenButton;
    public AudioClip[] badClips;
    public AudioClip goodClip;
    public AudioClip elementBadClip;
    public AudioClip _mouseClip;

    [SerializeField]
    Transform _cam;
    [SerializeField]
    public MouseLevel[] mouseLevels;
    [SerializeField]
    private int levelIndex;

    [Header("Settings")]
    [SerializeField]
    private float moveDuration = 0.5f;
    [SerializeField]
    private Ease moveType = Ease.InExpo;

    SoundManager _sManager;
    SoundClip elemntMouseSoundclip;
    SoundClip askedSoundClip;
    SoundClip goodSoundClip;
    List<SoundClip> badSoundclips;
    public void Start()
    {
        SoundManager.reset();  
        _sManager = SoundManager.getInstance();
        elemntMouseSoundclip = _sManager.addSound(_mouseClip, "SFX");
        badSoundclips = _sManager.addSounds(badClips, "SFX");
        goodSoundClip = _sManager.addSound(goodClip, "SFX");

        foreach (var level in mouseLevels)
        {
            level.OnLevelDone += LevelDone;
            level.OnElementClick += ElementClick;
        }

        relistenButton.AddComponent<MouseEventSystem>().MouseEvent += DoRelisten;
        // levelIndex is incremented before use. With -1 in the inspector the first level shown is
        // element 0, and with 0 it is element 1.
        StartCoroutine(executeMoveAsync(levelIndex));
    }

    private void DoRelisten(GameObject target, EduUtils.Events.MouseEventType type)
    {
        if(type == EduUtils.Events.MouseEventType.CLICK)
        {
            if(_sManager != null && askedSoundClip != null && !_sManager.IsPlaying(askedSoundClip))
            {
                _sManager.Play(askedSoundClip);
            }
        }
    }

    void ElementClick(bool good)
    {
        if (!good)
        {
            // The index is drawn over badClips and used on badSoundclips, which addSounds built
            // from that same array.
            badSoundclips[new Randomizer(badClips).getRandom()].Play();
            if (lifeHud.decreaseLifes() <= 0)
            {
                Debug.Log("End game bad!");
                die(DIE_STATUS.BAD);
                // The return skips nothing further in this branch but leaves the method right
                // after the bad end.
                return;
            }
        }
        else
        {
            _sManager.CleanUp();
            // Clearing the asked clip turns the relisten button off until the next level registers
            // a new one.
            askedSoundClip = null;
            goodSoundClip.Play();
        }
    }
    void LevelDone()
    {
        // The coroutine works from the levelIndex field, not from this argument.
        StartCoroutine(executeMoveAsync(levelIndex));
    }
    IEnumerator executeMoveAsync(int level)
    {
        // Sounds from the previous step are cleared first, so the voice clip registered below is
        // the only question clip.
        _sManager.CleanUp();
        _sManager.Play(elemntMouseSoundclip);
        levelIndex++;
        if (levelIndex >= mouseLevels.Length)
        {
            die(DIE_STATUS.GOOD);
            yield break;
        }
        MouseLevel _level = mouseLevels[levelIndex];
        _level.gameObject.SetActive(true);
        Vector3 destination = _level.transform.position;
        var tween = _cam.DOMove(new Vector3(destination.x, destination.y, -10.0f), moveDuration).SetEase(moveType);
        // The camera move to the first level is not awaited. For later levels the previous level
        // stays visible until the camera arrives.
        if (levelIndex > 0)
        {
            yield return tween.WaitForCompletion();
        }
        int backIndex = levelIndex - 1;
        if (backIndex >= 0)
        {
            mouseLevels[backIndex].gameObject.SetActive(false);
        }
        _level.SetRandomQuestion();
        askedSoundClip = _sManager.addSound(_level.askedClip, "VOICE");
        // Clicks stay disabled and the question is not asked until the mouse sound has finished.
        while(_sManager.IsPlaying(elemntMouseSoundclip))
        {
            yield return new WaitForEndOfFrame();
        }

        _level.EnableEvents(true);
        askedSoundClip.Play();
    }
}
