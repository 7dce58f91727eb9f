/*
 * Moves the fairy along a given path, straightens its rotation, then invokes OnFairyReachedPoint.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class I_Fairy: MonoBehaviour
{
    [Header("Settings")] 
    public float moveSpeed;
    public Ease moveType = Ease.Linear;

    public Action OnFairyReachedPoint;

    public void DoFairyPath(Vector3[] _path)
    {
        // moveSpeed is the path duration in seconds, so larger values move slower; the
        // straightening tween waits that long and ends 0.5 s after arrival.
        this.transform.DOPath(_path, moveSpeed, PathType.CatmullRom, PathMode.TopDown2D, resolution: 10)
            .SetLookAt(0.1f);
        
        this.transform.DORotate(new Vector3(0.0f, 0.0f, 0.0f), 0.5f)
            .SetEase(Ease.OutExpo)
            .SetDelay(moveSpeed)
            .OnComplete(() =>
            {
                OnFairyReachedPoint?.Invoke();
            });

    }
}
