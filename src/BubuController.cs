/*
 * Keeps one shared Animator driver reachable through Instance, and plays a named state that falls
 * back to "bubu10" after animationDelay seconds.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;

public class BubuController : MonoBehaviour {
	[SerializeField] private Animator bubuAnimation;
	[SerializeField] private float animationDelay = 1f;
	public static BubuController Instance { get; private set; }
	
	public void Awake()
	{
		if (Instance != null && Instance != this) { 
			Destroy(this.gameObject); 
		} else { 
			Instance = this; 
		} 
	}

	public void PlayAnimation(string a_name)
	{
		bubuAnimation.Play(a_name);
		// Cancels any pending fallback, so a quick second call gets its full delay before the
		// return to "bubu10".
		StopAllCoroutines();
		StartCoroutine(resetAnimator());
	}

	private IEnumerator resetAnimator()
	{
		yield return new WaitForSeconds(animationDelay);
		bubuAnimation.Play("bubu10");
	}
}
