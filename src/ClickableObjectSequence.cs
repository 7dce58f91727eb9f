/*
 * Turns an image sequence into a clickable answer card that slides between its starting position
 * and a given screen position, greys out on a wrong pick, and reports clicks with its current
 * child index. ready is false only while the card is moving out, and the gameplay manager polls it
 * before the next question. CanClick becomes true only after a move in completes. Hovering shows
 * an overlay, except over a collider named char.
 */
using System.Collections;
using UnityEngine;

using DG.Tweening;
using EduUtils.Events;
using System;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils;

public class ClickableObjectSequence : ObjectSequence
{
    [Header("References")] 
    [SerializeField] private GameObject overlay = null;

    [Header("Settings")]
    [SerializeField] private float moveDuration = 0.5f;

    public bool CanClick { get; set; }

    [ReadOnly] public bool ready = true;

    public Action<int, ClickableObjectSequence> eventClickSender = null;
    private Vector3 initPosition = Vector3.zero;
    Vector3 screenPosition = Vector3.zero;
    public void Awake()
    {
        // The position captured here is where MoveOut returns the card.
        initPosition = transform.position;
        ready = true;
    }
    public new void Start()
    {
        // The overlay check and mouse hookup run only in play mode.
        if (Application.isPlaying)
        {
            if (!overlay)
                throw new Exception("Please asign overaly instance!");
            

            gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent += doImageClick;
            // Move capture is turned on so that ENTER, OVER and EXIT events reach doImageClick as
            // well as clicks.
            MouseEventProccessor.Instance.captureMouseMouveEvents = true;
        }
    }
    public void MoveIn(Vector3 position)
    {
        screenPosition = position;
        StartCoroutine(MoveIn());
    }
    public void MoveOut(int x = 0)
    {
        StartCoroutine(MoveOut());
    }
    public void CheckResult(bool correct)
    {
        if (!correct)
            CurrentChild.AddComponent<_2dxFX_GrayScale>();

        CanClick = false;
    }
    IEnumerator MoveOut()
    {
        // ready is cleared before the first yield, so a poll that starts right after MoveOut
        // already sees it.
        ready = false;
        Tween t = transform.DOMove(initPosition, moveDuration).SetEase(Ease.InExpo);
        yield return t.WaitForCompletion();


        // The grayscale marks from a wrong pick are removed once the card is back, so the next
        // question starts in colour.
        foreach (GameObject child in children)
        {
            if (child.GetComponent<_2dxFX_GrayScale>())
                Destroy(child.GetComponent<_2dxFX_GrayScale>());
        }

        

        ready = true;
    }
    IEnumerator MoveIn()
    {
        // The card waits 0.3 s before sliding in, then becomes clickable only when it arrives.
        yield return new WaitForSeconds(0.3f);

        Tween t = transform.DOMove(screenPosition, moveDuration).SetEase(Ease.OutExpo);
        yield return t.WaitForCompletion();

        CanClick = true;
    }
    private void doImageClick(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && CanClick)
        {
            // A click over the char collider is ignored, so clicking something drawn over a card
            // does not answer with that card.
            if (isOverChar())
                return;

            eventClickSender?.Invoke(target.CurrentChildIndex, this);
            if (overlay.activeSelf) overlay.SetActive(false);
        }

        if (type == MouseEventType.ENTER || type == MouseEventType.OVER)
        {
            if (!isOverChar() && CanClick)
                overlay.SetActive(true);

        }
        if (type == MouseEventType.EXIT)
        {
            overlay.SetActive(false);
        }
    }
    private bool isOverChar()
    {
       
        // A raycast with zero direction from the cursor's world point returns the 2D collider
        // under the cursor, if there is one.
        Vector3 mousePos2D = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        var hit = Physics2D.Raycast(mousePos2D, Vector2.zero);

        if (hit.collider != null)
        {
            if (hit.collider.name == "char")
                return true;
        }

        return false;
    }
   
}
