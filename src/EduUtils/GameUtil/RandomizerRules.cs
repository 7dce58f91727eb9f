using System.Collections.Generic;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// The pool a Randomizer draws from: the numbers of its range that were neither drawn nor
    /// taken out with addBlock.
    /// </summary>
    public class RandomizerRules
    {
        protected int min;
        protected int max;
        protected readonly List<int> blocks = new List<int>();
        protected readonly List<int> drawn = new List<int>();
        protected int lastBlock;

        internal void SetRange(int min, int max)
        {
            this.min = min;
            this.max = max;
            lastBlock = min;
            Reset();
        }

        public bool hasNumbersLeft()
        {
            return getNumbersLeft() > 0;
        }

        public int getNumbersLeft()
        {
            return GetCandidates().Count;
        }

        public void Reset()
        {
            blocks.Clear();
            drawn.Clear();
        }

        public void addBlock(int number)
        {
            if (!blocks.Contains(number))
            {
                blocks.Add(number);
            }
        }

        /// <summary>
        /// The number drawn last; before any draw, the first number of the range.
        /// </summary>
        public int getLastBlock()
        {
            return lastBlock;
        }

        /// <summary>
        /// A refill gives back the drawn numbers only; numbers taken out with addBlock stay out
        /// until Reset. Returns -1 when nothing can be drawn.
        /// </summary>
        internal int Draw(bool refill)
        {
            List<int> candidates = GetCandidates();
            if (candidates.Count == 0 && refill)
            {
                drawn.Clear();
                candidates = GetCandidates();
            }
            if (candidates.Count == 0)
            {
                return -1;
            }
            int number = candidates[UnityEngine.Random.Range(0, candidates.Count)];
            drawn.Add(number);
            lastBlock = number;
            return number;
        }

        protected virtual List<int> GetCandidates()
        {
            List<int> candidates = new List<int>();
            for (int i = min; i < max; i++)
            {
                if (!blocks.Contains(i) && !drawn.Contains(i))
                {
                    candidates.Add(i);
                }
            }
            return candidates;
        }

        /// <summary>
        /// Never runs out: draws any number not taken out with addBlock, except the one drawn last,
        /// so the same number never comes twice in a row.
        /// </summary>
        public class SemiRandom : RandomizerRules
        {
            protected override List<int> GetCandidates()
            {
                bool hasDrawn = drawn.Count > 0;
                List<int> candidates = new List<int>();
                for (int i = min; i < max; i++)
                {
                    if (!blocks.Contains(i) && !(hasDrawn && i == lastBlock))
                    {
                        candidates.Add(i);
                    }
                }
                // With a single number left open, repeating it is the only draw there is.
                if (candidates.Count == 0 && hasDrawn && !blocks.Contains(lastBlock))
                {
                    candidates.Add(lastBlock);
                }
                return candidates;
            }
        }
    }
}
