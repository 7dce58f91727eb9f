/*
 * Connects the level generator's events to sound, lives and the end of the game. Awake registers
 * two effect clips and two lists of voice clips: clips[0] for food type 0 and clips[1] for type 1.
 * It then hooks the replay button and the generator's callbacks. Each request plays the matching
 * voice clip and keeps it for replay until the match is done. A wrong click costs a life and ends
 * the game badly at zero, while the generator's finish ends it well.
 */
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[Serializable]
public class MultidimensionalAudioClipArray : MultiDimensionalArray<AudioClip>
{ 
	public MultidimensionalAudioClipArray(int size) : base(size) { }
}

public class BubuKitchenerMain : MainGameScript
{
	[Header("References")]
	public ObjectSequence kids;
	public GameObject relistenButton;
	public MultidimensionalAudioClipArray[] clips;
	public LifeHUD lifeHud;
	public AudioClip elementBadClip;
	public AudioClip elementGoodClip;

	[SerializeField] BubuKitchener_LevelGenerator bk__levelGenerator;

	SoundManager _sManager;

	SoundClip
		elementGoodSoundclip,
		elementBadSoundclip;

	List<SoundClip>
		pizzaSoundclips,
		pancakeSoundclips;

	SoundClip toListenSoundclip;

	void Awake()
	{
		SoundManager.reset();

		_sManager = SoundManager.getInstance();

		elementBadSoundclip = _sManager.addSound(elementBadClip, "SFX");
		elementGoodSoundclip = _sManager.addSound(elementGoodClip, "SFX");

		// The position of a clip in each list must match the set index that the generator passes
		// to LaunchSound.
		pizzaSoundclips = _sManager.addSounds(clips[0].elements, "VOICE");
		pancakeSoundclips = _sManager.addSounds(clips[1].elements, "VOICE");

		relistenButton.AddComponent<MouseEventSystem>().MouseEvent +=
			DoRelisten;

		bk__levelGenerator.OnFinish += OnGameFinish;
		bk__levelGenerator.MatchDone += OnMatchDone;
		bk__levelGenerator.OnProductClickEvent += OnProductClick;

		bk__levelGenerator.OnAsk += LaunchSound;
	}

	void OnMatchDone()
	{
		// Clearing the handle turns the replay button into a no-op until the next request.
		toListenSoundclip = null;
	}

	void DoRelisten(
		GameObject target,
		MouseEventType type)
	{
		if (type == MouseEventType.CLICK)
		{
			// A replay is ignored while the same clip is still sounding, so repeated clicks never
			// stack voices.
			if (toListenSoundclip != null &&
				!_sManager.IsPlaying(toListenSoundclip))
			{
				_sManager.Play(toListenSoundclip);
			}
		}
	}
	void LaunchSound(int typeIndex, int setIndex)
	{
		// Earlier sounds are cleaned up first and the chosen clip is registered again, so the
		// handle kept for replay is fresh for each request.
		_sManager.CleanUp();
		var clip = typeIndex == 0 ? 
			pizzaSoundclips[setIndex].Clip 
			: pancakeSoundclips[setIndex].Clip;

		toListenSoundclip = _sManager.addSound(clip,"VOICE");
		toListenSoundclip.Play();

		// The clip's name prefix, not typeIndex, decides which child of kids is shown; that
		// child's own sequence then shows one of its children at random.
		if (toListenSoundclip.Clip.name.StartsWith("SB"))
        {
			kids.setCurrentChildIndex(0);
			kids.CurrentChild.GetComponent<ObjectSequence>().setRandomCurrentChildIndex();
        }
		else
        {
			kids.setCurrentChildIndex(1);
			kids.CurrentChild.GetComponent<ObjectSequence>().setRandomCurrentChildIndex();
		}
	}

	void OnProductClick(bool good)
	{
        // After die has been called, late clicks neither play sounds nor take lives.
        if (gameIsDead)
        {
			return;
        }

		if (good)
		{
			_sManager.Play(elementGoodSoundclip);
		}
		else
		{
			_sManager.Play(elementBadSoundclip);

			// decreaseLifes returns the lives left, so the game ends on the click that reaches
			// zero.
			if (lifeHud.decreaseLifes() <= 0)
			{
				Debug.Log("END GAME BAD!");
				die(DIE_STATUS.BAD);
			}
		}
	}

	void OnGameFinish()
	{
		die(DIE_STATUS.GOOD);
	}
}
