/*
 * An element that counts the lowercase vowels in its current child's name as it starts moving,
 * then tweens to a target point. On request it dissolves all of its DesintegrationFX children and
 * destroys itself. Two callbacks report arrival and destruction.
 */
using DG.Tweening;
using EduUtils.Common;
using EduUtils.Visual;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class VowelsElement : ObjectSequence {

    [SerializeField] private Ease moveType = Ease.Linear;
    [SerializeField] GameObject particle;
    [SerializeField] float elementMoveDuration;

    public int VowelsCount { get; private set; }

    public Action OnElementReachedPosition;
    public Action OnElementDestroyed;

    public void Move(Vector3 position) {
        // The count is taken here, so the child must be chosen before Move. Only lowercase vowels
        // count: a child named "Ola" gives 1.
        VowelsCount = CountVowels();

        transform.DOMove(position, elementMoveDuration).SetEase(moveType).OnComplete(() => {
            OnElementReachedPosition?.Invoke();
        });
    }

    public void ExecuteDestroy() {
        _2dxFX_DesintegrationFX[] children = GetComponentsInChildren<_2dxFX_DesintegrationFX>();
        int i = 0;
        int max = children.Length;
        foreach (_2dxFX_DesintegrationFX desintegrationFx in children) {
            // Only the component last in the array ends the element. If no components are found,
            // nothing fires and the object stays.
            bool isLast = (++i == max);
            StartCoroutine(DoFXIntegration(1, desintegrationFx, isLast));
        }
        particle.SetActive(false);
    }

    private IEnumerator DoFXIntegration(int side, _2dxFX_DesintegrationFX desintegrationFx, bool isLastItem) {
        float maxNumber = side == 1 ? 1 : 0;
        while (true) {
            // Rises at one unit per second and stops within 0.025 of 1, about 0.975 s from zero,
            // without snapping.
            desintegrationFx.Desintegration += 0.01f * Time.deltaTime * side * 100;
            if (side * (maxNumber - desintegrationFx.Desintegration) < 0.025f) {
                break;
            }

            yield return null;
        }

        if (isLastItem) {
            Debug.Log("All transition's done!\nLoading...");
            yield return new WaitForEndOfFrame();
            OnElementDestroyed?.Invoke();
            Destroy(gameObject);
        }
    }

    int CountVowels() {
        HashSet<char> vowels = new HashSet<char>() { 'a', 'e', 'i', 'o', 'u' };

        int count = CurrentChild.name.ToCharArray().Count(c => vowels.Contains(c));

        Debug.LogFormat("Your total number of vowels is: {0}", count);

        return count;
    }
}
