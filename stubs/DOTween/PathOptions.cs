// Stand-in for DOTween, written for this project, not the real library: a path of straight segments, from the current position.
using UnityEngine;

namespace DG.Tweening.Plugins.Options
{
    public class PathOptions
    {
        internal float lookAhead;
        private readonly Transform target;
        private readonly Vector3[] path;
        private Vector3[] points;
        private float[] distances;

        internal PathOptions(Transform target, Vector3[] path)
        {
            this.target = target;
            this.path = path;
        }

        internal void Begin()
        {
            points = new Vector3[path.Length + 1];
            points[0] = target.position;
            path.CopyTo(points, 1);
            distances = new float[points.Length];
            for (int i = 1; i < points.Length; i++)
            {
                distances[i] = distances[i - 1] + Vector3.Distance(points[i - 1], points[i]);
            }
        }

        internal void Apply(float t)
        {
            target.position = PointAt(t);
            if (lookAhead <= 0f)
            {
                return;
            }
            float ahead = Mathf.Min(lookAhead, 1f);
            float from = Mathf.Clamp(t, 0f, 1f - ahead);
            Vector3 direction = PointAt(from + ahead) - PointAt(from);
            if (direction.sqrMagnitude > 0f)
            {
                Vector3 angles = target.eulerAngles;
                angles.z = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
                target.eulerAngles = angles;
            }
        }

        private Vector3 PointAt(float t)
        {
            int last = points.Length - 1;
            float distance = t * distances[last];
            for (int i = 1; i <= last; i++)
            {
                if (distance <= distances[i] || i == last)
                {
                    float length = distances[i] - distances[i - 1];
                    return length > 0f ? Vector3.LerpUnclamped(points[i - 1], points[i], (distance - distances[i - 1]) / length) : points[i];
                }
            }
            return points[last];
        }
    }
}
