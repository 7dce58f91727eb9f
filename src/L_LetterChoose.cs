/*
 * Links the letter spawner to sound and lives. Each spawned item plays its matching voice clip,
 * and each click plays a good or bad effect, with a wrong click costing a life. The game ends well
 * when the spawner runs out or asked reaches toAsk, and badly when lives reach zero.
 */
using System.Collections.Generic;
using System.Linq;
using EduUtils.Common;
using EduUtils.Events;
using UnityEngine;
using EduUtils.Sound;
using Scripts.Interface;
using EduUtils.GameUtil;

public class L_LetterChoose : MainGameScript
{
	[Header("References")]
	public GameObject relistenButton;
	public AudioClip[] clips;
	public LifeHUD lifeHud;
	public AudioClip elementGoodClip;
	public AudioClip elementBadClip;
	public L_LetterSequenceSpawner _letterSpawner;
	public int toAsk;
	[ReadOnly]
	public int asked;

	private SoundManager _sManager;
	private SoundClip elementGoodSoundclip;
	private SoundClip elementBadSoundclip;
	private List<SoundClip> soundClips;
	private SoundClip toListenSoundclip;

	public void Awake()
	{
		// Sounds are registered and events subscribed in Awake, so they exist before the spawner's
		// Start fires its first OnSpawn.
		SoundManager.reset();
		_sManager = SoundManager.getInstance();
		elementGoodSoundclip = _sManager.addSound(elementGoodClip, "SFX");
		elementBadSoundclip = _sManager.addSound(elementBadClip, "SFX");
		soundClips = _sManager.addSounds(this.clips, "VOICE");
		relistenButton.AddComponent<MouseEventSystem>().MouseEvent += DoRelisten;
		_letterSpawner.OnTargetClick += PlayOnClick;
		_letterSpawner.OnSpawn += LaunchSound;
		_letterSpawner.OnNoMoreElements += NoMoreElements;
	}

    private void NoMoreElements()
    {
		die(DIE_STATUS.GOOD);
    }

    private void DoRelisten(GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.MouseDown && toListenSoundclip != null)
		{
			if (!_sManager.IsPlaying(toListenSoundclip))
            {
                _sManager.Play(toListenSoundclip);
            }
		}
	}

	private void LaunchSound(string name)
	{
		// Picks the VOICE clip whose name equals the spawned variant's name and keeps it for
		// relistening.
		toListenSoundclip = _sManager.addSound(soundClips.Where((song) => { return song.Name.Equals(name); }).FirstOrDefault().Clip, "VOICE");
		toListenSoundclip.Play();
	}

    private void PlayOnClick(bool good)
	{
		if (gameIsDead)
			return;
		
		_sManager.Play(good ? elementGoodSoundclip : elementBadSoundclip);
		
		if (!good && lifeHud.decreaseLifes() <= 0)
		{
			Debug.Log("END GAME BAD!");
			die(DIE_STATUS.BAD);
		}
		
		if (good)
		{
			// Clearing it stops the relisten button from replaying an item that is already solved.
			toListenSoundclip = null;
			asked++;
		}

		if (asked >= toAsk )
		{
			_letterSpawner.spawn = false;
			die(DIE_STATUS.GOOD);
		}
	}
}
