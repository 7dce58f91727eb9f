/*
 * Drives one stop on a branching fairy route. ActivatePoint shows the arrows, giving one the
 * required child index and another a random one, then waits for a click. The arrow at index i
 * flies to _referencePositions[i] and leads to _referencePoints[i], so the three arrays run in
 * parallel. A click on the good arrow fades all arrows and sends the fairy through that arrow to
 * the next point. On arrival, this point hides its arrows, disables itself and activates the next
 * one, or reports completion if the next point is the last.
 */
using System;
using System.Linq;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using UnityEngine;

public class I_ConnectionPoint : MonoBehaviour
{
    [Header("References")] 
    public I_ConnectionPoint[] _referencePoints;
    public Tween[] _tweenPaths;
    public Transform[] _referencePositions;
    public I_ArrowSequence[] _referenceArrows;
    


    [Header("Settings")] 
    public float _pathDuration;
    public float _fadeDuration;
    public float _moveDuration;
    public float _apearDelay;

    public bool isLastPoint = false;
    
    public Ease moveType = Ease.OutExpo;
    
    /// <summary>
    /// Child index that marks the good arrow; a clicked arrow is judged only by whether its current
    /// index equals this.
    /// </summary>
    private readonly int _requiredLetterIndex = 5;

    private Randomizer arrowLetterRandomizer;

    private I_Fairy _fairy;
    private I_ConnectionPoint _nextConnectionPoint;

    public event Action<bool> OnArrowClickEvent;
    public event Action<bool> OnFairyReachedEvent;
    
    public void ActivatePoint()
    {
        Debug.Log("Activate point");
        
        // The randomizer spans the first arrow's children and receives the required index through
        // addBlock; it supplies the index for the arrow that is not the good way.
        arrowLetterRandomizer = new Randomizer(_referenceArrows[0].children, false);
        arrowLetterRandomizer.randomRule.addBlock(_requiredLetterIndex);
        
        var goodWayArrowSequence = UnityEngine.Random.value >= 0.5f ? _referenceArrows[0] : _referenceArrows[1];
        
        goodWayArrowSequence._currentChildIndex = _requiredLetterIndex;
        // With two arrows the other one gets the random index; any further arrows keep their
        // current index.
        _referenceArrows.Where(x => x != goodWayArrowSequence).FirstOrDefault()._currentChildIndex = arrowLetterRandomizer.getRandom();

        foreach (var arrow in _referenceArrows)
        {
            arrow.gameObject.AddComponent<I_ArrowMouseEventSystem>().MouseEvent += OnArrowClick;
        }

        // Subscribed here and removed in FairyReachedCallback, so only the active point reacts
        // when the shared fairy arrives.
        _fairy.OnFairyReachedPoint += FairyReachedCallback;
        DoArrowsApear();
    }

    void Awake() 
    {
        _fairy = FindObjectOfType<I_Fairy>();
    }

    private void Start()
    {
    }

    void DoArrowsApear()
    {
        int i = 0;
        foreach (var arrow in _referenceArrows)
        {
            // сustom alpha
            var backgroundsSprites = arrow.GetComponentsInChildren<SpriteRenderer>();
            foreach (var bg in backgroundsSprites)
            {
                bg.DOFade(1, _fadeDuration).SetDelay(_apearDelay);
            }
            
            // сustom path
            Vector3[] waypoints = new Vector3[2]{transform.position, _referencePositions[i].position};
            arrow.transform.DOPath(waypoints, _moveDuration, PathType.CatmullRom, PathMode.TopDown2D, resolution: 10)
                .SetDelay(_apearDelay).SetEase(moveType).SetLookAt(0.01f);

            i++;
        }
    }
    
    private void FairyReachedCallback()
    {
        // Passing true completes every running tween before killing it, so fades and moves end at
        // their final values.
        DOTween.KillAll(true);
        _fairy.OnFairyReachedPoint -= FairyReachedCallback;
        // The last point is never activated: arrows stay as they are and only the finish flag is
        // raised.
        if (_nextConnectionPoint.isLastPoint)
        {
            Debug.Log("DONE!");
            OnFairyReachedEvent?.Invoke(true);
            return;
        }
        foreach (var arrow in _referenceArrows)
        {
            arrow.gameObject.SetActive(false);
        }
        enabled = false;
        _nextConnectionPoint.ActivatePoint();
        OnFairyReachedEvent?.Invoke(false);

    }
    void OnArrowClick(I_ArrowSequence target, MouseEventType type)
    {
        if(type == MouseEventType.Click)
        {
            // Set on every click, but only a good click moves the fairy, so the arrival callback
            // sees the point picked by the good arrow.
            _nextConnectionPoint = _referencePoints[Array.IndexOf(_referenceArrows, target)];
            OnArrowClickEvent?.Invoke(target._currentChildIndex == _requiredLetterIndex);
            if (target._currentChildIndex == _requiredLetterIndex)
            {
                DeactivateEvents(null, _referenceArrows);
                
                Vector3[] waypoints = {
                    transform.position,
                    target.transform.position,
                    _nextConnectionPoint.transform.position,
                };
                
                _fairy.DoFairyPath(waypoints);
            }
                
            else
                Debug.Log("Bad!");
            
            // Runs for both outcomes, so a wrong arrow fades and stops listening and can be tried
            // only once; for the good arrow it repeats the fade and unsubscribe.
            DeactivateEvents(_arrow: target);
        }
    }

    private void DeactivateEvents(I_ArrowSequence _arrow = null, I_ArrowSequence[] _arrows = null)
    {
        if (_arrow != null)
        {
            // сustom style
            var backgroundsSprites = _arrow.GetComponentsInChildren<SpriteRenderer>();
            foreach (var bg in backgroundsSprites)
            {
                bg.DOFade(0, _fadeDuration).SetDelay(_apearDelay);
            }
            _arrow.GetComponent<I_ArrowMouseEventSystem>().MouseEvent -= OnArrowClick;


        }

        if (_arrows != null)
        {
            foreach (var arrow in _arrows)
            {
                // сustom style
                var backgroundsSprites = arrow.GetComponentsInChildren<SpriteRenderer>();
                foreach (var bg in backgroundsSprites)
                {
                    bg.DOFade(0, _fadeDuration).SetDelay(_apearDelay);
                }
                arrow.GetComponent<I_ArrowMouseEventSystem>().MouseEvent -= OnArrowClick;

            }
        }

    }
}
