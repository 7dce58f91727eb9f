/*
 * Connects the letter game to sound and lives. Awake resets the sound manager, registers three
 * effect clips, and subscribes to crate clicks, run results, game end and spawns. Each spawn looks
 * up the voice clip named after the spawned element and plays it; the relisten button replays that
 * clip. A failed run costs a life, and running out of lives ends the game as lost. The
 * controller's game-done event ends it as won.
 */
using System.Linq;
using EduUtils.GameUtil;
using EduUtils.Sound;
using Scripts.Interface;
using UnityEngine;
using Random = UnityEngine.Random;

public class S_LetterMain : MainGameScript
{
    public LifeHUD lifeHud;
    public GameObject relistenButton;
    public S_CrateController crateController;
    public S_ElementSpawner spawner;

    public AudioClip[] elementsClips;

    //Different SFX
    public AudioClip crateClickFXClip;
    public AudioClip crateGoodFXClip;
    public AudioClip crateBadFXClip;
    SoundManager sManager;
    SoundClip crateGoodFXSoundclip;
    SoundClip crateBadFXSoundclip;
    SoundClip crateClickFXSoundclip;
    SoundClip toListenSoundclip;

    public void Awake()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        crateGoodFXSoundclip = sManager.addSound(crateGoodFXClip, "SFX");
        crateBadFXSoundclip = sManager.addSound(crateBadFXClip, "SFX");
        crateClickFXSoundclip = sManager.addSound(crateClickFXClip, "SFX");
        relistenButton.AddComponent<EduUtils.Events.MouseEventSystem>().MouseEvent += DoRelisten;
        sManager.CleanUp();

        crateController.OnCrateClickEvent += CrateClick;
        crateController.OnTargetPathComplete += PlayOneShoot;
        crateController.OnGameDone += GameDone; // Once all elements are sorted
        spawner.OnSpawn += Spawner_OnSpawn; 
    }
 
    private void DoRelisten(GameObject target, EduUtils.Events.MouseEventType type)
    {
        if (type == EduUtils.Events.MouseEventType.CLICK)
        {
            if (toListenSoundclip != null)
            {
                sManager.CleanUp();
                // Skips the replay while the voice is still playing, so repeated clicks do not
                // overlap it.
                if (!sManager.IsPlaying(toListenSoundclip))
                {
                    sManager.Play(toListenSoundclip);
                }
            }
        }
    }

    private void Spawner_OnSpawn(string name)
    {
        sManager.CleanUp();
   
        // Picks the first clip whose name equals the spawned child's name. If no clip matches,
        // fClip is null.
        AudioClip fClip = elementsClips.Where(song => song.name.Equals(name)).FirstOrDefault();
        toListenSoundclip = sManager.addSound(fClip, "VOICE");
        if(toListenSoundclip == null)
        {
            Debug.LogError("Sound with name " + name + " not found!");
            return;
        }
        toListenSoundclip.Play();
    }

    private void GameDone()
    {
        spawner.enabled = false;
        sManager.StopAll();
        die(DIE_STATUS.GOOD);
    }

    private void CrateClick()
    {
        sManager.CleanUp();
        sManager.Play(crateClickFXSoundclip);
    }

    public void PlayOneShoot(bool good)
    {

        // Results arriving after die has run are ignored, so no sound or life loss follows the end
        // of the game.
        if (gameIsDead)
        {
            return;
        }
        sManager.CleanUp();
        sManager.Play(good ? crateGoodFXSoundclip : crateBadFXSoundclip);
        if (!good)
        {
            // The remaining lives are compared with zero, so the failure that takes the last life
            // ends the game as lost.
            if (lifeHud.decreaseLifes() <= 0)
            {
                Debug.Log("END GAME BAD!");
                sManager.StopAll();
                die(DIE_STATUS.BAD);
            }
        }

    }
}
