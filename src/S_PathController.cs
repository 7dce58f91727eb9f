/*
 * Moves an element along a fixed nine-point world path and raises OnElementDestroy(true) when the
 * tween completes; DoElementPath also records the element in Element.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class S_PathController : MonoBehaviour
{
    public event Action<bool> OnElementDestroy;

    // Path Points
    Vector3[] path_waypoints = new Vector3[9]{
        new Vector3(5.170061f,4.479248f,0),
        new Vector3(-2.869526f,4.434672f,0),
        new Vector3(-2.742964f,2.142307f,0),
        new Vector3(6.624187f,1.891260f,0),
        new Vector3(6.993632f,-0.9122587f,0),
        new Vector3(4.12287f,-1.349984f,0),
        new Vector3(-0.03846037f,-1.307935f,0),
        new Vector3(-4.411026f,-1.274429f,0),
        new Vector3(-8.178338f,-1.311861f,0)};

    public DOTweenPath _path; // Moving path

    // Element in the path
    public S_Element Element { get; private set; }
    public int minValue;
    public S_Crate SelectedCrate { get; private set; }

    // On complete
    void TweenDone() { OnElementDestroy?.Invoke(true); }

    // Set tween element path
    public void DoElementPath(S_Element target, float speed,Ease moveType)
    {
        Element = target;

        // speed is the tween duration in seconds, not a rate; the CatmullRom path passes through
        // each waypoint at z 0 and uses the caller's ease.
        target.transform.DOPath(path_waypoints, speed, PathType.CatmullRom, PathMode.Full3D).SetEase(moveType).OnComplete(TweenDone);


    }
}
