using System.Collections;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// Draws numbers without repetition, either the indices of a collection or min..max with max
    /// excluded.
    /// </summary>
    public class Randomizer
    {
        readonly bool refill;

        public RandomizerRules randomRule { get; private set; }

        public Randomizer(ICollection items, bool refill = true)
            : this(new RandomizerRules(), 0, items.Count, refill)
        {
        }

        public Randomizer(int min, int max)
            : this(new RandomizerRules(), min, max, true)
        {
        }

        Randomizer(RandomizerRules rule, int min, int max, bool refill)
        {
            this.refill = refill;
            randomRule = rule;
            randomRule.SetRange(min, max);
        }

        public static Randomizer CreateRandomizer<T>(ICollection items, bool refill) where T : RandomizerRules, new()
        {
            return new Randomizer(new T(), 0, items.Count, refill);
        }

        public int getRandom()
        {
            return getRandom(refill);
        }

        /// <summary>
        /// -1 when the pool is empty and refill is false.
        /// </summary>
        public int getRandom(bool refill)
        {
            return randomRule.Draw(refill);
        }
    }
}
