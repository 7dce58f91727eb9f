/*
 * Runs the rounds of the game. Start finds the pizza and pancake set sequences by name and builds
 * a randomizer for each. It hooks the check screen, builds the order of food types and numbers the
 * clickable products. It then asks the first round and copies those numbers onto same-named
 * ProductID components. For each round, DoAsk shows a random set of the chosen type and records
 * its two asked products. It reactivates every product, moves the arm in and raises OnAsk. Right
 * clicks reveal that ingredient in the set. When enough removal effects have ended, the check
 * screen appears, and its verification advances to the next round or raises OnFinish after toAsk
 * rounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;
using EduUtils.Common;
using EduUtils.Visual;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;

public class BubuKitchener_LevelGenerator : MonoBehaviour
{
    [Header("References")]
    [SerializeField] BubuKitchener_ProductsSanityScreenChecker sanityScreen;
    [SerializeField] ParticleSystemCleaner productRemoveFX;
    [SerializeField] ObjectSequence foodTypeSeqeunce;
    [SerializeField] ObjectSequence pizzaSetsSequence;
    [SerializeField] ObjectSequence pancakeSetsSequence;
    [SerializeField] BubuKitchener_ClickableProduct[] clickableProducts;
    [SerializeField] float awaitDelay = 1f;

    [Header("Settings")]
    [SerializeField] int toAsk;
    [SerializeField, ReadOnly] int asked;

    int sequenceStepIndex = 0;

    Randomizer pizzaSetRandomizer, pancakeSetRandomizer;
    BubuKitchener_ProductID[] askedProductsArr;

    int foundProductsCount;

    ObjectSequence currentSequence;
    [SerializeField] List<int> askedSequence = new List<int>();

    public Action<int,int> OnAsk;
    public Action OnFinish;
    public Action<bool> OnProductClickEvent;
    public Action MatchDone;

    void Start()
    {
        // Drops any sequence that shares this generator's parent; the two set sequences are then
        // picked from the rest by name.
        var setSequences = foodTypeSeqeunce.gameObject.GetComponentsInChildren<ObjectSequence>(true).Where(x => x.gameObject.transform.parent != transform.parent).ToList();

        // SingleOrDefault yields null when no sequence has the name and throws when several do.
        pizzaSetsSequence = setSequences.Where(x => x.name == "pizza").SingleOrDefault();
        pancakeSetsSequence = setSequences.Where(x => x.name == "pancake").SingleOrDefault();
        pizzaSetRandomizer = new Randomizer(pizzaSetsSequence.children);
        pancakeSetRandomizer = new Randomizer(pancakeSetsSequence.children);

        sanityScreen.OnProductVerified += OnSanityProducVerified;
        sanityScreen.OnHandClickEvent += OnSanityHandClick;

        askedSequence = generateSequenceList();

        for (int i = 0; i < clickableProducts.Length; i++)
        {
            clickableProducts[i].ID = i;
            clickableProducts[i].OnProductClickDelegate += HandleProductClick;
        }

        // The first ask runs before the product numbers are copied below; those numbers are only
        // compared on clicks, which come in later frames.
        DoAsk();

        var productIDs = foodTypeSeqeunce.gameObject.GetComponentsInChildren<BubuKitchener_ProductID>(true);

        foreach (var productID in productIDs)
        {
            foreach (var product in clickableProducts)
            {
                // Matching is by object name, so each ProductID gets the index its product has in
                // clickableProducts; one without a same-named product keeps 0.
                if (productID.name.Equals(product.name))
                {
                    productID.ID = product.ID;
                }
            }
        }
    }


    void OnSanityHandClick(bool good)
    {
        OnProductClickEvent?.Invoke(good);
    }

    void OnSanityProducVerified()
    {
        // Both counters move together; asked is checked against toAsk, and sequenceStepIndex picks
        // the next food type from askedSequence.
        asked++;
        sequenceStepIndex++;

        if (asked >= toAsk)
        {
            Debug.Log("GAME DONE!");
            OnFinish?.Invoke();
        }
        else
        {
            DoAsk();
        }
    }

    void HandleProductClick(int ID, BubuKitchener_ClickableProduct product)
    {
        // While the check screen is up, ingredient clicks are ignored entirely and no lives are
        // lost.
        if (sanityScreen.IsActive)
        {
            return;
        }

        // A click is right when its ID is one of the two asked IDs returned by getIDs.
        var good = Array.IndexOf(getIDs(), ID) != -1;

        OnProductClickEvent?.Invoke(good);

        if (good)
        {
            var collapseFX = Instantiate(
                productRemoveFX,
                product.transform.position,
                Quaternion.identity);

            collapseFX.ParticleSystemDone +=
                BubuKitchener_LevelGenerator_ParticleSystemDone;
            

            Debug.Log("GOOD PRODUCT!");
            foundProductsCount++;

            // The food type of the current round: 0 reads the pizza sets, any other value reads
            // the pancake sets.
            var productSequenceIndex = askedSequence[sequenceStepIndex];

            BubuKitchener_ProductID[] targetSet;

            if (productSequenceIndex == 0) {
                // Excludes a ProductID sitting on the set object itself, keeping only the
                // ingredients inside it.
                targetSet = pizzaSetsSequence.CurrentChild
                .GetComponentsInChildren<BubuKitchener_ProductID>(true)
                .Where(x => x.gameObject.transform.parent != pizzaSetsSequence.CurrentChild.transform.parent).ToArray();
            }
            else
            {
                targetSet = pancakeSetsSequence.CurrentChild
                .GetComponentsInChildren<BubuKitchener_ProductID>(true)
                .Where(x=>x.gameObject.transform.parent != pancakeSetsSequence.CurrentChild.transform.parent).ToArray();
            }

            var productIDs = new int[targetSet.Length];

            for (int i = 0; i < targetSet.Length; i++)
            {
                productIDs[i] = targetSet[i].ID;
            }

            // The clicked product's number locates the matching ingredient in the shown set, which
            // is switched on so the set fills up as right picks arrive.
            var index = Array.IndexOf(productIDs, product.ID);

            targetSet[index].gameObject.SetActive(true);

            BubuKitchener_BubuController.Instance.SetBubuFace(2);
        }
        else
        {
            Debug.Log("BAD!");

            BubuKitchener_BubuController.Instance.SetBubuFace(0);
        }

        product.HandleResult(good);
    }

    /// <summary>
    /// Fires when a removal effect ends; the round closes only after every requested ingredient was
    /// found, and only once, as the count is cleared when it does.
    /// </summary>
    void BubuKitchener_LevelGenerator_ParticleSystemDone(ParticleSystemEvent target)
    {
        if (foundProductsCount >= askedProductsArr.Length)
        {
            foundProductsCount = 0;
            MatchDone?.Invoke();
            Debug.Log("Product si done!");
            StartCoroutine(waitForArmTweenDone());
        }
    }

    IEnumerator waitForArmTweenDone()
    {
        // Lets the arm finish moving in before the check screen appears, then waits awaitDelay
        // seconds more.
        while (BubuKitchener_BubuController.Instance.ArmTween.IsPlaying())
        {
            yield return null;
        }

        yield return new WaitForSeconds(awaitDelay);

        // Activating first triggers the screen's OnEnable, which re-enables its hand colliders,
        // before the set is handed over.
        sanityScreen.gameObject.SetActive(true);
        sanityScreen.AssertData(currentSequence);

        BubuKitchener_BubuController.Instance.MoveArmOut();

        yield return new WaitForEndOfFrame();
        while (BubuKitchener_BubuController.Instance.ArmTween.IsPlaying())
        {
            yield return null;
        }
    }
    void DoAsk()
    {
        foodTypeSeqeunce.setCurrentChildIndex(askedSequence[sequenceStepIndex]);
        var currentTypeIndex = askedSequence[sequenceStepIndex];

        currentSequence = currentTypeIndex == 0 ? pizzaSetsSequence : pancakeSetsSequence;
        currentSequence.setCurrentChildIndex(currentTypeIndex == 0? pizzaSetRandomizer.getRandom(false) : pancakeSetRandomizer.getRandom(false));

        // Exactly two slots: a set with more than two children would index past the end, and one
        // with fewer leaves a null that breaks the log line below.
        askedProductsArr = new BubuKitchener_ProductID[2];

        for (int i = 0; i < currentSequence.CurrentChild.transform.childCount; i++)
        {
            askedProductsArr[i] = currentSequence.CurrentChild.transform.GetChild(i).GetComponent<BubuKitchener_ProductID>();
        }

        // Cleared so effects from the last round cannot close this one.
        foundProductsCount = 0;

        foreach (var product in clickableProducts)
        {
            product.Activate();
        }

        BubuKitchener_BubuController.Instance.Init();

        Debug.LogFormat("Asking for {0} ({1} and {2} )",
            foodTypeSeqeunce.CurrentChild.name,
            askedProductsArr[0].gameObject.name, 
            askedProductsArr[1].gameObject.name);

        BubuKitchener_BubuController.Instance.MoveArmIn();

        // The second argument comes from the randomizer that just picked the set, which the main
        // script uses as the voice clip index.
        OnAsk?.Invoke(
            foodTypeSeqeunce.CurrentChildIndex, 
            currentTypeIndex == 0 ? pizzaSetRandomizer.randomRule.getLastBlock() : pancakeSetRandomizer.randomRule.getLastBlock());
    }

    List<int> generateSequenceList()
    {
        var result = new List<int>();

        for (int i = 0; i < toAsk; i++)
        {
            // Indices above toAsk/2 get 0 and the others get 1. For example, toAsk 5 gives toAsk/2
            // = 2, so i 0 to 2 give 1 and i 3 and 4 give 0: three of type 1 and two of type 0. The
            // list is then passed to ArrayUtils.randomizeList.
            result.Add(i > (toAsk / 2) ? 0 : 1);
        }

        ArrayUtils.randomizeList(ref result);

        return result;
    }
    int[] getIDs()
    {
        return new int[]
        {
            askedProductsArr[0].ID,
            askedProductsArr[1].ID
        };
    }
}
