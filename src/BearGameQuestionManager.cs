/*
 * Runs the bear game by picking a random set child from the sequence, wiring that SetDefinition's
 * events, registering its sounds, and opening it for clicks once the bear is home and the prompt
 * sound has finished. Wrong clicks play the bad sound and cost a life, and the game ends as BAD
 * when lives reach zero. Each completed set counts toward toAsk; at that count the game ends as
 * GOOD, otherwise the next set is put. setDefinition and soundClips are shared by PutQuestion and
 * the relisten button, so the button depends on a set having been put.
 */
using EduUtils;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using Scripts.Interface;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BearGameQuestionManager : MainGameScript
{
    [Header("References")]
    public GameObject relisteButton;
    public LifeHUD lifeHud = null;

    public AudioClip _elementGoodClickClip;
    public AudioClip _elementBadClickClip;


    [SerializeField] ObjectSequence setsSequences = null;

    [Header("Settings")]
    [SerializeField]private int toAsk = 0;
    [SerializeField] [ReadOnly]private int asked = 0;

    private SetDefinition setDefinition = null;
    private Randomizer setRandomizer = null;

    private SoundManager _sManager;

    private SoundClip elementGoodClickSoundClip;
    private SoundClip elementBadClickSoundclip;

    private List<SoundClip> soundClips;

    public IEnumerator Start()
    {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();

        elementGoodClickSoundClip = _sManager.addSound(_elementGoodClickClip, "SFX");
        elementBadClickSoundclip = _sManager.addSound(_elementBadClickClip, "SFX");

        relisteButton.AddComponent<MouseEventSystem>().MouseEvent += OnRelistenButtonClick;

        setRandomizer = new Randomizer(setsSequences.children);
        StartCoroutine(PutQuestion());

        // By the end of this frame the coroutine started above has already assigned setDefinition
        // and soundClips. The replay below does nothing while the prompt is still playing.
        yield return new WaitForEndOfFrame();
        OnRelistenButtonClick(null, MouseEventType.CLICK);
    }
    private void OnRelistenButtonClick(GameObject target, MouseEventType type)
    {
        // The replayed clip is the one at the index last drawn by the set's place randomizer,
        // which is the current prompt. It is not restarted while already playing.
        if (type == MouseEventType.CLICK && !_sManager.IsPlaying(soundClips[setDefinition.GoodPlaceRandomizer.randomRule.getLastBlock()]))
            _sManager.Play(soundClips[setDefinition.GoodPlaceRandomizer.randomRule.getLastBlock()]);
    }
    private IEnumerator PutQuestion()
    {       
        Debug.Log("asking");
        setsSequences.setCurrentChildIndex(setRandomizer.getRandom());
        setDefinition = setsSequences.GetCurrentSavedComponent<SetDefinition>();

        setDefinition.Execute();       
        // Handlers are removed before they are added, so a set shown twice keeps one of each.
        setDefinition.OnSetComplete -= SetCompleted;
        setDefinition.OnSetComplete += SetCompleted;
        setDefinition.OnShapeClick -= ShapeClickEvent;
        setDefinition.OnShapeClick += ShapeClickEvent;
        // Clicks stay blocked until the bear is home and the prompt has played through, and are
        // reopened at the end of this coroutine.
        setDefinition.canClick = false;
        setDefinition.OnAsk -= LaunchSound;
        setDefinition.OnAsk += LaunchSound;

        soundClips = _sManager.addSounds(setDefinition.setSounds);

        // Polls once per frame until the bear has finished both its walk and its reset.
        while (Bear.Instance.bearState == Bear.BearState.MOVING || Bear.Instance.bearState == Bear.BearState.RESSETING)
            yield return new WaitForEndOfFrame();

        OnRelistenButtonClick(null, MouseEventType.CLICK);
        while (_sManager.IsPlaying(soundClips[setDefinition.GoodPlaceRandomizer.randomRule.getLastBlock()]))
            yield return new WaitForEndOfFrame();
        
        setDefinition.canClick = true;
    }
    private void LaunchSound(int index)
    {
        Debug.Log("play");
        _sManager.Play(soundClips[index]);
    }
    private void ShapeClickEvent(bool goodShape)
    {
        _sManager.Play(goodShape ?  elementGoodClickSoundClip : elementBadClickSoundclip);

        if(!goodShape)
        {
            // A result of zero or less from decreaseLifes ends the game as BAD right away.
            if (lifeHud.decreaseLifes() <= 0)
            {
                Debug.Log("END GAME BAD!");
                die(DIE_STATUS.BAD);
            }
        }
    }
    private void SetCompleted()
    {
        // Only completed sets are counted. For example, with toAsk 3 the third OnSetComplete ends
        // the game as GOOD.
        asked++;
        if (asked >= toAsk)
        {
            Debug.Log("END GAME GOOD!");
            die(DIE_STATUS.GOOD);
        }
        else
        {
            StartCoroutine(PutQuestion());
        }  
    }
}
