/*
 * Runs one team-balancing round. At start, one side is filled with a random player count and the
 * other side gets a second random count bounded by the first; the shape opposite the full side
 * becomes the correct one to click. A wrong shape is disabled and reported as false. The right
 * shape reveals the sitting players and hides both shapes. Players then move between the bench and
 * the short team, with each move copying the shown sprite index. The check button compares active
 * objects under both team parents and reports through OnMatchDone.
 */
using System;
using DG.Tweening;
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;

public class Soccer_TeamController : MonoBehaviour
{

    [Header("References")] [SerializeField]
    private GameObject checkButton;
    [SerializeField]
    private ParticleSystemCleaner splashFX;
    public ObjectSequence[] leftTeamPlayers;
    public ObjectSequence[] rightTeamPlayers;
    public ObjectSequence[] sittingPlayers;
    public SpriteRenderer[] clickableShapes;
    public System.Action OnPlayerSelect;
    public Action<bool> OnSideClick;
    public Action<bool, int> OnMatchDone;
    /// <summary>
    /// This is the lower bound for the full side's random count. The upper bound is the left team's
    /// slot count, set in Start.
    /// </summary>
    [Header("Settings")] [SerializeField] private int minActivedPlayers = 3;
    [ReadOnly][SerializeField]
    int maxActivedPlayers;
    private int goodTargetIndex = -1;
    /// <summary>
    /// Set once the correct shape is clicked. Until then, hovering recolors the shapes and team
    /// players cannot be benched.
    /// </summary>
    [SerializeField] bool selected;
    /// <summary>
    /// Latched true after a balanced check. It blocks further checks, shape clicks and player
    /// moves.
    /// </summary>
    bool matchDone;


    // Start is called before the first frame update
    void Start()
    {
        foreach (SpriteRenderer sp in clickableShapes)
        {
            sp.gameObject.AddComponent<SpriteMouseEvent>().MouseEvent += OnTeamShapeClick;
        }
        
        foreach (ObjectSequence sitting in sittingPlayers)
        {
            sitting.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += OnSittingPlayerClick;
        }

        checkButton.AddComponent<MouseEventSystem>().MouseEvent += OnCheckButtonClick;
        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
        // Must run before CreateTeam, which uses it as the loop bound and as the random upper
        // bound.
        maxActivedPlayers = leftTeamPlayers.Length;
        CreateTeam();
    }


    private void OnCheckButtonClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            if (matchDone)
            {
                return;
            }

            Transform leftGO = leftTeamPlayers[0].transform.parent;
            Transform rightGO = rightTeamPlayers[0].transform.parent;

            // Counts active objects recursively with the parents included, so the two counts are
            // equal only when both sides show the same number of players.
            if (activeChildCount(leftGO) == activeChildCount(rightGO))
            {
                matchDone = true;
                Debug.Log("MATCH DONE!");
                OnMatchDone?.Invoke(true, 0);
                ParticleSystemCleaner currSplashFx = GameObject.Instantiate(splashFX, transform.position, Quaternion.identity);
                // A second OnMatchDone, with status 1, is sent when the splash effect reports
                // done.
                currSplashFx.ParticleSystemDone += Soccer_TeamController_ParticleSystemDone;
            }
            else
            {
                OnMatchDone.Invoke(false, 0);
            }
        }
    }

    private void Soccer_TeamController_ParticleSystemDone(ParticleSystemEvent target)
    {
           OnMatchDone?.Invoke(true, 1);
    }

    private void OnSittingPlayerClick(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            OnPlayerSelect?.Invoke();
            AppendPlayer(target);
        }
    }

    private void OnTeamShapeClick(SpriteRenderer target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            if (matchDone)
            {
                return;
            }

            // Only the shape at goodTargetIndex in clickableShapes counts as correct.
            if (Array.IndexOf(clickableShapes, target) == goodTargetIndex)
            {
                Debug.Log("Selected good team!");
                OnSideClick?.Invoke(true);
                foreach (ObjectSequence player in sittingPlayers)
                {
                    player.gameObject.SetActive(true);
                }

                foreach (SpriteRenderer sp in clickableShapes)
                {
                    sp.GetComponent<Collider2D>().enabled = false;
                    sp.color = Color.clear;
                }

                selected = true;
            }
            else
            {
                // Only the wrong shape's BoxCollider2D is disabled, so that shape cannot be
                // clicked again while the other stays available.
                target.GetComponent<BoxCollider2D>().enabled = false;
                OnSideClick?.Invoke(false);
                Debug.Log("Selected bad team! Try hard!");
            }
        }

        // Hover handling runs for every event type after the click branch, and stops once the
        // correct side is chosen.
        if (!selected)
        {
            if (type == MouseEventType.ENTER || type == MouseEventType.OVER)
            {
                target.color = Color.white;
            }

            if (type == MouseEventType.EXIT)
            {
                target.color = Color.clear;
            }
        }
    }

    private void CreateTeam()
    {
        Randomizer clickableShapesRadomizer = new Randomizer(clickableShapes);
        Randomizer left_RightRandomizer = new Randomizer(minActivedPlayers, maxActivedPlayers);
        // Each randomizer draws once here, and later reads use getLastBlock, so the chosen shape,
        // the full-side count and the short-side count stay fixed for the round.
        clickableShapesRadomizer.getRandom();
        left_RightRandomizer.getRandom();
        Randomizer incompleteRandomizer = new Randomizer(1, left_RightRandomizer.randomRule.getLastBlock() - 1);
        Randomizer teamPlayersRandomizer = new Randomizer(leftTeamPlayers);
        incompleteRandomizer.getRandom();
        for (int i = 0; i < maxActivedPlayers; i++)
        {
            // For example, if getLastBlock gives 4 and there are six slots, indices 0 to 4 turn
            // on, giving five players on the full side.
            if (i <= left_RightRandomizer.randomRule.getLastBlock())
            {
                if (clickableShapesRadomizer.randomRule.getLastBlock() == 0)
                {
                    leftTeamPlayers[i].gameObject.SetActive(true);
                }
                else
                {
                    rightTeamPlayers[i].gameObject.SetActive(true);
                }
            }
        }

        // Short-side players are turned on at slot indices drawn from teamPlayersRandomizer. That
        // randomizer is built over leftTeamPlayers, but its indices are used on either array.
        for (int j = 0; j < incompleteRandomizer.randomRule.getLastBlock(); j++)
        {
            if (clickableShapesRadomizer.randomRule.getLastBlock() == 0)
            {
                rightTeamPlayers[teamPlayersRandomizer.getRandom()].gameObject.SetActive(true);
            }
            else
            {
                leftTeamPlayers[teamPlayersRandomizer.getRandom()].gameObject.SetActive(true);
            }
        }


        // The shape opposite the full side is correct. If shape 0 was drawn, the left side is full
        // and shape 1 is the answer.
        goodTargetIndex = (clickableShapesRadomizer.randomRule.getLastBlock() == 0 ? 1 : 0);

        // Only the short team's players get click handlers, so only they can be sent to the bench.
        incompleteTeamSequence = goodTargetIndex == 0 ? leftTeamPlayers : rightTeamPlayers;
        foreach (ObjectSequence sequence in incompleteTeamSequence)
        {

            sequence.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += OnTeamPlayerClick;
        }
    }

    ObjectSequence[] incompleteTeamSequence;

    private void OnTeamPlayerClick(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            if (matchDone || !selected)
            {
                return;
            }

            // Takes the first inactive bench player in array order, without shuffling. If the
            // bench has no inactive player, nothing happens.
            ObjectSequence tempPlayer = FoundInactivePlayer(sittingPlayers ,false);
            if (tempPlayer != null)
            {
                tempPlayer.gameObject.SetActive(true);
                tempPlayer.setCurrentChildIndex(target.CurrentChildIndex);
                target.gameObject.SetActive(false);
                OnPlayerSelect?.Invoke();
            }
        }
    }


    private void AppendPlayer(ObjectSequence player)
    {
        if (matchDone)
        {
            return;
        }

        // Searches the short team in shuffled order, so a sitting player lands in a random free
        // slot.
        ObjectSequence tempPlayer = FoundInactivePlayer(incompleteTeamSequence);

        if (tempPlayer == null)
        {
            return;
        }

        tempPlayer.startRandom = false;
        tempPlayer.gameObject.SetActive(true);
        tempPlayer.setCurrentChildIndex(player.CurrentChildIndex);
        player.gameObject.SetActive(false);
    }

    public int activeChildCount(Transform t)
    {
        int count = 0;

        recursiveAction(t, (Transform child) =>
        {
            count += child.gameObject.activeSelf ? 1 : 0;
        });
        return count;
    }

    public void recursiveAction(Transform t, System.Action<Transform> action)
    {
        action(t);
        foreach (Transform child in t)
        {
            recursiveAction(child, action);
        }
    }

    ObjectSequence FoundInactivePlayer(ObjectSequence[] sequenceArray, bool randomize = true)
    {
        ObjectSequence foundPlayer = null;
        if (randomize)
        {
            ArrayUtils.randomize(ref sequenceArray);
        }
        foreach (ObjectSequence member in sequenceArray)
        {
            if (!member.gameObject.activeSelf)
            {
                foundPlayer = member;
                break;
            }
        }

        return foundPlayer;
    }
}
