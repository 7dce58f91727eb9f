/*
 * Drives a spawned item whose outer child picks the good or bad container and whose inner child
 * picks the variant shown. InitElement drops it from start_y to end_y. MoveTo flies it into a
 * target, can trigger Bubu's eating state, and then destroys it.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using EduUtils.Common;
using EduUtils.Visual;

public class L_FruitElementSequence : ObjectSequence
{
    [SerializeField]
    private ObjectSequence[] elementChildSequences;
    public ObjectSequence GoodElementSequence
	{
        get { return elementChildSequences[0]; }
    }
	public ObjectSequence BadElementSequence
	{
        get { return elementChildSequences[1]; }
    }

    [SerializeField]
    private float moveDuration = .5f;

    [SerializeField]
    private Ease moveType = Ease.OutBounce;

    public float start_y = 0;
    public float end_y = 0;

	/// <summary>
	/// The outer child index must already be set, since the variant index goes to whichever
	/// container is current.
	/// </summary>
	public void InitElement(int chidlIndex)
	{
		this.CurrentChild.GetComponent<ObjectSequence>().setCurrentChildIndex(chidlIndex);
        transform.position = new Vector3(0, this.start_y, 0);
        StartCoroutine(moveCoroutine());
	}
	
	public void MoveTo(Transform target, bool isBubu)
	{
        StartCoroutine(MoveElementToTargetRoutine(target, isBubu));
	}

	private IEnumerator moveCoroutine()
	{
        yield return new WaitForEndOfFrame();
		Tween moveTween = transform.DOMoveY(this.end_y, moveDuration).SetEase(this.moveType);
		yield return moveTween.WaitForCompletion();
	}
	
	private IEnumerator MoveElementToTargetRoutine(Transform target, bool isBubu)
	{
		yield return new WaitForEndOfFrame();
		transform.DOScale(.15f, moveDuration);
		var doMove = transform.DOMove(target.transform.GetChild(0).position, moveDuration).SetEase(moveType);
		yield return doMove.WaitForCompletion();
		if (isBubu)
		{
			BubuController.Instance.PlayAnimation("bubu10eat");
		}
		// Destroying itself is the signal the spawner waits for, because its reference then
		// compares equal to null.
		Destroy(gameObject);
	}
}
