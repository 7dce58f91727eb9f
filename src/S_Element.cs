/*
 * A moving letter element. DoPath resets State and hands the element to the path controller, which
 * moves it with its speed and ease. While moving, touching a crate's "wall" collider ends the run
 * when that crate's door is open and its letter matches the element's nested letter; the crate is
 * then locked and the element tweens into it. A bad ending instead runs a dissolve on each child
 * FX component. Each ending path raises targetReached with the stored crate and the outcome.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Visual;
using UnityEngine;

public class S_Element : ObjectSequence {
    [SerializeField] private float _speed;
    [SerializeField] private Ease moveType;
    //Getters -----------------
    public string AtachedLetter { get { return CurrentChild.GetComponent<ObjectSequence>().CurrentChild.GetComponent<S_Letter>().AtachedLetter; } }
    public int State { get; set; }

    //Events ==========
    public event Action<S_Crate, bool> targetReached;
    //Class variables ===========
    S_Crate crate;

    public void DoPath() {
        State = 0;
        FindObjectOfType<S_PathController>().DoElementPath(this, _speed, moveType);
    }
    public void DoLastAction(S_Crate crate, bool goodAction) {
        StartCoroutine(moveRoutine(crate, goodAction));
    }

    //Move towards the door that was op
    IEnumerator moveRoutine(S_Crate crate, bool goodAction) {
        this.crate = crate;
        // Kills the path tweens on this transform before the final move or dissolve, so they no
        // longer drive its position.
        if (transform) {
            transform.DOKill();
        }

        if (goodAction) {
            Vector3 targetMove = crate.transform.position;
            Tween theTween = transform.DOMove(targetMove, 1).SetEase(Ease.Linear);

            yield return theTween.WaitForCompletion();

            targetReached?.Invoke(this.crate, goodAction);
        }
        else {
            foreach (var dissolve in GetComponentsInChildren<_2dxFX_DesintegrationFX>()) {
                StartCoroutine(DoFXIntegration(1, dissolve, goodAction));
            }
        }
    }

    IEnumerator DoFXIntegration(int side, _2dxFX_DesintegrationFX desintegrationFx, bool good) {
        // Side 1 runs toward 1 at about 1 per second. Example: at 60 fps each step adds about
        // 0.0167, and the loop ends within 0.025 of the target or past it.
        float maxNumber = side == 1 ? 1 : 0;

        while (true) {
            desintegrationFx.Desintegration += 0.01f * Time.deltaTime *side * 100f;
            if (side * (maxNumber - desintegrationFx.Desintegration) < 0.025f) {
                Debug.LogFormat("Transition end!");
                break;
            }
            yield return null;
        }
        transform.DOKill();
        // Each dissolve coroutine reaches this line, so targetReached fires once per dissolve
        // component found.
        targetReached?.Invoke(crate, good);
    }
    
    private void OnTriggerEnter2D(Collider2D targetCollider)
    {
        if (targetCollider.tag == "wall")
        {
            var targetCrate = targetCollider.transform.parent.GetComponent<S_Crate>();

            if (targetCrate.isOpen && targetCrate.CrateLetter == AtachedLetter)
            {
                targetCrate.Interactable = false;
                DoLastAction(targetCrate, true);                                                  
            }
        }
    }
}
