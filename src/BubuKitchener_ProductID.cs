/*
 * Holds a product's number, set by the level generator from its clickable twin, and its healthy
 * flag.
 */
using UnityEngine;

public class BubuKitchener_ProductID : MonoBehaviour
{
    public int ID { get; set; }
    public bool itsHealthy;

    public bool ItsHealthy { get => itsHealthy; set => itsHealthy = value; }
}
