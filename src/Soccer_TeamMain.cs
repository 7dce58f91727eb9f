/*
 * Runs the soccer rounds. Start registers three effect clips and loads the first team. Each
 * LoadTeam instantiates a fresh copy of the team prefab at the next stored position, wires its
 * events to sounds and life loss, and tweens the camera to it; the previous copy is destroyed when
 * the tween finishes. A wrong side or an unbalanced check plays the bad sound and takes a life.
 */
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Sound;
using Scripts.Interface;
using UnityEngine;

public class Soccer_TeamMain : MainGameScript
{
    public LifeHUD lifeHud;
    public AudioClip clickClip;
    public AudioClip goodClip;
    public AudioClip badClip;
    public Transform[] _positions;
    public Transform _cam;
    private Vector3 _position = Vector3.zero;
    public Soccer_TeamController teamController;
    /// <summary>
    /// Starts at -1, so the first LoadTeam moves it to 0 and stores _positions[0] for the next
    /// team. The first team sits at the origin.
    /// </summary>
    int teamCount = -1;
    Soccer_TeamController _lastTeam;
    Soccer_TeamController _teamController;
    private SoundManager _sManager;
    SoundClip clickSoundclip;
    SoundClip goodSoundclip;
    SoundClip badSoundclip;
    public int asked;
    public int toAsk;
    // Start is called before the first frame update
    void Start()
    {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();
        clickSoundclip = _sManager.addSound(clickClip, "SFX");
        goodSoundclip = _sManager.addSound(goodClip, "SFX");
        badSoundclip = _sManager.addSound(badClip, "SFX");
        LoadTeam();
    }

    private void LoadTeam()
    {
        if (_teamController != null)
        {
            // Keeps the old copy alive until the camera arrives, so it stays visible during the
            // move.
            _lastTeam = _teamController;
        }
        
        
        _teamController = GameObject.Instantiate(teamController);
        _teamController.gameObject.SetActive(true);
        _teamController.transform.position = _position;
        _teamController.OnMatchDone += MatchDone;
        _teamController.OnPlayerSelect += OnPlayerClick;
        _teamController.OnSideClick += OnTeamSideSelect;
        _cam.DOMove(new Vector3(_teamController.transform.position.x, _teamController.transform.position.y, -10), 2)
            .SetEase(Ease.OutExpo).OnComplete(() =>
            {
                ExecuteKill();
            });
        teamCount++;
        _position = _positions[teamCount].position;
    }

    private void OnTeamSideSelect(bool goodTeam)
    {
        _sManager.Play(goodTeam ? goodSoundclip : badSoundclip);

        if (!goodTeam)
        {
            TakeLife();
        }
    }

    private void OnPlayerClick()
    {
        clickSoundclip.Play();
    }

    private void ExecuteKill()
    {
        if (_lastTeam != null)
        {
            Destroy(_lastTeam.gameObject);
        }

    }

    private void MatchDone(bool good, int status)
    {
        _sManager.Play(good ? goodSoundclip : badSoundclip);
        if (!good)
        {
            TakeLife();
        }
        // Status 0 is the check result itself. Only the status 1 report, sent after the splash
        // effect, advances the game.
        if (status == 0)
        {
            return;
        }

        // The count is compared before it is incremented. Starting from 0 with toAsk set to 2, the
        // game ends at the third completed team.
        if (asked>= toAsk)
        {
            Debug.Log("Game end done!");
            die(DIE_STATUS.GOOD);
            return;
        }

        asked++;
        LoadTeam();
    }

    private void TakeLife()
    {
        if (lifeHud != null)
        {
            if (lifeHud.decreaseLifes() <= 0)
            {
                Debug.Log("End game bad!");
                die(DIE_STATUS.BAD);
            }
        }
    }
}
