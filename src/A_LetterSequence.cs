/*
 * Runs the rounds of the letter game over a fixed set of A_LetterElement slots. Each round marks
 * one or two slots good. It points every slot's outer child at index 0 for good or 1 for bad,
 * picks an inner shape from a good or bad randomizer, and fades all slots in. A clicked slot
 * always dissolves. Good clicks count toward goodToBe, and reaching it plays the head's good
 * animation and starts the next round. Before each round the coroutine clears all flags, dissolves
 * every slot and waits until none is InTransition. The game ends between rounds once the
 * good-shape randomizer has nothing left.
 */
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using System;
using System.Collections;
using UnityEngine;

public class A_LetterSequence : MonoBehaviour
{

    [Header("References")]
    [SerializeField]
    A_LetterElement[] letterElements = null;
    [SerializeField]
    int itemsFound;

    [Header("Settings")]
    [SerializeField]
    [ReadOnly]
    int goodToBe = 2;

    public event Action OnGameEnd;
    public Action OnLevelLoad;
    public Action<bool,A_LetterElement> OnShapeClick;
    public Action<string> OnElementEnter;
    public Action OnElementExit;

    Randomizer sequenceElementRandomizer;
    Randomizer goodElementChildRandomizer;

    public void Start()
    {
        sequenceElementRandomizer = new Randomizer(letterElements);

        // The good-shape pool is read from element 0's child 0 and built once, so all slots must
        // share that child layout. Good shapes are dealt from this single randomizer for the whole
        // game.
        var goodChildren = letterElements[0].children[0].GetComponent<ObjectSequence>().children;
        goodElementChildRandomizer = new Randomizer(goodChildren);


        foreach (var element in letterElements)
        {
            element.OnElementClickEvent += LetterElement_OnElementClickEvent;
            element.OnElementEnter += LetterElement_OnElementEnter;
            element.OnElementExit += LetterElement_OnElementExit;
        }
        MouseEventProccessor.Instance.captureMouseMouveEvents = true;

        LoadSet();
    }

    private void LetterElement_OnElementExit()
    {
        OnElementExit?.Invoke();
    }

    private void LetterElement_OnElementEnter(string elementName)
    {
        OnElementEnter?.Invoke(elementName);
    }

    private void LetterElement_OnElementClickEvent(A_LetterElement target)
    {
        // Right or wrong, the accepted element dissolves, so each element can be picked at most
        // once per round.
        target.Desintegrate();
        if (target.isGoodElement)
        {
            itemsFound++;
            OnShapeClick?.Invoke(true, target);
            // Example: with goodToBe 2, the first good click only counts, and the second starts
            // the next round. During the reset every element is InTransition, so further clicks
            // are ignored.
            if (itemsFound >= goodToBe)
            {
                A_LetterHeadManager.Instance.DoAnimation("bubugood");
                StartCoroutine(LodSetCoroutine());
            }
        }
        else
        {
            A_LetterHeadManager.Instance.DoAnimation("bububad");
            OnShapeClick?.Invoke(false, target);
        }
    }
    IEnumerator LodSetCoroutine()
    {
        // The reset runs immediately when the coroutine starts. The loop then checks once per
        // frame until every fade-out has finished.
        ResetElements();
        while (!elementsAreReady())
        {
            yield return null;
        }
        // The end condition is checked only between rounds, so the round that dealt the last good
        // shape is played to completion first.
        if (!goodElementChildRandomizer.randomRule.hasNumbersLeft())
        {
            OnGameEnd?.Invoke();
            yield break;
        }
        LoadSet();
    }



    void LoadSet()
    {
        // A fresh bad-shape randomizer is built every round from element 1's child 1, so bad
        // shapes are not tracked across rounds.
        Randomizer badElementChildRandomizer = new Randomizer(letterElements[1].children[1].GetComponent<ObjectSequence>().children);
        // Random.Range with int bounds excludes the upper bound, so goodToBe is 1 or 2.
        goodToBe = UnityEngine.Random.Range(1, 3);

        // When the element randomizer has fewer shapes left than goodToBe, only one good shape is
        // dealt, so a refill cannot deal the same shape twice.
        if (sequenceElementRandomizer.randomRule.getNumbersLeft() < goodToBe)
        {
            goodToBe = 1;
        }

        // Because of the guard above, a refill can only happen on the first pick, when the
        // randomizer has no elements left at all. For example, with 1 left goodToBe becomes 1, and
        // with 0 left it becomes 1 and the loop resets first.
        for (int i = 0; i < goodToBe; i++)
        {
            if (!sequenceElementRandomizer.randomRule.hasNumbersLeft())
            {
                sequenceElementRandomizer.randomRule.Reset();
            }
            letterElements[sequenceElementRandomizer.getRandom()].isGoodElement = true;
        }

        for(int i = 0; i < letterElements.Length; i++)
        {
            var target = letterElements[i];
            // Outer child 0 holds the good shapes and child 1 the bad ones. The inner index then
            // selects a shape from the randomizer that matches.
            target.setCurrentChildIndex(target.isGoodElement ? 0 : 1);
            target.CurrentChild.GetComponent<ObjectSequence>().setCurrentChildIndex(target.isGoodElement ? goodElementChildRandomizer.getRandom() : badElementChildRandomizer.getRandom());
            // Integrate runs after both indices are set, so it picks up the newly selected shape's
            // effect.
            target.Integrate();
        }

        OnLevelLoad?.Invoke();
    }

    void ResetElements()
    {
        foreach (var element in letterElements)
        {
            element.isGoodElement = false;
            element.Desintegrate();
        }
        itemsFound = 0;
    }

    bool elementsAreReady()
    {
        // An empty array counts as ready. Otherwise the method returns true only when no element
        // is mid-transition.
        foreach(var element in letterElements)
        {
            if(element.InTransition)
            {
                return false;
            }
        }
        return true;
    }


}
