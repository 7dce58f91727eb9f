/*
 * Makes a shape on the bear game board clickable. A click is forwarded only while the bear is
 * READY. HandleResult sends the bear to the shape on a correct pick, waits for the walk, then
 * dissolves the shape. HandleResult and DoFxIntegration both set InTransition, and only a finished
 * DoFxIntegration fade clears it; SetDefinition polls this flag before ending a set.
 */
using DG.Tweening;
using EduUtils.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClickableShape : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private  _2dxFX_DesintegrationFX desintegrationFX = null;
    public float waitDelay = 1f;

    public int sortingOrder;
    public string sortingLayerName;

    public Action<ClickableShape> OnShapeClickAction = null;
    public Action OnCorrectShapeClicked = null;

    public string ShapePlaceString { get; set; }
    public bool InTransition { get; set; }
    public void DoFxIntegration(float side)
    {
        InTransition = true;
        desintegrationFX = GetComponent<_2dxFX_DesintegrationFX>();
        // side is the target dissolve amount: 0 fades the shape in and 1 dissolves it, over
        // waitDelay seconds.
        DOTween.To(() => desintegrationFX.Desintegration, x => desintegrationFX.Desintegration = x, side, waitDelay).OnComplete(()=>InTransition=false);
    }
    public void HandleResult(bool correct)
    {
        InTransition = true;
        StartCoroutine(executeResult(correct));
    }
    public void AssignInfo(string shapePlaceString)
    {
        ShapePlaceString = shapePlaceString;
        gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += OnShapeClick;
    }
    private IEnumerator executeResult(bool correct)
    {
        if (correct)
        {
            Bear.Instance.MoveTo(transform.position);
            // The bear takes this shape's sorting order and layer for its walk, and Bear restores
            // its own defaults after the reset.
            Bear.Instance.sortingOrder = sortingOrder;
            Bear.Instance.sortingLayer = sortingLayerName;

            while (Bear.Instance.bearState == Bear.BearState.MOVING)
                yield return null;
        }

        OnCorrectShapeClicked?.Invoke();
        // Removing the handler stops a shape that has already been judged from taking further
        // clicks.
        GetComponent<MouseEventSystem>().MouseEvent -= OnShapeClick;

        // On a correct pick the dissolve is delayed by waitDelay. A wrong shape dissolves at once.
        DOTween.To(() => desintegrationFX.Desintegration, x => desintegrationFX.Desintegration = x, 1, 1f).SetDelay(correct ? waitDelay : 0);
    }   
    private void OnShapeClick(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.CLICK)
        {
            if (Bear.Instance.bearState != Bear.BearState.READY) return;

            OnShapeClickAction?.Invoke(this);
        }
    }
}
