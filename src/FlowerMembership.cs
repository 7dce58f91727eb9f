/*
 * Runs a round-based matching game in which each garden blinks one flower and the player clicks
 * the can whose charName equals that flower's membershipName. A correct click sends the can on its
 * watering trip. When the can's return raises OnWetComplete, the garden either blinks another
 * flower or, once complete, the next garden is spawned and the camera pans to it. Wrong clicks
 * cost a life, and clicks are ignored while any can is away from rest. The game ends good after
 * the last garden and bad when lives run out.
 */
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Sound;
using Scripts.Interface;
using UnityEngine;

public class FlowerMembership : MainGameScript
{
    public EduUtils.GameUtil.LifeHUD lifeHud;

    public AudioClip goodFXClip;
    public AudioClip badFXClip;
    public CanHolder [] cans;
    public Transform cam;

    public GardenFlower [] gardens;
    private int currentGardenIndex = 0;
    private GardenFlower currentGarden;
    private SoundManager sManager;
    private SoundClip goodFXSoundclip;
    private SoundClip badFXSoundclip;

    /// <summary>
    /// Can of the previous accepted click, cleared after each watering, used to ignore a repeated
    /// wrong click on the same can.
    /// </summary>
    private CanHolder lastTarget;

    bool canClick
    {
        get
        {
            return !inTransition();
        }
    }

    public void Start()
    {
        SoundManager.reset();

        sManager = SoundManager.getInstance();

        goodFXSoundclip = sManager.addSound(goodFXClip, "SFX");
        badFXSoundclip = sManager.addSound(badFXClip, "SFX");

        foreach (CanHolder can in cans)
        {
            // Each can gets a mouse event component at runtime, so clicks reach OnCanClick with
            // the can as target.
            can.gameObject.AddComponent<Can_MouseEventSystem>().MouseEvent += OnCanClick;
            can.OnWetComplete += Can_OnWetComplete;
        }
        SpawnGarden();
    }

    private void Can_OnWetComplete(CanHolder can)
    {
        can.ResetLayer();
        // isCompleted is checked before asked is incremented: with toAsk 3 and asked 0, the first
        // flower plus three more are watered, and the fourth return advances.
        if (currentGarden.isCompleted)
        {
            currentGardenIndex++;
            if(currentGardenIndex >= gardens.Length)
            {
                Debug.Log("END GAME GOOD!");
                die(DIE_STATUS.GOOD);
                return;
            }
            SpawnGarden();
        }
        else
        {
            currentGarden.BlinkRandomFlower();
            currentGarden.asked++;
        }

        lastTarget = null;
    }

    private void OnCanClick(CanHolder target, EduUtils.Events.MouseEventType type)
    {
        if (type == EduUtils.Events.MouseEventType.Click)
        {
            if (canClick && target.isReseted)
            {
                sManager.CleanUp();
                if (currentGarden.SelectedFlower.membershipName.Equals(target.charName))
                {
                    goodFXSoundclip.Play();
                    target.IncreaseLayer();
                    target.MoveToPosition(currentGarden.FlowerPosition, false, currentGarden.offset_x);
                    currentGarden.SelectedFlower.StopBlink();
                    
                }
                else
                {
                    // Two wrong clicks in a row on the same can cost only one life.
                    if(lastTarget != null && lastTarget == target)
                    {
                        return;
                    }
                    badFXSoundclip.Play();
                    if(lifeHud.decreaseLifes() <= 0)
                    {
                        Debug.Log("END GAME BAD!");
                        die(DIE_STATUS.BAD);
                    }
                    Debug.Log("Bad!");
                }
                lastTarget = target;
            }
           
        }
    }

    void SpawnGarden()
    {
        currentGarden = gardens[currentGardenIndex];
        currentGarden.gameObject.SetActive(true);
        currentGarden.BlinkRandomFlower();
        
        if (currentGardenIndex != 0)
        {
            // The camera keeps its z and moves to the garden's x plus offset_x; the previous
            // garden is disabled only after the pan ends, so both are visible during it.
            cam.transform.DOMove(new Vector3(currentGarden.transform.position.x + currentGarden.offset_x, currentGarden.transform.position.y, cam.transform.position.z), 1.0f).SetEase(Ease.OutExpo).OnComplete(()=> {
                if(currentGardenIndex > 0)
                    gardens[currentGardenIndex - 1].gameObject.SetActive(false);
                });
        }
    }

    bool inTransition()
	{
		foreach (CanHolder can in cans)
		{
			if (!can.isReseted)
			{
				return true;
			}

		}
		return false;
	}
}
