using UnityEngine;
using EduUtils.GameUtil;
using System;
using UnityEngine.Events;
using Random = System.Random;

public class S_CrateController : MonoBehaviour
{
    /// <summary>
    /// Index 4 in CrateLettersArray, so this letter always sits behind some crate each round.
    /// </summary>
    readonly int _requiredLetterIndex = 4;

    [Space(20)]
    public S_Crate[] _crates;

    //Getter
    public S_Crate[] Crates { get { return _crates; } }

    public event UnityAction OnElementSpawn;
    public event UnityAction OnCrateClickEvent;
    public event UnityAction<bool> OnTargetPathComplete;
    public event UnityAction OnGameDone;

    /// <summary>
    /// Spawns the required letter at a random S_Crate as well as the letter that the current sequence element is.
    /// Pics a random door for the incorrect spawned element. 
    /// </summary>
    public void SetCratesLetters()
    {
        var spawnedElement = FindObjectOfType<S_ElementSpawner>().SpawnedElement;
        Randomizer radomizer = new Randomizer(Crates);

        _crates[radomizer.getRandom()].AssignLetter(_requiredLetterIndex);

        Randomizer randomizerIncorrect = new Randomizer(Crates);
        // Blocking the required crate's index makes sure the spawned element's letter goes to a
        // different crate.
        randomizerIncorrect.randomRule.addBlock(radomizer.randomRule.getLastBlock());

        if (spawnedElement.CurrentChildIndex != _requiredLetterIndex)
        {
            _crates[randomizerIncorrect.getRandom()].AssignLetter(spawnedElement.CurrentChildIndex);
        }

        Randomizer letterRandomizer = new Randomizer(Crates[0].CrateLettersArray);
        // Letters already placed are blocked so the other crates get different ones; with five
        // letters this only works if there are no more than five crates.
        letterRandomizer.randomRule.addBlock(_requiredLetterIndex);
        letterRandomizer.randomRule.addBlock(spawnedElement.CurrentChildIndex);
        
        for (int i = 0; i < Crates.Length; i++)
        {
            S_Crate currentCrate = Crates[i];
            currentCrate.Interactable = true;
            currentCrate.CrateIndex = i;
            // This adds a handler each round, so RemoveEvents has to run between rounds or clicks
            // would fire more than once.
            currentCrate.OnCrateClickAction += OnCrateClick;
            currentCrate.Interactable = true;
            currentCrate.CloseAtachedDoor();
            // Only crates that did not get a required or spawned letter are given a random one.
            if (i != radomizer.randomRule.getLastBlock() && i != randomizerIncorrect.randomRule.getLastBlock())
            {
                currentCrate.AssignLetter(letterRandomizer.getRandom());
            }
        }

        OnElementSpawn?.Invoke();
    }

    /// <summary>
    /// Removes all subscribed single action events for this class
    /// </summary>
    public void RemoveEvents()
    {
        foreach (S_Crate crate in Crates)
        {
            crate.OnCrateClickAction -= OnCrateClick;
        }
    }

    private void OnCrateClick(S_Crate _crate, int state)
    {
        OnCrateClickEvent?.Invoke();
        
        // Only one door stays open at a time, which keeps the element from passing several open
        // crates; a locked crate keeps its door.
        foreach (S_Crate crate in Crates)
        {
            if (crate != _crate && crate.Interactable)
            {
                crate.CloseAtachedDoor();
            }
        }
    }

    public void OnComplete(bool done)
    {
       OnTargetPathComplete?.Invoke(done);
    }

    public void OnGameEnd()
    {
        OnGameDone?.Invoke();
    }
}
