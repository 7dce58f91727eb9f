/*
 * Wraps a flower's DOTweenAnimation blink: Awake caches it, DoBlink restarts it, and StopBlink
 * restores white and toggles the tween's pause state.
 */
using DG.Tweening;
using UnityEngine;

public class Flower : MonoBehaviour
{
    [ReadOnly]
    public DOTweenAnimation blinkTween;

    public string membershipName = "";

    public void Awake()
    {
        blinkTween = GetComponent<DOTweenAnimation>();
    }

    public void DoBlink()
    {
        blinkTween.DORestart();
    }

    public void StopBlink()
    {
        GetComponent<SpriteRenderer>().color = Color.white;
        blinkTween.DOTogglePause();
    }

}
