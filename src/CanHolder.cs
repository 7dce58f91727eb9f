/*
 * Animates a watering can out to a flower and back. A forward call tweens it to an offset target
 * while shrinking, tilts it, shows its first child, then rotates back and calls itself in rewind
 * mode. The rewind returns the can to its recorded rest position at full scale and raises
 * OnWetComplete when done; isReseted reports whether the can is at rest.
 */
using DG.Tweening;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;

public class CanHolder : MonoBehaviour
{
    [ReadOnly]
    public float moveDuration;
    public float rotation;
    public float scaleTo = 0.5f;
    public float offset_X;
    public float offset_Y;
    public float time;
    public float distance;
    public string charName;
    private TimeCalculator timeCalculator;

    private Vector3 initialPosition;

    public event UnityAction<CanHolder> OnWetComplete;

    public void Start()
    {
        timeCalculator = new TimeCalculator(distance, time);
    }

    /// <summary>
    /// True when the local position equals the value last stored by OnTweenComplete; Unity's
    /// Vector3 equality tolerates tiny float error.
    /// </summary>
    public bool isReseted
    {
        get
        {
            return transform.localPosition == initialPosition;
        }
    }

    /// <summary>
    /// Raises the draw order by one for the trip; ResetLayer lowers it by one, so the two calls
    /// must stay paired.
    /// </summary>
    public void IncreaseLayer()
    {
        GetComponent<SpriteRenderer>().sortingOrder++;
    }

    public void ResetLayer()
    {
        GetComponent<SpriteRenderer>().sortingOrder--;
    }

    public void OnTweenComplete()
    {
        initialPosition = transform.localPosition;   
    }

    public void MoveToPosition(Vector3 targetPosition, bool rewind = false,float gardenOffset = 0.0f)
    {
        transform.GetChild(0).gameObject.SetActive(false);
        moveDuration = timeCalculator.calcTime(transform.localPosition, targetPosition);

        // Forward example: target (3, 2), offset_X 1, gardenOffset 0.5 and offset_Y 2 give (1.5,
        // 4, 10); a rewind keeps the target's x and y, and z is always 10.
        Vector3 moveTo = new Vector3(targetPosition.x - (rewind ? 0f : offset_X + (gardenOffset)), targetPosition.y + (rewind ? 0f : offset_Y), 10f);

        transform.DOLocalMove(moveTo, moveDuration).SetEase(Ease.Linear).OnComplete(() =>
        {
            if (rewind)
            {
                if (OnWetComplete != null)
                    OnWetComplete(this);
            }
        });

        transform.DOScale(rewind ? 1f : scaleTo, moveDuration).SetEase(Ease.Linear);
        if (!rewind)
        {
            transform.DOLocalRotate(new Vector3(0f, 0f, rotation), 0.5f).SetDelay(moveDuration).OnComplete(() =>
            {
                transform.GetChild(0).gameObject.SetActive(true);
            });

            // The tilt runs from moveDuration to moveDuration + 0.5 s and this untilt starts at
            // moveDuration + 1.5 s, so the child shows for about one second before the rewind call
            // hides it.
            transform.DOLocalRotate(new Vector3(0.0f, 0.0f, 0.0f), 0.5f).SetDelay(moveDuration + 1.5f).OnComplete(() =>
            {
                MoveToPosition(initialPosition, true);
            });
        }
    }
}

public class Can_MouseEventSystem : EduUtils.Events.GenericMouseEvent<CanHolder>
{
}
