/*
 * One ingredient the player can pick. A click plays its tween and reports its ID to the level
 * generator once. Further clicks are ignored until Activate resets it for the next round. The
 * generator answers through HandleResult: a right pick is hidden, and a wrong one turns gray and
 * half transparent after its tween ends.
 */
using EduUtils.Events;
using System;
using System.Collections;
using UnityEngine;
using DG;
using DG.Tweening;
using EduUtils.Visual;

public class BubuKitchener_ClickableProduct : MonoBehaviour
{
    [SerializeField, ReadOnly] int id;

    public Action<int ,BubuKitchener_ClickableProduct> OnProductClickDelegate;

    bool clicked = false;

    DOTweenAnimation productTween;

    void Start()
    {
        gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += OnProductClick;
        productTween = GetComponent<DOTweenAnimation>();
    }
    void OnProductClick(
        GameObject target,
        MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            // One report per round; Activate clears the flag.
            if (clicked) return;

            productTween.DORestart();
            StartCoroutine(waitForTweenDoneRoutine());
            // StartCoroutine runs the routine up to its first yield at once, so the delegate, and
            // the HandleResult it leads to, runs before this flag is set.
            clicked = true;
        }
    }
    IEnumerator waitForTweenDoneRoutine()
    {
        productTween.DORestart();

        OnProductClickDelegate?.Invoke(ID,this);

        yield return productTween.tween.WaitForCompletion();
    }

    public int ID { get => id; set => id = value; }
    public int[] ProductsID_array { get; set; }
    public bool IsTweenPlaying => productTween.tween.IsPlaying();

    public void Activate()
    {
        gameObject.SetActive(true);

        // The grayscale component is reused if present; setting the amount to 0 and the alpha to 1
        // undoes a gray left by an earlier wrong pick.
        var newGray = gameObject.GetOrAddComponent<_2dxFX_GrayScale>();

        newGray._EffectAmount = 0;
        newGray._Alpha = 1;

        clicked = false;
    }

    public void HandleResult(bool good)
    {
        if (good)
        {
            gameObject.SetActive(false);
        }
        else
        {
            StartCoroutine(handleResultRoutine());
        }
    }

    IEnumerator handleResultRoutine()
    {
        // Waits for the click tween to finish so the gray look is applied after the bounce, not
        // during it.
        while (IsTweenPlaying)
        {
            yield return null;
        }

        var newGray = gameObject.GetOrAddComponent<_2dxFX_GrayScale>();

        newGray._EffectAmount = 1;
        newGray._Alpha = .5f;
    }
}
