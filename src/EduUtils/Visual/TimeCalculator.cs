using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Turns a distance into a duration at a fixed speed: covering distance takes time.
    /// </summary>
    public class TimeCalculator
    {
        readonly float distance;
        readonly float time;

        public TimeCalculator(float distance, float time)
        {
            this.distance = distance;
            this.time = time;
        }

        public float calcTime(Vector3 a, Vector3 b)
        {
            return time * (b - a).magnitude / distance;
        }
    }
}
