/*
 * Drives the round loop. Start builds a twenty-entry letter list from the five crate letters
 * shuffled four times, builds per-letter index arrays over referenceElements, and treats the path
 * controller's last-waypoint destroy as a failed run. DoElementSpawn replaces the previous
 * element, starts its path, picks its letter from the list, then has the crate controller place
 * letters. When an element ends, crate events are unhooked, the index advances and the result is
 * reported. A success waits for the star effect to finish, while a failure continues at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;
using Random = System.Random;

public class S_ElementSpawner : MonoBehaviour {
    public S_Letter[] referenceElements;
    public S_PathController pathController;
    public S_CrateController crateController;
    public ParticleSystemCleaner bigStarsFX;
    public List<string> elementsList = new List<string>();
    private EduUtils.GameUtil.Randomizer[] _elementsRandomizer;
        

    //Getters and setters ==========
    public S_Element SpawnedElement { get; private set; }

    public event UnityAction<string> OnSpawn;

    public List<int[]> sortedElementsArray = new List<int[]>(5); 

    //Prefabs 
    public S_Element elementPrefab;
    public Transform spawnPoint;

    //Set by inspector
    public int elementsToAsk;
    private int currentElementIndex;
    private Randomizer letterRandomizer;

    public void Start() {
        
        elementsList = GetRandomElements();
        _elementsRandomizer = new Randomizer[sortedElementsArray.Count];
        for (var i = 0; i < sortedElementsArray.Count; i++)
        {
            // Entry i holds the referenceElements indices whose letter equals crate letter i. For
            // example, entry 4 collects the indices for "s".
            sortedElementsArray[i] = SetArrayElements(crateController.Crates[0].CrateLettersArray[i]);
            _elementsRandomizer[i] = new Randomizer(sortedElementsArray[i]);
        }
        
        pathController.OnElementDestroy += (isLastWaypoint) =>
        {
            if (isLastWaypoint)
            {
                // Reaching the last waypoint counts as a failed run with no crate attached.
                OnTargetPathComplete(null, false);
            }
        };
        StartCoroutine(DoElementSpawn());
    }

    private int[] SetArrayElements(string letter)
    {
        List<int> tempArray = new List<int>();
        for (var i = 0; i < referenceElements.Length; i++)
        {
            if (referenceElements[i].AtachedLetter.Equals(letter))
            {
                tempArray.Add(i);
            }
        }

        return tempArray.ToArray();
    }

    IEnumerator DoElementSpawn() {
        if (SpawnedElement != null) {
            Destroy(SpawnedElement.gameObject);
        }

        SpawnedElement = Instantiate(elementPrefab);
        if (letterRandomizer == null)
        {
            letterRandomizer = new Randomizer(SpawnedElement.children);
        }
        
        SpawnedElement.transform.position = spawnPoint.position;
        SpawnedElement.targetReached += OnTargetPathComplete;
        SpawnedElement.DoPath();

        // Maps the listed letter to its position in the crate letter array and shows that child.
        // For example, "a" gives 3.
        SpawnedElement.setCurrentChildIndex(Array.IndexOf(crateController.Crates[0].CrateLettersArray, elementsList[currentElementIndex]));
        crateController.SetCratesLetters();
        // Waits for the end of the frame before reading the current child's nested name for
        // OnSpawn.
        yield return new WaitForEndOfFrame();
        OnSpawn?.Invoke(SpawnedElement.CurrentChild.GetComponent<ObjectSequence>().CurrentChild.name);
    }
    
    private void OnTargetPathComplete(S_Crate crate, bool good)
    {
        crateController.RemoveEvents();
        // Advanced before the end check. With elementsToAsk set to 3, the third result ends the
        // game.
        currentElementIndex++;
        crateController.OnComplete(good);
        
        if (good)
        {
            ParticleSystemCleaner currFX = Instantiate(bigStarsFX, crate.transform.position, Quaternion.identity);
            currFX.ParticleSystemDone += S_ElementSpawner_ParticleSystemDone;
        }
        else
        {
            // A failed run skips the effect and goes straight to the end check or the next spawn.
            S_ElementSpawner_ParticleSystemDone(null);
        }
    }

    private void S_ElementSpawner_ParticleSystemDone(ParticleSystemEvent target)
    {
         if (currentElementIndex >= elementsToAsk)
            {
                crateController.OnGameEnd();
                Debug.Log("GAME DONE");
                return;
            }

        StartCoroutine(DoElementSpawn());
    }

    List<string> GetRandomElements()
    {
        var letters = crateController.Crates[0].CrateLettersArray;

        List<string> tempList = new List<string>();
        for (int i = 0; i < 4; i++)
        {
            // The same array is shuffled on each pass and AddRange copies its current order, so
            // each block of five holds every letter once.
            ArrayUtils.randomize(ref letters);
            tempList.AddRange(letters);
        }

        return tempList;
    }
}
