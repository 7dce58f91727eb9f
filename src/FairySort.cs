/*
 * Runs a click-to-sort game over a fixed set of elements. Start sizes the rounds by splitting five
 * good picks among three buckets and dropping the empty ones. For each round, LoadLevel chooses
 * which elements show a good variant (outer child 1) or a bad one, and MoveForward slides them
 * onto the points. Clicks go through elementHandleClick to HandleResult, which counts good picks
 * against the current round's target and then either loads the next round or raises
 * OnGameDoneEvent once asked reaches toAsk. SoundEvent carries 0 when a round starts, 2 on any
 * click and 1 on a good pick.
 */
using DG.Tweening;
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;

public class FairySort : MonoBehaviour
{
    [SerializeField]
    private float moveDuration = .5f;

    [SerializeField]
    private Ease moveType = Ease.OutBounce;

    [SerializeField]
    private Animator fairyAnimator;
    [SerializeField]
    private Transform[] points;
    [SerializeField]
    private Transform targetToMove;
    [SerializeField]
    private FairyElement[] elementsSequence;

    [SerializeField]
    private int toAsk;
    [SerializeField, ReadOnly]
    private int asked;
    [SerializeField]
    private int haveGood;



    public System.Action<int> SoundEvent;
    public System.Action OnGameDoneEvent;
    public System.Action<bool> ShapeClickEvent;
    public bool CanClick;

    private Randomizer goodElementRandomizer;
    private Randomizer badElementRandomizer;

    public int goodAnswers;

    /// <summary>
    /// Good picks needed in each round, in order; Start fills it, e.g. buckets [2,0,3] become
    /// [2,3].
    /// </summary>
    public int[] goodElementsSequence = new int[] { };

    private int stepIndex;

    private Vector3[] elementsStartPositions;

    public void Start()
    {

        MouseEventProccessor.Instance.captureMouseMouveEvents = true;

        elementsStartPositions = new Vector3[this.elementsSequence.Length];
        for (int i = 0; i < elementsStartPositions.Length; i++)
        {
            elementsStartPositions[i] = elementsSequence[i].transform.position;
        }

        // Child 1 of an element holds the good variants, and element 0 serves as the template for
        // all elements.
        ObjectSequence goodChild = elementsSequence[0].transform.GetChild(1).GetComponent<ObjectSequence>();
        goodElementRandomizer = new Randomizer(goodChild.children);

        goodElementsSequence = this.getLevelsSequence(3, 5);

        goodElementsSequence = goodElementsSequence.Where((count) => count != 0).ToArray();

        // One question per round, e.g. [2,3] gives toAsk 2.
        toAsk = goodElementsSequence.Length;

        foreach (FairyElement element in this.elementsSequence)
        {
            element.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += this.elementHandleClick;
        }

        LoadLevel();
    }

    private void LoadLevel()
    {
        goodAnswers = 0;
        haveGood = 0;
        Randomizer rand = new Randomizer(this.elementsSequence);
        ObjectSequence child = this.elementsSequence[0].CurrentChild.GetComponent<ObjectSequence>();
        badElementRandomizer = new Randomizer(child.children);
        for (int i = 0; i < this.elementsSequence.Length; i++)
        {
            ObjectSequence randomT = this.elementsSequence[rand.getRandom()];
            ResetElement(randomT.transform);
            // The first picks, up to the round's target, become good; e.g. with target 2 the first
            // two drawn elements get child 1 and the rest get child 0.
            randomT.setCurrentChildIndex(haveGood < goodElementsSequence[stepIndex] ? 1 : 0);
            int indexChild = randomT.CurrentChildIndex;
            ObjectSequence subChild = randomT.CurrentChild.GetComponent<ObjectSequence>();
            if (indexChild == 1)
            {
                subChild.setCurrentChildIndex(goodElementRandomizer.getRandom());
                haveGood++;
            }
            else
            {
                subChild.setCurrentChildIndex(badElementRandomizer.getRandom());
            }
        }
        Debug.LogFormat("Good elements count: " + haveGood);

        // Advanced after the round is built, so HandleResult reads this round's target at
        // stepIndex - 1.
        stepIndex++;
        MoveForward();
    }

    /// <summary>
    /// Undoes what a previous round left on the element: shows child 2 again after a good pick hid
    /// it, restores the scale that was shrunk to zero, re-enables the collider and strips grayscale
    /// added after a bad pick. Each call also returns every element to its start position.
    /// </summary>
    private void ResetElement(Transform element)
    {
        element.transform.GetChild(2).gameObject.SetActive(true);
        element.localScale = Vector3.one;
        element.GetComponent<Collider2D>().enabled = true;
        foreach (SpriteRenderer item in element.GetComponentsInChildren<SpriteRenderer>())
        {
            if (item.gameObject.GetComponent<_2dxFX_GrayScale>())
            {
                Destroy(item.gameObject.GetComponent<_2dxFX_GrayScale>());
            }
        }

        for (int i = 0; i < this.elementsSequence.Length; i++)
        {
            this.elementsSequence[i].transform.position = this.elementsStartPositions[i];
        }
    }

    private int[] getLevelsSequence(int parts, int size)
    {
        int[] result = new int[parts];

        for (int i = 0; i < size; i++)
        {
            // Range(0, parts) with ints excludes parts, so every bucket is as likely.
            result[UnityEngine.Random.Range(0, parts)]++;
        }
        return result;
    }

    private void elementHandleClick(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown && CanClick)
        {
            Debug.LogFormat(target.CurrentChildIndex == 1 ? "Selected good target " : "Selected bad target " + target.CurrentChild.name);
            ShapeClickEvent?.Invoke(target.CurrentChildIndex == 1);
            StartCoroutine(HandleResult(target.CurrentChildIndex == 1, target.gameObject));
        }
    }

    private void MoveForward()
    {
        for (int i = 0; i < elementsSequence.Length; i++)
        {
            // Copy of i, so each completion callback sees its own index rather than the shared
            // loop variable.
            int temp = i;
            elementsSequence[i].collected = false;
            // Tweens are staggered 0.1 s per index, so the last one finishes last, and its
            // completion is the one that turns clicking on.
            elementsSequence[i].transform.DOMove(points[i].position, moveDuration).SetDelay(i * .1f).SetEase(moveType).OnComplete(() => 
            {
                if (temp == this.elementsSequence.Length - 1)
                {
                    CanClick = true;
                }
            });
        }
        SoundEvent?.Invoke(0);
    }

    private IEnumerator HandleResult(bool succes, GameObject target)
    {
        // A bad pick leaves clicking open; a good one blocks it until the fly-out completes.
        CanClick = !succes;
        target.GetComponent<Collider2D>().enabled = false;
        SoundEvent?.Invoke(2);
        if (succes)
        {
            Tween scaleTween = target.transform.DOScale(1.1f, .25f).SetEase(Ease.InFlash);
            yield return scaleTween.WaitForCompletion();
            goodAnswers++;
            SoundEvent?.Invoke(1);
            fairyAnimator.Play("fairygood");
            target.transform.DOScale(0, moveDuration).SetDelay(.15f).SetEase(Ease.Linear);
            // Runs after the move ends, by which time the check following this tween has already
            // updated asked.
            target.transform.DOMove(targetToMove.position, moveDuration).SetDelay(.15f).SetEase(moveType).OnComplete(() =>
            {
                target.transform.GetChild(2).gameObject.SetActive(false);
                if (asked >= toAsk)
                {
                    OnGameDoneEvent?.Invoke();
                    Debug.Log("GAME DONE!");
                }
                else
                {
                    if (goodAnswers >= this.goodElementsSequence[this.stepIndex - 1])
                    {
                        Debug.Log("Load new level!");
                        this.LoadLevel();
                        // MoveForward enables clicking once the new round has slid in.
                        return;
                    }
                }

                CanClick = true;
            });

            // Runs as soon as the tweens start, before they complete; e.g. with toAsk 2, the last
            // good pick of round two sets asked to 2 here, so the callback above raises
            // OnGameDoneEvent instead of loading another round.
            if (goodAnswers >= this.goodElementsSequence[this.stepIndex - 1])
            {
                asked++;
                foreach (FairyElement element in elementsSequence)
                {
                    element.GetComponent<Collider2D>().enabled = false;
                }
            }
        }
        else
        {
            fairyAnimator.Play("fairybad");
            foreach (SpriteRenderer item in target.GetComponentsInChildren<SpriteRenderer>())
            {
                item.gameObject.AddComponent<_2dxFX_GrayScale>();
            }
        }
    }
}
