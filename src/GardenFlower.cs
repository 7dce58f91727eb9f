/*
 * Picks which flower in a garden blinks, using one Randomizer over the garden's sections and one
 * per section over its flowers. OnEnable rebuilds them all, so each activation starts fresh.
 * FlowerMembership calls BlinkRandomFlower, reads SelectedFlower and FlowerPosition, and
 * increments asked until isCompleted.
 */
using EduUtils.Common;
using EduUtils.GameUtil;
using UnityEngine;

/// <summary>
/// Serializable concrete form of the generic array, so the sections can be filled in the inspector.
/// </summary>
[System.Serializable]
public class MultidimensionalFlowerArray : MultiDimensionalArray<Flower>
{
    public MultidimensionalFlowerArray(int size) : base(size)
    {

    }
}
public class GardenFlower : MonoBehaviour
{
    public int toAsk;
    public int asked;
    public float offset_x;
    public MultidimensionalFlowerArray[] gardenFlowersArray;

    private Randomizer flowerSectionRandomnes;
    private Randomizer[] flowerRandomnes;

    private Flower selectedFlower;

    public bool isCompleted
    {
        get
        {
            return asked >= toAsk;
        }
    }

    public Flower SelectedFlower
    {
        get
        {
            return selectedFlower;
        }
        private set
        {
            selectedFlower = value;
        }
    }

    public Vector3 FlowerPosition
    {
        get
        {
            return SelectedFlower.transform.localPosition;
        }
    }

    public void OnEnable()
    {
        flowerSectionRandomnes = new Randomizer(gardenFlowersArray, false);
        flowerRandomnes = new Randomizer[gardenFlowersArray.Length];
        for (int i = 0; i < flowerRandomnes.Length; i++)
        {
            flowerRandomnes[i] = new Randomizer(gardenFlowersArray[i].elements, false);
        }
    }

    public void BlinkRandomFlower()
    {
        // Exhausted randomizers are reset before drawing, so the cycle repeats instead of running
        // out; the per-section check uses the section getLastBlock reports before this draw.
        if (!flowerSectionRandomnes.randomRule.hasNumbersLeft())
        {
            flowerSectionRandomnes.randomRule.Reset();
        }

        if (!flowerRandomnes[flowerSectionRandomnes.randomRule.getLastBlock()].randomRule.hasNumbersLeft())
        {
            flowerRandomnes[flowerSectionRandomnes.randomRule.getLastBlock()].randomRule.Reset();
        }

        // The section is drawn first, then a flower index from the randomizer that getLastBlock
        // names after that draw.
        SelectedFlower = gardenFlowersArray[flowerSectionRandomnes.getRandom()].elements[flowerRandomnes[flowerSectionRandomnes.randomRule.getLastBlock()].getRandom()];
        selectedFlower.DoBlink();
    }
}
