/*
 * Spawns clickable leaves at random x positions along a top line and sends each toward the left or
 * right destination, keeping at most maxLeafsCount on screen. Clicking a leaf with letter index 0
 * counts toward max_T_LettersToCollect and sends it to the basket; any other index destroys it.
 * Each click is reported through OnElementClickEvent. Reaching the target stops spawning and
 * raises OnGameDeadDelegate.
 */
using DG.Tweening;
using EduUtils.Common;
using EduUtils.GameUtil;
using EduUtils.Visual;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeafSpawner : MonoBehaviour{

    [Header("References")]
    [SerializeField] private Leaf leafPrefab;
    [SerializeField] Transform[] destinationTransforms;
    [SerializeField] private Transform leafBasket;
    [SerializeField] private ParticleSystemCleaner leafeEffect;
    [SerializeField][ReadOnly] private int collectet_T_Letters;

    [Header("Settings")]
    [SerializeField] private int max_T_LettersToCollect = 10;
    [SerializeField] private float spawnDelay = 1;
    [SerializeField] private int maxLeafsCount = 5;
    [SerializeField] private int max_T_LetterCount = 2;
    [SerializeField] float RANDOM_X_LIMIT = 8.61f;
    [SerializeField] float LEAF_SPAWN_Y = 8.61f;

    Randomizer leafLetterRandom;
    bool GameIsDead { get; set; }
    public Action OnGameDeadDelegate;
    public Action<bool> OnElementClickEvent;

    public void StartSpawn() {
        if (leafPrefab == null) {
            throw new Exception("Please assign " + typeof(Leaf) + " reference!");
        }

        // Index 0 is registered as a block on the SemiRandom rule before any draw.
        leafLetterRandom = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(leafPrefab.Children, false);
        leafLetterRandom.randomRule.addBlock(0);

        StartCoroutine(LeafSpawnCoroutine());
    }

    public void KillAll() {
        Leaf[] leafs = FindObjectsOfType<Leaf>();
        if(leafs.Length>0) foreach (var item in leafs) {
            item.KillMe();
        }
    }

    IEnumerator LeafSpawnCoroutine() {
        while (!GameIsDead) {
            bool good = false;
            Vector3 pos = Vector3.zero;
            // Waits and rechecks while the scene holds maxLeafsCount leaves or more. Once a leaf
            // spawns, the outer loop checks GameIsDead again after spawnDelay.
            while (!good) {
                good = true;

                if (GetLeafsCount() >= maxLeafsCount) good = false;

                // This wait always lasts spawnDelay, because the branch is only reached when the
                // count is at or above the cap; the count is then checked again before a spawn.
                if(!good) yield return new WaitForSeconds(GetLeafsCount()<maxLeafsCount? 0.01f : spawnDelay);
                if (!good) continue;

                pos = new Vector3(UnityEngine.Random.Range(RANDOM_X_LIMIT * -1, RANDOM_X_LIMIT), LEAF_SPAWN_Y, 0);
                var leaf = Instantiate(leafPrefab, pos, Quaternion.identity);
                // While fewer than max_T_LetterCount index-0 leaves exist, the new leaf is forced
                // to index 0. With the default 2, a screen holding one such leaf gets another.
                leaf.Initialize(Get_T_LettersCount() < max_T_LetterCount ? 0 : leafLetterRandom.getRandom(true));

                // Leaves spawned left of x = 0 go to the first destination and all others to the
                // second.
                var destinationIndex = leaf.transform.position.x < 0 ? 0 : 1;
                leaf.Move(destinationTransforms[destinationIndex]);

                leaf.OnLeafClickEvent += OnLeafClick;
                leaf.OnLeafStateChanged += OnLeafStateChanged;
                leaf.OnLeafJumpDone += LeafJumpDone;
                yield return new WaitForSeconds(spawnDelay);
            }
        }
    }

    private void LeafJumpDone() {
        Instantiate(leafeEffect, leafBasket.position, Quaternion.identity);
    }

    /// <summary>
    /// Index 0 is the wanted letter. With the default of 10, the tenth good click sets GameIsDead,
    /// and the spawn loop stops at its next check.
    /// </summary>
    private void OnLeafClick(Leaf leaf) {
        if (leaf.LetterIndex == 0) {
            Debug.Log("Good!");
            collectet_T_Letters++;
            GameIsDead = (collectet_T_Letters >= max_T_LettersToCollect);
            leaf.Jump(leafBasket);

            if (GameIsDead) {
                Debug.Log("GAME DONE!");
                OnGameDeadDelegate?.Invoke();
            }
        } else {
            Debug.Log("Bad!");
            leaf.KillMe();
        }

        OnElementClickEvent?.Invoke(leaf.LetterIndex == 0);
    }

    void OnLeafStateChanged(bool goodLetter) {
    }

    /// <summary>
    /// FindObjectsOfType returns only active objects, so both counts cover only the leaves live in
    /// the scene.
    /// </summary>
    int Get_T_LettersCount() {
        Leaf[] leafs = FindObjectsOfType<Leaf>();
        int count = 0;
        if (leafs.Length > 0) {
            foreach (var item in leafs) {
                if (item.LetterIndex == 0) {
                    count++;
                }
            }
        }
        return count;
    }

    int GetLeafsCount() {
        return FindObjectsOfType<Leaf>().Length;
    }
}
