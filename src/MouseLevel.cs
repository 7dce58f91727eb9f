/*
 * One question level. SetRandomQuestion picks an entry from questions and the clip at the same
 * index in levelClips, so the two arrays must line up by index. Each clickable object reports its
 * click here, and its AssignedString is compared with the current question. A right answer
 * disables all clicks and spawns a star effect, and OnLevelDone fires when that effect finishes.
 * Every result is reported through OnElementClick and handed back to the clicked object.
 */
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using System;
using UnityEngine;

public class MouseLevel : MonoBehaviour
{
    [SerializeField]
    private string[] questions = new string[0];

    [SerializeField]
    private ParticleSystemCleaner starsFX;
    [SerializeField]
    public ClickableObject[] clickableObjects;
    public AudioClip[] levelClips;

    public AudioClip askedClip { get; private set; }
    public string currentQuestion { get; private set; }

    public Action OnLevelDone;
    public Action<bool> OnElementClick;

    public void SetRandomQuestion()
    {
        // A new randomizer is built on every call, so picks are not tracked across calls. The
        // index drawn is read back with getLastBlock.
        Randomizer questionRandomizer = new Randomizer(questions);
        questionRandomizer.getRandom();

        currentQuestion = questions[questionRandomizer.randomRule.getLastBlock()];
        Debug.LogFormat("Asking for: " + currentQuestion);

        askedClip = levelClips[questionRandomizer.randomRule.getLastBlock()];
    }

    private void Awake()
    {
        // An empty array in the inspector means all ClickableObjects in the children are collected
        // instead.
        if(clickableObjects.Length == 0)
        {
            clickableObjects = GetComponentsInChildren<ClickableObject>();
        }
        foreach (var obj in clickableObjects)
        {
            obj.OnObjectClickEvent += OnObjectClick;
        }
    }
    
    void OnObjectClick(ClickableObject r_target)
    {
        // This is an exact, case-sensitive string comparison.
        var right = r_target.AssignedString.Equals(currentQuestion);
        OnElementClick?.Invoke(right);
        if (right)
        {
            Debug.LogFormat("Good!");
            EnableEvents(false);
            // The level is reported done only after the particle system signals completion, not at
            // the click.
            Instantiate(starsFX, transform.position, Quaternion.identity).ParticleSystemDone += MouseLevel_ParticleSystemDone;
        }
        // A wrong object gets false, which HandleResult ignores, but its own clicked flag keeps it
        // from reporting again.
        r_target.HandleResult(right);
    }

    public void EnableEvents(bool interactable)
    {
        foreach(ClickableObject c in clickableObjects)
        {
            c.canClick = interactable;
        }
    }

    private void MouseLevel_ParticleSystemDone(ParticleSystemEvent target)
    {
        OnLevelDone?.Invoke();
    }
}
