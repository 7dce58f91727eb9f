// Stand-in for DOTween, written for this project, not the real library: the tween shortcuts on Transform and SpriteRenderer.
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return new Tween(target, duration, () => from = target.position, t => target.position = Vector3.LerpUnclamped(from, endValue, t));
        }

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return new Tween(target, duration, () => from = target.localPosition, t => target.localPosition = Vector3.LerpUnclamped(from, endValue, t));
        }

        public static Tween DOMoveY(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            return new Tween(target, duration, () => from = target.position.y, t =>
            {
                Vector3 position = target.position;
                position.y = Mathf.LerpUnclamped(from, endValue, t);
                target.position = position;
            });
        }

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            return new Tween(target, duration, () => from = target.localPosition.y, t =>
            {
                Vector3 position = target.localPosition;
                position.y = Mathf.LerpUnclamped(from, endValue, t);
                target.localPosition = position;
            });
        }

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
            Vector3 from = Vector3.zero;
            return new Tween(target, duration, () => from = target.localScale, t => target.localScale = Vector3.LerpUnclamped(from, endValue, t));
        }

        public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = Vector3.zero;
            Vector3 turn = Vector3.zero;
            return new Tween(target, duration, () =>
            {
                from = target.eulerAngles;
                turn = ShortestTurn(from, endValue);
            }, t => target.eulerAngles = t < 1f ? from + turn * t : endValue);
        }

        public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = Vector3.zero;
            Vector3 turn = Vector3.zero;
            return new Tween(target, duration, () =>
            {
                from = target.localEulerAngles;
                turn = ShortestTurn(from, endValue);
            }, t => target.localEulerAngles = t < 1f ? from + turn * t : endValue);
        }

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
