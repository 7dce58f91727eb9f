/*
 * Runs a matching round in which one random image is shown on the main sequence while the
 * clickable sequences fly to the screen corners. One clickable shows the same image and the others
 * show random images. A click compares the clicked child index with the main image's index and
 * reports the result through ShapeClickEvent. On a match it locks every clickable, spawns a star
 * effect and counts the answer. When the effect ends, the clickables move out and the main image
 * shrinks; the game ends through OnGameDone once toAsk matches are reached, otherwise the next
 * question waits until every clickable reports ready.
 */
using DG.Tweening;
using EduUtils;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClickableObjectGameplayManager : MonoBehaviour
{
    [Header( "References")]
    [SerializeField] private ParticleSystemCleaner starsFXEffect = null;
    [SerializeField] private ClickableObjectSequence[] clickableObjects = null;
    [SerializeField] private ObjectSequence mainSpriteObject = null;

    [Header("Settings")]
    [SerializeField] private int toAsk = 0;
    [ReadOnly] [SerializeField] private int asked = 0;

    /// <summary>
    /// PutQuestion hands these out by the clickables' array order, so the first clickable goes to
    /// the top-left corner and the fourth to the bottom-right.
    /// </summary>
    readonly Vector3[] screenPositions = new Vector3[]
    {
        new Vector3(-4.8f, 2.71f, 0f),
        new Vector3(4.8f, 2.71f, 0f),
        new Vector3(-4.8f, -2.71f, 0f),
        new Vector3(4.8f, -2.71f, 0f)
    };


    public Action<bool> ShapeClickEvent=null;
    public Action OnGameDone=null;

    Randomizer mainImageRandomizer = null;
	// Use this for initialization
	public void Start ()
	{
        if (clickableObjects.Length  == 0 ) 
            throw new Exception("Please asign array referebces! " + typeof(ClickableObjectSequence));

        if (!mainSpriteObject)
            throw new Exception("Please asign mainImage! " + typeof(ObjectSequence));


        foreach (ClickableObjectSequence component in clickableObjects)
             component.eventClickSender += doImageCheck;
        

        mainImageRandomizer = new Randomizer(mainSpriteObject.children);
        PutQuestion();
	}
    private void doImageCheck(int index , ClickableObjectSequence targetImage)
    {
        // The clicked sequence always stops taking clicks; only a wrong pick is also greyed out.
        targetImage.CheckResult(mainSpriteObject.CurrentChildIndex == index);
        Debug.Log(mainSpriteObject.CurrentChildIndex == index ? "Good answer!" : "Bad answer!");

        ShapeClickEvent?.Invoke(mainSpriteObject.CurrentChildIndex == index);
        if(mainSpriteObject.CurrentChildIndex == index)
        {
            foreach (ClickableObjectSequence clickableObject in clickableObjects)
                clickableObject.CanClick = false;

          

            ParticleSystemCleaner fxInst = Instantiate(starsFXEffect, targetImage.transform.position, transform.rotation);
            fxInst.ParticleSystemDone += ImageAssimilation_ParticleSystemDone;
            // Only correct answers are counted toward toAsk.
            asked++;
        }
    }
    private void ImageAssimilation_ParticleSystemDone(ParticleSystemEvent target)
    {
        foreach (ClickableObjectSequence clickableObject in clickableObjects)
            clickableObject.MoveOut();
        

        // The main image shrinks out here and is scaled back up by the next PutQuestion.
        mainSpriteObject.transform.DOScale(0f, 0.35f).SetEase(Ease.InExpo);

        StartCoroutine(HandleGameState());
    }

    private IEnumerator HandleGameState()
    {
        if(asked >= toAsk)
        {
            foreach (ClickableObjectSequence clickableObject in clickableObjects)
                clickableObject.CanClick = false;

            Debug.Log("GAME DONE!");
            OnGameDone?.Invoke();
        }
        else
        {
            yield return new WaitForEndOfFrame();
            while (!Ready()) yield return null;

            yield return new WaitForEndOfFrame();

            PutQuestion();   
        }
    }
    private void PutQuestion()
    {
        Randomizer clickableObjectsRandomizer = new Randomizer(clickableObjects);
        // Images for the other clickables are drawn from the first clickable's children, so all
        // clickables are expected to hold the same images in the same order.
        Randomizer imagesRandomizer = new Randomizer(clickableObjects[0].children);


        int idx = clickableObjectsRandomizer.getRandom();
        mainSpriteObject.setCurrentChildIndex(mainImageRandomizer.getRandom());
        mainSpriteObject.transform.DOScale(1f, 0.35f).SetEase(Ease.OutExpo);


        // The answer's index is added as a block to the images randomizer, so the other
        // clickables' random draws avoid the correct image.
        imagesRandomizer.randomRule.addBlock(mainImageRandomizer.randomRule.getLastBlock());

        ClickableObjectSequence currentObj = clickableObjects[idx];
        // getLastBlock reads the index just drawn for the main image, so the chosen clickable
        // shows the matching child.
        currentObj.setCurrentChildIndex(mainImageRandomizer.randomRule.getLastBlock());

        int count = 0;
        foreach (ClickableObjectSequence clickableObject in clickableObjects)
        {
            // Every clickable, including the answer, flies to the corner at its array position.
            // For example, with idx 2, clickable 2 goes to (-4.8, -2.71) showing the main image.
            clickableObject.MoveIn(screenPositions[count]);
            if(clickableObject!=currentObj)//avoid collisions
                clickableObject.setCurrentChildIndex(imagesRandomizer.getRandom());
            count++;
        }
    }

    private bool Ready()
    {
        foreach (ClickableObjectSequence component in clickableObjects)
        {
            if (!component.ready)
                return false;
        }
        return true;
    }
}
