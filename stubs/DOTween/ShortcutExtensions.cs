// Stand-in for DOTween, written for this project, not the real library: the tween shortcuts on Transform and SpriteRenderer.
using System;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.position, v => target.position = v, endValue);
        }

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.localPosition, v => target.localPosition = v, endValue);
        }

        public static Tween DOMoveY(this Transform target, float endValue, float duration)
        {
            return ToY(target, duration, () => target.position, v => target.position = v, endValue);
        }

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return ToY(target, duration, () => target.localPosition, v => target.localPosition = v, endValue);
        }

        /// <summary>
        /// snapping is ignored here, whereas in DOTween true rounds the values to integers; this
        /// stub also returns a plain Tween where DOTween returns a Sequence.
        /// </summary>
        public static Tween DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return new Tween(target, duration, () => from = target.localPosition, t =>
            {
                Vector3 position = Vector3.LerpUnclamped(from, endValue, t);
                if (t < 1f)
                {
                    position.y += jumpPower * Mathf.Abs(Mathf.Sin(t * numJumps * Mathf.PI));
                }
                target.localPosition = position;
            });
        }

        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.localScale, v => target.localScale = v, endValue);
        }

        public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, duration, () => target.eulerAngles, v => target.eulerAngles = v, endValue);
        }

        public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, duration, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue);
        }

        /// <summary>
        /// pathType, pathMode, resolution and gizmoColor are ignored in this stub, so CatmullRom
        /// gives no curve. In DOTween, CatmullRom curves through the points, resolution sets how
        /// finely the curve is sampled, and gizmoColor colors the path in the editor.
        /// </summary>
        public static Tween DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            PathOptions options = new PathOptions(target, path);
            return new Tween(target, duration, options.Begin, options.Apply) { pathOptions = options };
        }

        public static void DOKill(this Transform target)
        {
            DOTween.Kill(target);
        }

        public static Tween DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            float from = 0f;
            return new Tween(target, duration, () => from = target.color.a, t =>
            {
                Color color = target.color;
                color.a = Mathf.LerpUnclamped(from, endValue, t);
                target.color = color;
            });
        }

        private static Tween To(Transform target, float duration, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue)
        {
            Vector3 from = Vector3.zero;
            return new Tween(target, duration, () => from = getter(), t => setter(Vector3.LerpUnclamped(from, endValue, t)));
        }

        /// <summary>
        /// Moves y alone, reading the other axes each step, so a tween on them can run beside it.
        /// </summary>
        private static Tween ToY(Transform target, float duration, Func<Vector3> getter, Action<Vector3> setter, float endValue)
        {
            float from = 0f;
            return new Tween(target, duration, () => from = getter().y, t =>
            {
                Vector3 value = getter();
                value.y = Mathf.LerpUnclamped(from, endValue, t);
                setter(value);
            });
        }

        /// <summary>
        /// Turns the shortest way on each axis and ends exactly on the value asked for.
        /// </summary>
        private static Tween Rotate(Transform target, float duration, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue)
        {
            Vector3 from = Vector3.zero;
            Vector3 turn = Vector3.zero;
            return new Tween(target, duration, () =>
            {
                from = getter();
                turn = ShortestTurn(from, endValue);
            }, t => setter(t < 1f ? from + turn * t : endValue));
        }

        private static Vector3 ShortestTurn(Vector3 from, Vector3 to)
        {
            return new Vector3(ShortestTurn(from.x, to.x), ShortestTurn(from.y, to.y), ShortestTurn(from.z, to.z));
        }

        private static float ShortestTurn(float from, float to)
        {
            float turn = Mathf.Repeat(to - from, 360f);
            return turn > 180f ? turn - 360f : turn;
        }
    }
}
