/*
 * Runs one set of the bear game. Execute pairs each child shape with a place name, fades the
 * shapes in, and asks for a random place not yet recorded in AskedQuestions, raising OnAsk with
 * its index so the owner can play the prompt. A click, accepted only while the owner has set
 * canClick, is checked against the asked place. A wrong shape is blocked in the place randomizer,
 * while a correct one waits for the bear and then either asks again or ends the set. Ending fades
 * out the shapes that are still active and raises OnSetComplete once none of them is in
 * transition.
 */
using EduUtils;
using EduUtils.Events;
using EduUtils.GameUtil;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SetDefinition : MonoBehaviour
{
    [Header("References")]
    public AudioClip[] setSounds;

    [SerializeField][ReadOnly]private ClickableShape[] clickableShapes = null;
    [SerializeField] private string[] placeNameArray = null;


    [SerializeField] private readonly int asksPerSet = 2;
    private int asked = 0;

    private Randomizer goodPlaceRandomizer = null;
    public Randomizer GoodPlaceRandomizer
    {
        get => goodPlaceRandomizer;
        private set => goodPlaceRandomizer = value;
    }
    string askedString = "";

    public Action<int> OnAsk = null;
    public Action OnSetComplete = null;
    public Action<bool> OnShapeClick = null;

    public Action CorrectShapeEvent = null;

    public bool canClick = false;

    public void Execute()
    {
        clickableShapes = GetComponentsInChildren<ClickableShape>();

        if (placeNameArray.Length == 0)
            throw new Exception("Pleace define placeNameArray");

        int count = 0;
        foreach (var shape in clickableShapes)
        {
            // Names are paired with shapes by order, so placeNameArray needs at least as many
            // entries as there are child shapes.
            shape.AssignInfo(placeNameArray[count]);
            count++;
            // Each handler is removed before it is added, so running Execute again on the same set
            // keeps one of each.
            shape.OnShapeClickAction -= ShapeClicked;
            shape.OnShapeClickAction += ShapeClicked;
            shape.OnCorrectShapeClicked -= CorrectShapeClickEvent;
            shape.OnCorrectShapeClicked += CorrectShapeClickEvent;

            shape.DoFxIntegration(0);
        }

        GoodPlaceRandomizer = new Randomizer(placeNameArray);

        Ask();
    }

    private void CorrectShapeClickEvent()
    {
        CorrectShapeEvent?.Invoke();
    }

    private void Ask()
    {
        int idx = GoodPlaceRandomizer.getRandom(false);
        askedString = placeNameArray[idx];
        bool probablyAskedAlready=true;
        // A place already recorded is skipped by recursing for another draw. Once the randomizer
        // has no numbers left, the set fades out and completes instead of asking.
        if(!AskedQuestions.Instance.AlsoAsked(askedString))
        {
            probablyAskedAlready = false;
        }
        else
        {
            probablyAskedAlready = true;
            if (GoodPlaceRandomizer.randomRule.hasNumbersLeft())
            {
                Ask();
            }
            else
            {
                StartCoroutine(LoadAsync());
            }
        }

        if (!probablyAskedAlready)
        {
            Debug.Log("Question: " + askedString);
            AskedQuestions.Instance.AddString(askedString);
            OnAsk?.Invoke(idx);
            // asked counts successful asks, including the first one made from Execute.
            asked++;
        }
        
        // Input is turned back on here after a correct answer turned it off while the bear walked.
        MouseEventProccessor.Instance.captureEvents = true;
    }

    private IEnumerator LoadAsync()
    {
        foreach (var shape in clickableShapes)
        {
            if (shape.gameObject.activeSelf)
                shape.DoFxIntegration(1);
        }

        while (!canLoadNewQ())
            yield return null;

        yield return new WaitForEndOfFrame();

        OnSetComplete?.Invoke();
    }
    private void ShapeClicked(ClickableShape shape)
    {
        if (canClick)
            StartCoroutine(ExecuteCoroutine(shape));
    }
    private IEnumerator ExecuteCoroutine(ClickableShape shape)
    {
        // The answer is right only if the shape's assigned place name equals the asked string
        // exactly.
        bool didFindCorrectShape = askedString.Equals(shape.ShapePlaceString);

        shape.HandleResult(didFindCorrectShape);
        OnShapeClick?.Invoke(didFindCorrectShape);


        if (!didFindCorrectShape)
        {
            // The wrong shape's array index is blocked in the place randomizer, which relies on
            // the shapes and place names sharing the same order.
            int idx = Array.IndexOf(clickableShapes, shape);
            goodPlaceRandomizer.randomRule.addBlock(idx);//set the last wrongfount - so avoud repeting with the same variant
        }
        else
        {
            MouseEventProccessor.Instance.captureEvents = false;

            yield return new WaitForEndOfFrame();
            while (Bear.Instance.bearState == Bear.BearState.MOVING || Bear.Instance.bearState == Bear.BearState.RESSETING) yield return null;

            // With asksPerSet 2, the first ask from Execute plus one more ask make the second
            // correct answer end the set.
            if (asked >= asksPerSet || !GoodPlaceRandomizer.randomRule.hasNumbersLeft())
            {
                foreach (var shapeItem in clickableShapes)
                {
                    if (shapeItem.gameObject.activeSelf)
                        shapeItem.DoFxIntegration(1);
                }

                while (!canLoadNewQ()) yield return null;


                yield return new WaitForEndOfFrame();
                OnSetComplete?.Invoke();
            }
            else
            {
                Ask();

            }
        }
    }
    /// <summary>
    /// The set is done fading only when no shape reports InTransition.
    /// </summary>
    private bool canLoadNewQ()
    {
        foreach (var shapeItem in clickableShapes)
        {
            if (shapeItem.InTransition)
                return false;
        }
        return true;
    }
}
