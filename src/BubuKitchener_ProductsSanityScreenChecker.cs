/*
 * The check step after a set is complete. The level generator activates this screen and calls
 * AssertData with the current set sequence, which places a copy on the plate. The player then
 * picks one of the hands. Hand 0 is right when every shown ingredient is healthy, and hand 1 is
 * right when any is not. Every pick is reported through OnHandClickEvent, so a wrong pick costs a
 * life. A right pick plays a splash, and when the splash ends, doBack reverses every child tween.
 * It then raises OnProductVerified, destroys the copy and hides the screen.
 */
using EduUtils.Events;
using EduUtils.Visual;
using System;
using System.Collections;
using UnityEngine;

public class BubuKitchener_ProductsSanityScreenChecker : MonoBehaviour
{
    [SerializeField] ParticleSystemCleaner splashFX;
    [SerializeField] GameObject[] hands;
    [SerializeField] Transform plate;
    [SerializeField] ObjectSequence info;

    ObjectSequence currentSetSequence;

    public static BubuKitchener_ProductsSanityScreenChecker Instance { get; private set; }

    public bool IsActive => gameObject.activeSelf;

    public System.Action OnProductVerified;
    //product valid handend
    public System.Action<bool> OnHandClickEvent;

    

    private void OnEnable()
    {
        foreach (var hand in hands)
        {
            // Hands are re-enabled each time the screen is shown, undoing the per-click disable in
            // OnHandClick.
            hand.GetComponent<Collider2D>().enabled = true;
        }

    }

    public void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
    }

    void Start()
    {
        foreach (var hand in hands)
        {
            hand.AddComponent<MouseEventSystem>().MouseEvent += OnHandClick;
        }
    }

    void OnHandClick(
        GameObject target, 
        MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            // includeInactive is not passed, so only active ingredients of the shown set are
            // judged.
            var foodItems = currentSetSequence.CurrentChild.GetComponentsInChildren<BubuKitchener_ProductID>();

            var productsAreHealthy = true;
            // The position in hands decides the meaning of the pick: 0 means healthy and 1 means
            // not healthy.
            int index = Array.IndexOf(hands, target);

            foreach (var item in foodItems)
            {
                Debug.Log(item.name + " is " + (item.ItsHealthy ? "healthy" : "not healthy"));
                if (!item.ItsHealthy)
                {
                    productsAreHealthy = false;
                    // One unhealthy ingredient settles the answer, so the loop stops there.
                    break;
                }
            }

            // Each hand can be picked only once per showing; a wrong hand stays disabled, and the
            // other hand can still be tried.
            target.GetComponent<PolygonCollider2D>().enabled = false;

            // For example, all healthy with hand 0 is true, all healthy with hand 1 is false, and
            // any unhealthy with hand 1 is true.
            OnHandClickEvent?.Invoke(
                productsAreHealthy && index == 0 
                || !productsAreHealthy && index ==1);

            if (productsAreHealthy && index == 0 
                || !productsAreHealthy && index == 1)
            {
                Instantiate(
                    splashFX,
                    plate.position,
                    Quaternion.identity).ParticleSystemDone +=
                    BubuKitchener_ProductsSanityScreenChecker_ParticleSystemDone;

                Debug.Log("GOOD!");
            }
            else
            {
                Debug.Log("BAD!");
            }
        }
    }

    void BubuKitchener_ProductsSanityScreenChecker_ParticleSystemDone(ParticleSystemEvent target)
    {
        StartCoroutine(doBack());
    }

    IEnumerator doBack()
    {
        yield return new WaitForEndOfFrame();

        // Every DOTweenAnimation under the screen is reversed, then each is waited on in turn
        // until none is playing.
        var animations = gameObject.GetComponentsInChildren<DG.Tweening.DOTweenAnimation>();

        foreach (var animation in animations)
        {
            animation.tween.PlayBackwards();
        }

        foreach (var animation in animations)
        {
            while (animation.tween.IsPlaying())
            {
                yield return new WaitForEndOfFrame();
            }
        }

        Debug.Log("Transition finished!");

        // Raised before cleanup, so the generator's next DoAsk or OnFinish runs while the screen
        // and the copy still exist.
        OnProductVerified?.Invoke();

        Destroy(currentSetSequence.gameObject);

        currentSetSequence = null;
        info = null;
        gameObject.SetActive(false);
    }

    public void AssertData(ObjectSequence info)
    {
        this.info = info;
        // Only one copy is made per showing; doBack clears the field, so the next showing gets a
        // new copy.
        if (currentSetSequence == null)
        {
            currentSetSequence = createOrderedProduct();
        }
    }

    ObjectSequence createOrderedProduct()
    {
        var newOrderedProduct = Instantiate(info, plate.position, Quaternion.identity);

        foreach (var rend in newOrderedProduct.GetComponentsInChildren<SpriteRenderer>())
        {
            // The copied sprites are moved to the sorting layer named in the code so they draw as
            // part of this screen.
            rend.sortingLayerName = "layer9";
        }

        newOrderedProduct.transform.SetParent(plate);
        newOrderedProduct.transform.localPosition = Vector3.zero;

        return newOrderedProduct;
    }
}
