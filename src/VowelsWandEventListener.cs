/*
 * A clickable answer wand. Init slides it up to Y_POSITION and makes it clickable once there,
 * DoReset sends it back to its starting position, and each accepted click passes the wand to
 * OnWandClickEvent.
 */
using DG.Tweening;
using EduUtils.Common;
using EduUtils.Events;
using System;
using UnityEngine;

public class VowelsWandEventListener : MonoBehaviour{
    [SerializeField] Ease moveType = Ease.Linear;
    [SerializeField] private int wandNumber;
    [SerializeField] private float Y_POSITION;
    [SerializeField] private float moveDuration;

    Vector3 defaultPosition = Vector3.zero;
    public float FixedDelay { get; private set; } = 0.01f;
    public int WandNumber { get { 
            return wandNumber;
        } private set {
            wandNumber = value;
        }
    }

    public bool Active { get; private set; }
    public Action<VowelsWandEventListener> OnWandClickEvent;

    private void Start() {
        gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += OnWandClick;
        defaultPosition = transform.position;
    }

    public void Init(float delay) {
        // Kills any running tween first, so a new round cancels a return that is still in
        // progress.
        transform.DOKill();
        Active = false;
        transform.DOMoveY(Y_POSITION, moveDuration).SetDelay(delay).SetEase(moveType).OnComplete(() => {
            Active = true;
        });
    }

    public void DoReset() {
        Active = false;
        transform.DOMove(defaultPosition, moveDuration).SetDelay(FixedDelay).SetEase(Ease.InOutExpo);
    }

    void OnWandClick(GameObject target, MouseEventType type) {
        if(type == MouseEventType.CLICK) {
            if (!Active) return;
            // Deactivating before raising the event lets each rise accept only one click.
            Active = false;
            OnWandClickEvent?.Invoke(this);
        }
    }
}
