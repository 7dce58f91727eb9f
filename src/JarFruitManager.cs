/*
 * Runs a pattern game. Each level draws a short sequence of fruit indices and repeats it across a
 * row of jars. The jar at activedJarCount shows its last child instead of its fruit, and the
 * player must click the crate holding the missing fruit. A correct click reveals that jar and
 * brings in the next one. After the last jar is revealed, all jars dissolve, levelIndex advances
 * and LoadJarOrder builds the next level. A wrong click disables that crate and costs a life.
 */
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using Scripts.Interface;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JarFruitManager : MainGameScript {
    public static JarFruitManager _instance;
    public static JarFruitManager Instance {
        get {
            return _instance;
        }
    }

    [Header("References")]
    public LifeHUD lifeHud;
    public AudioClip _elementClickClip;
    public AudioClip _elementPickupClip;
    public ParticleSystemCleaner starsFX;

    public ClickableCrate[] crates;
    public JarSequence[] jarSequences;

    [Header("Settings")]
    [SerializeField] int activedJarCount = 5;
    [SerializeField] int jarCount = 8;

    SoundManager _sManager;

    [SerializeField]
    int levelIndex;

    public int[] sequenceLevelCount = new int[] {};

    SoundClip elementClickSoundclip;
    SoundClip elementPickupSoundclip;

    /// <summary>
    /// Only one manager is kept: a second one destroys its own GameObject, and the first stays in
    /// _instance.
    /// </summary>
    public void Awake() {
        if (_instance != null && _instance != this) {
            Destroy(gameObject);
        } else {
            _instance = this;
        }

        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
    }

    void Start() {
        SoundManager.reset();
        _sManager = SoundManager.getInstance();

        elementClickSoundclip = _sManager.addSound(_elementClickClip, "SFX");
        elementPickupSoundclip = _sManager.addSound(_elementPickupClip, "SFX");

        foreach (var crate in crates) {
            crate.OnCrateClickDelegate += OnCrateClickDelegate;
        }

        LoadJarOrder();
    }

    /// <summary>
    /// The asked jar is the active jar just before the first inactive one. With eight jars and
    /// activedJarCount 5, jar 5 is asked and jar 6 is next. A crate is right when its child index
    /// equals the asked jar's current child index.
    /// </summary>
    private void OnCrateClickDelegate(ClickableCrate crate) {
        if (gameIsDead)
            return;

        var askedJarSequence = GetCurrentAskedJar();
        var nextJar = GetNextJar();

        _sManager.Play(crate.CrateFruitIndex == askedJarSequence.CurrentChildIndex ? elementPickupSoundclip : elementClickSoundclip);

        if (crate.CrateFruitIndex == askedJarSequence.CurrentChildIndex) {
            foreach (var item in crates)
                item.isDisabled = false;


            StartCoroutine(IntegrateAsync(askedJarSequence));

            // Activates the next jar and shows its last child fully dissolved (Desintegration 1)
            // before dissolving it in, so that jar becomes the next asked one.
            if (GetNextJar() != null) {
                nextJar.gameObject.SetActive(true);
                nextJar.transform.GetChild(nextJar.transform.childCount - 1).gameObject.SetActive(true);
                var _FX = nextJar.transform.GetChild(nextJar.transform.childCount - 1).GetComponent<_2dxFX_DesintegrationFX>();
                _FX.Desintegration = 1;
                nextJar.Integrate(_FX);
            }
        } else {
            // The wrong crate stays disabled until the next correct pick. The game ends badly once
            // decreaseLifes returns zero or less.
            crate.isDisabled = true;
            if (lifeHud.decreaseLifes() <= 0) {
                Debug.Log("END GAME BAD!");
                die(DIE_STATUS.BAD);
            }
        }
    }

    /// <summary>
    /// The end-of-frame waits space out the reveal: the asked jar's last child dissolves out first,
    /// then its current child dissolves in.
    /// </summary>
    IEnumerator IntegrateAsync(JarSequence askedJarSequence) {
        yield return new WaitForEndOfFrame();
        var currentCrateFX = askedJarSequence.transform.GetChild(askedJarSequence.transform.childCount - 1).GetComponent<_2dxFX_DesintegrationFX>();
        askedJarSequence.Desintegrate(currentCrateFX);

        yield return new WaitForEndOfFrame();
        var fx = askedJarSequence.CurrentChild.GetComponent<_2dxFX_DesintegrationFX>();
        askedJarSequence.Integrate(fx);

        if (reachedLastJar) {
            StartCoroutine(LevelDone_JarsResetCoroutine());
        }
    }

    bool reachedLastJar;
    /// <summary>
    /// After a one-second pause the jars dissolve out 0.15 s apart. The loop then polls each frame
    /// until no jar reports inTransition, so the next level never starts over a running animation.
    /// </summary>
    IEnumerator LevelDone_JarsResetCoroutine() {
        if (!_sManager.IsPlaying(elementPickupSoundclip))
            _sManager.Play(elementPickupSoundclip);

        foreach (var crate in crates)
            crate.Interactable = false;

        Instantiate(starsFX, Vector3.zero, Quaternion.identity);
        yield return new WaitForSeconds(1);
        foreach (var jar in jarSequences) {
            var final_FX = jar.CurrentChild.GetComponent<_2dxFX_DesintegrationFX>();
            jar.Desintegrate(final_FX);
            yield return new WaitForSeconds(0.15f);
        }

        while (true) {
            bool jarsDone = true;

            foreach (var jar in jarSequences)
                if (jar.inTransition)
                    jarsDone = false;

            if (jarsDone)
                break;

            yield return null;
        }

        yield return new WaitForEndOfFrame();

        levelIndex++;

        if (levelIndex >= sequenceLevelCount.Length) {
            die(DIE_STATUS.GOOD);
            Debug.Log("END GAME DONE!");
            yield break;
        }

        LoadJarOrder();
    }
    /// <summary>
    /// Relies on jarSequences[0] being active, since an inactive first jar would be read at index
    /// -1. When no jar is inactive, the last jar is returned and reachedLastJar is set.
    /// </summary>
    JarSequence GetCurrentAskedJar() {
        JarSequence askedJarSequence = null;

        for (int i = 0; i < jarSequences.Length; i++) {
            if (!jarSequences[i].gameObject.activeSelf) {
                askedJarSequence = jarSequences[i - 1];
                break;
            }
        }

        if(askedJarSequence == null) {
            askedJarSequence = jarSequences[jarSequences.Length - 1];
            reachedLastJar = true;
        }

        return askedJarSequence;
    }

    JarSequence GetNextJar() {
        JarSequence nextJar = null;
        foreach (var jar in jarSequences) {
            if (!jar.gameObject.activeSelf) {
                nextJar = jar;
                break;
            }
        }
        return nextJar;
    }

    void LoadJarOrder() {
        // The drawn indices stay below the last child's index, which is the child shown over the
        // asked jar.
        Randomizer orderRandomizer = new Randomizer(0, jarSequences[0].children.Length - 2);
        List<int> orderList = new List<int>();
        reachedLastJar = false;

        // Only levels 0 to 2 add entries. Level 1 fills its final slot from the rule's
        // getLastBlock instead of a fresh draw.
        for (int i = 0; i < sequenceLevelCount[levelIndex]; i++) {
            //0 - random | 1 - next | 2 new random
            switch (levelIndex) {
                //moda randomica
                case 0:
                case 2:
                    orderList.Add(orderRandomizer.getRandom());
                    break;
                //Moda next
                case 1:
                    orderList.Add(i == sequenceLevelCount[levelIndex] - 1 ? orderRandomizer.randomRule.getLastBlock() : orderRandomizer.getRandom());
                    break;
                    
            }
        }

        // Repeats the pattern so each jar can index it directly. With orderList [4,1,2], jars 0 to
        // 5 read 4,1,2,4,1,2. finalList holds copies, so the shuffle in SetupCrates leaves the
        // jars unchanged.
        List<int> finalList = new List<int>();
        for (int i = 0; i < jarCount; i++)
            finalList.AddRange(orderList);

        StartCoroutine(IntegrateJarsAsync(finalList));
        SetupCrates(orderList);
    }

    /// <summary>
    /// Jars before activedJarCount show their current child, and the jar at activedJarCount shows
    /// its last child instead. Later jars are deactivated, so Integrate skips them.
    /// </summary>
    IEnumerator IntegrateJarsAsync(List<int> finalList) {
        yield return new WaitForEndOfFrame();
        for (int i = 0; i < jarSequences.Length; i++) {
            var jar = jarSequences[i];
            jar.setCurrentChildIndex(finalList[i]);

            if (i == activedJarCount) {
                jar.transform.GetChild(jar.transform.childCount - 1).gameObject.SetActive(true);
                var fx = jar.transform.GetChild(jar.transform.childCount - 1).GetComponent<_2dxFX_DesintegrationFX>();
                jar.Integrate(fx);
            } else if (i > activedJarCount) {
                jar.gameObject.SetActive(false);
            }

            if(i != activedJarCount) {
                var final_FX = jar.CurrentChild.GetComponent<_2dxFX_DesintegrationFX>();
                jar.Integrate(final_FX);
            }

            yield return new WaitForSeconds(0.15f);
        }
    }

    void SetupCrates(List<int> orderList) {
        Randomizer randomJarType = new Randomizer(crates[0].children);
        for (int i = 0; i < orderList.Count; i++) {
            randomJarType.randomRule.addBlock(orderList[i]);
        }

        // Integer Random.Range excludes its maximum, so the distractor goes into crate 0, 1 or 2.
        int blockIndex = UnityEngine.Random.Range(0, 3);

        if (levelIndex == 2) {
            ArrayUtils.randomizeList(ref orderList);
        }

        int orderIndex = 0;
        // On level 2 the shuffled pattern fills the crates in order. Elsewhere orderIndex skips
        // the distractor slot: with [4,1,2] and blockIndex 1, the crates read 4, random, 1, 2.
        for (int i = 0; i < crates.Length; i++) {
            if (levelIndex == 2) {
                crates[i].setCurrentChildIndex(orderList[i]);
            } else {
                if (i != blockIndex) {
                    crates[i].setCurrentChildIndex(orderList[orderIndex]);
                } else {
                    crates[i].setCurrentChildIndex(randomJarType.getRandom());
                    orderIndex--;
                }

                orderIndex++;
            }
        }
    }
}
