/*
 * Drives the vowel-counting round. It starts the spawner and plays the voice clip named after each
 * spawned element. Each wand answer plays a good or bad sound, and a wrong answer costs a life.
 * When the spawner reports all elements done, the elf sequence switches to child 1 and the game
 * ends well two seconds later.
 */
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using Scripts.Interface;
using System.Collections;
using System.Linq;
using UnityEngine;

public class VowelsCountMain : MainGameScript {
    public LifeHUD lifeHud;
    public AudioClip[] clips;
    public AudioClip elementGoodClip;
    public AudioClip elementBadClip;

    public GameObject relistenButton;

    SoundManager _sManager;
    SoundClip elementGoodSoundclip;
    SoundClip elementBadSoundclip;
    SoundClip toListenSoundClip;

    public void Start() {
        if (vowelsSpanwer == null)
            throw new System.Exception("vowelsSpanwer is not assigned!");

        // The relisten button replays the current voice clip on click. It does nothing before the
        // first spawn or while the clip is already playing.
        relistenButton.AddComponent<MouseEventSystem>().MouseEvent += DoRelisten;

        SoundManager.reset();
        _sManager = SoundManager.getInstance();
        elementGoodSoundclip = _sManager.addSound(elementGoodClip, "SFX");
        elementBadSoundclip = _sManager.addSound(elementBadClip, "SFX");

        vowelsSpanwer.OnGameDone += GameDoneEvent;
        vowelsSpanwer.OnWandClickEvent += WandClick;
        // The handlers are attached before Spawn so that the first element's voice clip also
        // plays.
        vowelsSpanwer.OnSpanwEvent += VowelsSpanwer_OnSpanwEvent;
        vowelsSpanwer.Spawn();
    }

    private void VowelsSpanwer_OnSpanwEvent() {
        // Picks the clip whose name equals the spawned child's name. Each spawn registers a new
        // VOICE clip.
        var sound = clips.Where(song => song.name.Equals(vowelsSpanwer.currentAskedElement)).FirstOrDefault();
        toListenSoundClip = _sManager.addSound(sound, "VOICE");
        toListenSoundClip.Play();
    }

    private void DoRelisten(GameObject target, MouseEventType type) {
        if(type == MouseEventType.CLICK) {
            if(toListenSoundClip!=null&&!_sManager.IsPlaying(toListenSoundClip))
                _sManager.Play(toListenSoundClip);
        }
    }

    void WandClick(bool good, string elementName) {
        if (gameIsDead)
            return;

        _sManager.Play(good ? elementGoodSoundclip : elementBadSoundclip);

        if (!good) {
            if(lifeHud.decreaseLifes() <= 0) {
                Debug.Log("END GAME BAD!");
                die(DIE_STATUS.BAD);
            }
        }
    }

    public VowelsSpawner vowelsSpanwer;
    public ObjectSequence elfSequence;

    void GameDoneEvent() {
        elfSequence.setCurrentChildIndex(1);
        StartCoroutine(ExecuteAsync());
    }

    IEnumerator ExecuteAsync() {
        yield return new WaitForSeconds(2);
        Debug.Log("Done!");
        die(DIE_STATUS.GOOD);
    }
}
