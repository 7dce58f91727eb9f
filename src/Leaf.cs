/*
 * A leaf carrying a letter, built from two ObjectSequences: one for the letter and one for the
 * leaf graphic. Every leaf graphic child gets a MouseEventSystem. The first click marks the leaf
 * verified, raises its sprites' sorting order and raises OnLeafClickEvent. Move tweens the leaf to
 * a target and then reports whether letter child 0 is selected. Jump cancels any tween, jumps, and
 * reports the jump done. Both paths end in KillMe, which dissolves the current letter and leaf
 * sprites and destroys the GameObject.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using System;
using System.Collections;
using UnityEngine;

public class Leaf : MonoBehaviour
{
    [Header("References")]
    [SerializeField]
    private ObjectSequence leafLetterSequence;
    [SerializeField]
    private ObjectSequence leafSequence;
        
    [Header("Settings")]
    [SerializeField]
    private float moveDuration;
    [SerializeField]
    private Ease moveType = Ease.Linear;

    [SerializeField]
    float jumpPower;
    [SerializeField]
    float jumpDuration;

    public Action<Leaf> OnLeafClickEvent;
    public Action<bool> OnLeafStateChanged;
    public Action OnLeafJumpDone;
    public bool verified { get; private set; }
    /// <summary>
    /// Both reads and writes go to the letter sequence's current child index, and Initialize uses
    /// the setter.
    /// </summary>
    public int LetterIndex { get => leafLetterSequence.CurrentChildIndex; private set => leafLetterSequence.setCurrentChildIndex(value); }
    public GameObject[] Children => leafLetterSequence.children;
    public void Start()
    {
        if (leafLetterSequence == null)
        {
            // Only leafLetterSequence is checked, and leafSequence is used unchecked in the loop
            // below.
            throw new System.Exception("Please assign " + typeof(ObjectSequence) + " reference!");
        }

        foreach(var child in leafSequence.children)
        {
            // AddComponent is used, not GetOrAdd, so each child gains a new MouseEventSystem on
            // every Start.
            child.gameObject.AddComponent<MouseEventSystem>().MouseEvent += OnLeafClick;
        }
    }

    public void Initialize(int LetterIndex)
    {
        this.LetterIndex = LetterIndex;
    }

    public void Move(Transform destinationTransform)
    {
        transform.DOMove(destinationTransform.position, moveDuration).SetEase(moveType).OnComplete(HandleTweenDone);
    }

    public void Jump(Transform jumpTarget)
    {
        // Killing without completing stops a running Move tween without calling its OnComplete, so
        // HandleTweenDone does not also fire.
        transform.DOKill();
        transform.DOLocalJump(jumpTarget.position, jumpPower, 1, jumpDuration).OnComplete(HandleJumpDone);
    }

    public void HandleJumpDone()
    {
        OnLeafJumpDone?.Invoke();
        KillMe();
    }

    public void KillMe()
    {
        var sequenceObject = leafSequence.CurrentChild.GetComponent<_2dxFX_DesintegrationFX>();
        var letterObject = leafLetterSequence.CurrentChild.GetComponent<_2dxFX_DesintegrationFX>();
        // Both coroutines end in Destroy. The first to finish destroys the object, and the other
        // coroutine stops with it.
        StartCoroutine(DoFXIntegration(1, letterObject));
        StartCoroutine(DoFXIntegration(1, sequenceObject));
    }

    void OnLeafClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            // verified is never cleared, so only the first click on a leaf counts.
            if (verified)
            {
                return;
            }
            verified = true;
            IncrementSortingOrder();
            OnLeafClickEvent?.Invoke(this);
        }
    }

    void HandleTweenDone()
    {
        // Passes true exactly when letter child 0 is selected.
        OnLeafStateChanged?.Invoke(LetterIndex == 0);
        KillMe();
    }

    void IncrementSortingOrder()
    {
        foreach(var child in Children)
        {
            var renderer = child.GetComponent<SpriteRenderer>();
            // The letter and leaf sprites are both raised by one, so a clicked leaf draws above
            // leaves still at their original order.
            renderer.sortingOrder = renderer.sortingOrder + 1;
        }
        foreach (var child in leafSequence.children)
        {
            var renderer = child.GetComponent<SpriteRenderer>();
            renderer.sortingOrder = renderer.sortingOrder + 1;
        }
    }

    IEnumerator DoFXIntegration(int side, _2dxFX_DesintegrationFX desintegrationFx)
    {
        // This uses the same stepping as A_LetterElement, one unit per second, stopping within
        // 0.025 of the target. There is no final snap, because the object is destroyed instead.
        float maxNumber = side == 1 ? 1 : 0;
        while (true)
        {
            desintegrationFx.Desintegration += 0.01f * Time.deltaTime * side * 100;
            if (side * (maxNumber - desintegrationFx.Desintegration) < 0.025f)
            {
                Debug.LogFormat("Transition end!");
                break;
            }
            yield return null;
        }
        // Tweens on the transform are killed before the GameObject is destroyed.
        transform.DOKill();
        Destroy(gameObject);
    }
}
