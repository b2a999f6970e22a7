// Stand-in for DOTween: a tween moves its value over its duration as frames pass, then runs OnComplete.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum RotateMode { FastBeyond360 }

    public abstract class Tween
    {
        internal float duration;
        internal TweenCallback onComplete;

        /// <summary>Moves the tween on by a frame; true once it has ended.</summary>
        internal abstract bool Advance(float deltaTime);

        internal bool Finish()
        {
            onComplete?.Invoke();
            return true;
        }
    }

    /// <summary>Moves one value in a straight line; the start is read on its first frame.</summary>
    public sealed class Tweener : Tween
    {
        private readonly Transform target;
        private readonly Func<Vector3> getter;
        private readonly Action<Vector3> setter;
        private readonly Vector3 end;
        private Vector3 start;
        private float elapsed = -1;

        internal Tweener(Transform target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
        }

        internal override bool Advance(float deltaTime)
        {
            if (target == null) return true;
            if (elapsed < 0)
            {
                start = getter();
                elapsed = 0;
            }
            elapsed += deltaTime;
            // Progress is linear in this stub, while DOTween's default ease is OutQuad, which
            // slows toward the end.
            setter(Vector3.Lerp(start, end, duration <= 0 ? 1 : elapsed / duration));
            return elapsed >= duration && Finish();
        }
    }

    /// <summary>Plays its tweens one after another.</summary>
    public sealed class Sequence : Tween
    {
        private readonly List<Tween> tweens = new List<Tween>();

        public Sequence Append(Tween tween)
        {
            DOTween.running.Remove(tween);
            tweens.Add(tween);
            duration += tween.duration;
            return this;
        }

        internal override bool Advance(float deltaTime)
        {
            // Time left over when a tween ends is dropped here, so the next one starts a frame
            // later; a DOTween Sequence carries it over on its timeline.
            if (tweens.Count > 0 && tweens[0].Advance(deltaTime)) tweens.RemoveAt(0);
            return tweens.Count == 0 && Finish();
        }
    }

    public static class DOTween
    {
        internal static List<Tween> running = new List<Tween>();

        public static Sequence Sequence() => Play(new Sequence());

        internal static T Play<T>(T tween) where T : Tween
        {
            running.Add(tween);
            if (!Runtime.frameUpdates.Contains(Update)) Runtime.frameUpdates.Add(Update);
            return tween;
        }

        static void Update()
        {
            foreach (Tween tween in running.ToList())
                if (running.Contains(tween) && tween.Advance(Time.deltaTime)) running.Remove(tween);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Play(new Tweener(target, () => target.localScale, v => target.localScale = v, endValue, duration));

        /// <summary>
        /// All three axes are lerped here, toward x and z as they were at this call, while
        /// DOTween's DOLocalMoveY changes only y.
        /// </summary>
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            DOTween.Play(new Tweener(target, () => target.localPosition, v => target.localPosition = v,
                new Vector3(target.localPosition.x, endValue, target.localPosition.z), duration));

        /// <summary>FastBeyond360 turns all the way to the given angles, past 360 degrees.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode) =>
            DOTween.Play(new Tweener(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration));
    }
}
