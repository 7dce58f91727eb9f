/*
 * Drives a single bear sprite that walks to a target, dissolves, snaps back to its starting point
 * and fades in again, publishing its progress through bearState so other scripts can wait for
 * READY. Start must run before MoveTo, because it builds the distance/speed time calculator and
 * captures the home position and the default sorting order and layer that the reset path restores.
 */
using DG.Tweening;
using EduUtils.Visual;
using UnityEngine;

public class Bear : MonoBehaviour
{
    [SerializeField] private float distance = 0;
    [SerializeField] private float speed = 0;
    [Header("Settings")]
    [SerializeField] private Ease moveType = Ease.Linear;
    [SerializeField] private float waitDelay = 1f;
    [Header("References")]
    [SerializeField] private _2dxFX_DesintegrationFX  desintegrationFX= null;

    private TimeCalculator speedTimeCalculator;

    Vector3 defaultPosition=  Vector3.zero;
    SpriteRenderer _renderer = null;

    int defaultOrderIndex = 0;
    string defaultSortingLayerName = "Layer4";

    /// <summary>
    /// ClickableShape forwards clicks only while this is READY, and the question flow waits while
    /// it is MOVING or RESSETING.
    /// </summary>
    public BearState bearState = BearState.READY;

    public static Bear Instance { get; private set; }
    public void Awake()
    {
        if (Instance != null && Instance != this) Destroy(gameObject);
        else Instance = this;
    }
    public string sortingLayer
    {
        get => _renderer.sortingLayerName;
        // An empty layer name falls back to the layer captured in Start.
        set => _renderer.sortingLayerName = value != "" ? value : defaultSortingLayerName;
    }
    public int sortingOrder
    {
        get => _renderer.sortingOrder;
        set => _renderer.sortingOrder = value != defaultOrderIndex ? value : defaultOrderIndex;
    }
    public void Start()
    {
        speedTimeCalculator = new TimeCalculator(distance, speed);

        defaultPosition = transform.position;

        _renderer = GetComponent<SpriteRenderer>();
        defaultOrderIndex = _renderer.sortingOrder;
        defaultSortingLayerName = _renderer.sortingLayerName;
    }
    public void MoveTo(Vector3 movePosition)
    {
        bearState = BearState.MOVING;

        // The walk duration comes from the TimeCalculator built from the serialized distance and
        // speed, applied to the current and target positions.
        float t = speedTimeCalculator.calcTime(transform.position, movePosition);
        transform.DOMove(movePosition, t).SetEase(moveType).OnComplete(() => bearState = BearState.RESSETING);


        // Dissolve begins after waitDelay regardless of the walk, then the bear stops walking,
        // snaps home and fades back in; READY is set only after both fades.
        DOTween.To(() => desintegrationFX.Desintegration, x => desintegrationFX.Desintegration = x, 1, waitDelay).SetDelay(waitDelay).OnComplete(() =>
        {
            // Killing the transform tweens stops a walk that is still running, so it cannot pull
            // the bear away from the home position set on the next line.
            transform.DOKill();
            transform.position = defaultPosition;
            DOTween.To(() => desintegrationFX.Desintegration, x => desintegrationFX.Desintegration = x, 0, waitDelay).OnComplete(() => 
            {
                bearState = BearState.READY;
                // Restoring the defaults undoes the sorting order and layer that ClickableShape
                // gives the bear for its walk.
                sortingOrder = defaultOrderIndex;
                sortingLayer = defaultSortingLayerName;
            });
        });
    }
    public enum BearState
    {
        READY,
        MOVING,
        RESSETING
    }
}
