/*
 * Spawns one item at a time from a shuffled good/bad order and checks clicks on fixed targets. The
 * right target is the one whose index in clickableElements equals the item's order value. A right
 * click flies the item there and waits until it is destroyed. The next item then spawns, unless no
 * good variants remain or spawn was cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;
using EduUtils.Common;
using EduUtils.Events;

public class L_LetterSequenceSpawner : MonoBehaviour
{
	[Header("REFERENCES")]
	public bool spawn = true;
	[SerializeField]
	private GameObject[] clickableElements;
	[SerializeField]
	private L_FruitElementSequence letterElementPrefab;
	
	private Randomizer goodElementRandomizer;
	private Randomizer badElementRandomizer;
	public List<int> SequenceOrderList = new List<int>();
	
	private int stepIndex;
	
	private L_FruitElementSequence letterElement;

	private bool gameIsDead = false;

	public Action<string> OnSpawn;
	public Action<bool> OnTargetClick;
	public Action OnNoMoreElements;

	private void Start()
	{

		SequenceOrderList = LoadGoodSequence();
		
		foreach (var element in clickableElements) {
            element.GetOrAddComponent<MouseEventSystem>().MouseEvent += OnClickableElementClick;
		}
		
		goodElementRandomizer = new Randomizer(this.letterElementPrefab.GoodElementSequence.children);
		badElementRandomizer = new Randomizer(this.letterElementPrefab.BadElementSequence.children);
		Spawn();
	}

	private void OnClickableElementClick(GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.MouseDown && !gameIsDead)
		{
			target.GetComponent<Collider2D>().enabled = false;
			
			// Spawn has already advanced stepIndex, so the current item's value is at stepIndex -
			// 1; e.g. value 1 means clickableElements[1] is the right target.
			OnTargetClick?.Invoke(Array.IndexOf(clickableElements, target) == SequenceOrderList[stepIndex - 1]);
			
			if (Array.IndexOf(clickableElements, target) == SequenceOrderList[stepIndex - 1])
			{
				// Every target stays off while the found item flies, until Spawn turns them on.
				foreach (var element in clickableElements) {
					element.GetComponent<Collider2D>().enabled = false;
				}
				// Value 1 marks a good item, which also plays Bubu's eating state when it arrives.
				StartCoroutine(ElementFoundCoroutine(target.transform, SequenceOrderList[stepIndex - 1] == 1));
			}
			else
			{
				Debug.Log("BAD!");
				BubuController.Instance.PlayAnimation("bubu10bad");
			}
		}
	}
	
	private IEnumerator ElementFoundCoroutine(Transform target, bool isBubu)
	{
		yield return new WaitForEndOfFrame();
		this.letterElement.MoveTo(target.transform, isBubu);
		// MoveTo destroys the item, after which this reference compares equal to null and the loop
		// ends.
		while (this.letterElement != null)
			yield return null;
		
		if (!goodElementRandomizer.randomRule.hasNumbersLeft())
		{
			Debug.Log("No more elements! ");
			gameIsDead = true;
            OnNoMoreElements?.Invoke();
			yield break;
		}
		
		if (spawn)
			Spawn();
	}

	private void Spawn()
	{
		this.letterElement = Instantiate(letterElementPrefab);
        // The outer child index is set before InitElement, which writes the variant into that
        // container.
        this.letterElement.setCurrentChildIndex(SequenceOrderList[stepIndex]);
        bool isGood = SequenceOrderList[stepIndex] == 1;
        this.letterElement.InitElement(isGood ? this.goodElementRandomizer.getRandom() : this.badElementRandomizer.getRandom());
        stepIndex++;
		
		foreach (var element in clickableElements) {
            element.GetComponent<Collider2D>().enabled = true;
		}
		
		OnSpawn?.Invoke(this.letterElement.CurrentChild.GetComponent<ObjectSequence>().CurrentChild.name);
	}

	private List<int> LoadGoodSequence()
	{
		List<int> res = new List<int>();
		// Fourteen entries: i from 0 to 8 adds nine 1s, i from 9 to 13 adds five 0s, and then the
		// list is shuffled.
		for (int i = 0, goodSize = 14; i < goodSize ; i++)
		{
			res.Add( i > 8 ? 0 : 1);
		}
		ArrayUtils.randomizeList(ref res);
		return res;
	}
}
