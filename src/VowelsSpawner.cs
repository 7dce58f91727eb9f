/*
 * Runs the rounds of the vowel game. Spawn drops an element from the spawn height to the screen
 * height, and its arrival shuffles the wands and raises them in turn. A wand whose number equals
 * the element's vowel count resets the wands and dissolves the element. The element's destruction
 * spawns the next one until toAsk elements have been asked, then OnGameDone fires.
 */
using DG.Tweening;
using EduUtils.Common;
using EduUtils.GameUtil;
using System;
using UnityEngine;

public class VowelsSpawner : MonoBehaviour {

    [Header("References")]
    [SerializeField] private VowelsElement vowelsElementPrefab;
    [SerializeField] private VowelsWandEventListener[] wands;

    [Header("Settings")]
    [SerializeField] private float ELEMENT_SPAWN_Y;
    [SerializeField] private float ELEMENT_SCREEN_Y;
    [SerializeField] private float ELEMENT_SPAWN_X;
    [SerializeField] private int toAsk;
    [SerializeField][ReadOnly] private int asked; 

    public event Action OnGameDone;
    public event Action<bool,string> OnWandClickEvent;
    public event Action OnSpanwEvent;

    public string currentAskedElement { get; private set; }

    bool gameIsDead;
    VowelsElement vowelsElement;
    Randomizer vowelsElementRandomizer = null;

    public void Start() {
        if (vowelsElementPrefab == null) {
            throw new Exception("Please assign vowelsElementPrefab reference!");
        }

        foreach (VowelsWandEventListener wand in wands) {
            wand.OnWandClickEvent += OnWandClick;
        }
    }

    void OnWandClick(VowelsWandEventListener wand) {
        if(vowelsElement == null) {
            throw new Exception("vowelsElement is null!");
        }
        // A wrong wand only reports the answer; that wand has already made itself inactive, while
        // the others stay clickable.
        var good = wand.WandNumber == vowelsElement.VowelsCount;

        OnWandClickEvent?.Invoke(good, vowelsElement.CurrentChild.name);

        if (good) {
            ResetAll();
        }
    }

    public void Spawn() {
        Vector3 position = new Vector3(ELEMENT_SPAWN_X, ELEMENT_SPAWN_Y, 0);
        Vector3 destinationPosition = new Vector3(ELEMENT_SPAWN_X, ELEMENT_SCREEN_Y, 0);
        vowelsElement = Instantiate(vowelsElementPrefab, position, Quaternion.identity);

        // Built once from the first element's children and then reused, so every element is
        // expected to share that child layout.
        if (vowelsElementRandomizer == null)
            vowelsElementRandomizer = new Randomizer(vowelsElement.children);

        vowelsElement.setCurrentChildIndex(vowelsElementRandomizer.getRandom());
        vowelsElement.Move(destinationPosition);

        vowelsElement.OnElementReachedPosition += ElementReached;
        vowelsElement.OnElementDestroyed += ElementDestroyed;

        asked++;
        currentAskedElement = vowelsElement.CurrentChild.name;

        OnSpanwEvent?.Invoke();
    }

    void ElementDestroyed() {
        // asked counts spawns, so with toAsk 3 the third element's destruction ends the game
        // instead of spawning another.
        gameIsDead = asked >= toAsk;

        if (gameIsDead) {
            Debug.Log("Game done!");
            OnGameDone?.Invoke();

            return;
        }

        Spawn();
    }

    void ElementReached() {
        // Shuffles the array, then delays each wand's rise by 0.1 s per slot: 0, 0.1, 0.2 and so
        // on.
        ArrayUtils.randomize(ref wands);
        for (int i = 0; i < wands.Length; i++) {
            wands[i].Init(i * 0.1f);
        }
    }

    void ResetAll() {
        foreach (var item in wands) {
            item.DoReset();
        }

        if (vowelsElement != null)
            vowelsElement.ExecuteDestroy();
    }
}
