/*
 * Stand-in for DOTween (the tweening library): tweens that run on the engine's frame loop. A tween
 * starts on the next frame from the value it finds then, moves to its end value over its duration
 * (ease: out-quad), calls OnUpdate each frame and OnComplete at the end, loops as asked, and is
 * killed when done, when killed, or when its target is destroyed. A sequence runs tweens, intervals
 * and callbacks one after another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>The hidden object whose Update moves the tweens, as the library's own runner does.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Advance(Time.deltaTime, Time.unscaledDeltaTime);
        }
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum AxisConstraint
    {
        None = 0,
        X = 2,
        Y = 4,
        Z = 8,
        W = 16
    }

    public abstract class Tween
    {
        public TweenCallback onUpdate;
        public TweenCallback onComplete;
        public float timeScale = 1f;
        internal object target;
        internal bool independentUpdate;
        internal int loops = 1;
        internal int completedLoops;
        internal float elapsed;
        internal bool playing = true;
        internal bool started;
        internal bool killed;

        internal abstract float Duration { get; }

        /// <summary>Moves the tween to a time in its current loop.</summary>
        internal abstract void Goto(float time);

        internal virtual void Begin()
        {
        }

        public void Kill(bool complete = false)
        {
            if (killed)
            {
                return;
            }
            if (complete)
            {
                if (!started)
                {
                    started = true;
                    Begin();
                }
                Goto(Duration);
                onComplete?.Invoke();
            }
            killed = true;
        }

        public void Play()
        {
            playing = true;
        }

        /// <summary>One frame of the tween; false once it has ended.</summary>
        internal bool Step(float deltaTime)
        {
            if (killed)
            {
                return false;
            }
            if (target is UnityEngine.Object unityTarget && unityTarget == null)
            {
                killed = true;
                return false;
            }
            if (!playing)
            {
                return true;
            }
            if (!started)
            {
                started = true;
                Begin();
            }
            elapsed += deltaTime * timeScale;
            while (true)
            {
                if (elapsed < Duration)
                {
                    Goto(elapsed);
                    onUpdate?.Invoke();
                    return true;
                }
                completedLoops++;
                if (loops >= 0 && completedLoops >= loops)
                {
                    Goto(Duration);
                    onUpdate?.Invoke();
                    onComplete?.Invoke();
                    killed = true;
                    return false;
                }
                elapsed -= Duration;
                if (Duration <= 0f)
                {
                    elapsed = 0f;
                }
                Goto(0f);
            }
        }
    }

    public class Tweener : Tween
    {
        private readonly Action _capture;
        private readonly Action<float> _apply;
        private readonly float _duration;

        internal Tweener(object target, float duration, Action capture, Action<float> apply)
        {
            this.target = target;
            _duration = duration;
            _capture = capture;
            _apply = apply;
        }

        internal override float Duration
        {
            get { return _duration; }
        }

        internal override void Begin()
        {
            _capture();
        }

        internal override void Goto(float time)
        {
            float t = _duration <= 0f ? 1f : Mathf.Clamp01(time / _duration);
            _apply(t * (2f - t));
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> _tweens = new List<KeyValuePair<float, Tween>>();
        private readonly List<KeyValuePair<float, TweenCallback>> _callbacks = new List<KeyValuePair<float, TweenCallback>>();
        private float _duration;
        private float _position;

        internal override float Duration
        {
            get { return _duration; }
        }

        public Sequence Append(Tween tween)
        {
            DOTween.Adopt(tween);
            _tweens.Add(new KeyValuePair<float, Tween>(_duration, tween));
            _duration += tween.Duration * Mathf.Max(1, tween.loops);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            _duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            _callbacks.Add(new KeyValuePair<float, TweenCallback>(_duration, callback));
            return this;
        }

        public Sequence PrependCallback(TweenCallback callback)
        {
            _callbacks.Insert(0, new KeyValuePair<float, TweenCallback>(0f, callback));
            return this;
        }

        public Sequence PrependInterval(float interval)
        {
            for (int i = 0; i < _tweens.Count; i++)
            {
                _tweens[i] = new KeyValuePair<float, Tween>(_tweens[i].Key + interval, _tweens[i].Value);
            }
            for (int i = 0; i < _callbacks.Count; i++)
            {
                _callbacks[i] = new KeyValuePair<float, TweenCallback>(_callbacks[i].Key + interval, _callbacks[i].Value);
            }
            _duration += interval;
            return this;
        }

        internal override void Goto(float time)
        {
            float from = _position;
            foreach (KeyValuePair<float, TweenCallback> callback in _callbacks.ToArray())
            {
                bool due = callback.Key == 0f ? from <= 0f && time >= 0f : callback.Key > from && callback.Key <= time;
                if (due && time >= from)
                {
                    callback.Value();
                }
            }
            foreach (KeyValuePair<float, Tween> child in _tweens)
            {
                if (time < child.Key || child.Value.killed)
                {
                    continue;
                }
                if (!child.Value.started)
                {
                    child.Value.started = true;
                    child.Value.Begin();
                }
                // A child tween set to loop plays only its first loop here and then holds its end
                // value for the rest of the time Append reserved for all its loops, unlike
                // DOTween, which plays every loop of a tween nested in a sequence.
                float local = Mathf.Min(time - child.Key, child.Value.Duration);
                child.Value.Goto(local);
                child.Value.onUpdate?.Invoke();
                if (local >= child.Value.Duration && from - child.Key < child.Value.Duration)
                {
                    child.Value.onComplete?.Invoke();
                }
            }
            _position = time >= _duration ? -1f : time;
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> _tweens = new List<Tween>();
        private static GameObject _runner;

        static DOTween()
        {
            Engine.Resets += () =>
            {
                _tweens.Clear();
                _runner = null;
            };
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            if (_runner == null)
            {
                _runner = new GameObject("[DOTween]") { hideFlags = HideFlags.HideAndDontSave };
                UnityEngine.Object.DontDestroyOnLoad(_runner);
                _runner.AddComponent<DOTweenComponent>();
            }
            _tweens.Add(tween);
            return tween;
        }

        /// <summary>A tween put into a sequence is moved by the sequence, not by itself.</summary>
        internal static void Adopt(Tween tween)
        {
            _tweens.Remove(tween);
        }

        internal static void Advance(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween tween in _tweens.ToArray())
            {
                if (!tween.Step(tween.independentUpdate ? unscaledDeltaTime : deltaTime))
                {
                    _tweens.Remove(tween);
                }
            }
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return ShortcutExtensions.Float(null, duration, () => getter(), x => setter(x), endValue);
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            Tween[] found = _tweens.Where(t => Equals(t.target, targetOrId) && !t.killed).ToArray();
            foreach (Tween tween in found)
            {
                tween.Kill(complete);
                _tweens.Remove(tween);
            }
            return found.Length;
        }

        public static int KillAll(bool complete = false)
        {
            Tween[] all = _tweens.ToArray();
            foreach (Tween tween in all)
            {
                tween.Kill(complete);
            }
            _tweens.Clear();
            return all.Length;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }

        public static T OnUpdate<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onUpdate = action;
            return tween;
        }

        public static T SetLoops<T>(this T tween, int loops) where T : Tween
        {
            tween.loops = loops == 0 ? 1 : loops;
            return tween;
        }

        public static T SetUpdate<T>(this T tween, bool isIndependentUpdate) where T : Tween
        {
            tween.independentUpdate = isIndependentUpdate;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        private static Tweener Vector(Component target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            Vector3 start = Vector3.zero;
            return DOTween.Add(new Tweener(target, duration, () => start = get(), t => set(Vector3.LerpUnclamped(start, end, t))));
        }

        internal static Tweener Float(object target, float duration, Func<float> get, Action<float> set, float end)
        {
            float start = 0f;
            return DOTween.Add(new Tweener(target, duration, () => start = get(), t => set(start + (end - start) * t)));
        }

        private static Tweener Rotation(Component target, float duration, Func<Quaternion> get, Action<Quaternion> set, Func<Quaternion> end)
        {
            Quaternion start = Quaternion.identity;
            Quaternion finish = Quaternion.identity;
            return DOTween.Add(new Tweener(target, duration, () =>
            {
                start = get();
                finish = end();
            }, t => set(Quaternion.SlerpUnclamped(start, finish, t))));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, duration, () => target.localScale, v => target.localScale = v, endValue);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, duration, () => target.position, v => target.position = v, endValue);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return Float(target, duration, () => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return Float(target, duration, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue);
        }

        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return Rotation(target, duration, () => target.rotation, q => target.rotation = q, () => endValue);
        }

        public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return Rotation(target, duration, () => target.localRotation, q => target.localRotation = q, () => endValue);
        }

        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None, Vector3? up = null)
        {
            return Rotation(target, duration, () => target.rotation, q => target.rotation = q, () =>
            {
                Vector3 direction = towards - target.position;
                // Only the Y constraint is applied in this stub; X and Z are ignored and the full
                // direction is used, unlike DOTween, which constrains those axes too.
                if (axisConstraint == AxisConstraint.Y)
                {
                    direction.y = 0f;
                }
                return direction == Vector3.zero ? target.rotation : Quaternion.LookRotation(direction, up ?? Vector3.up);
            });
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return Float(target, duration, () => target.volume, v => target.volume = v, endValue);
        }

        public static Tweener DOFieldOfView(this Camera target, float endValue, float duration)
        {
            return Float(target, duration, () => target.fieldOfView, v => target.fieldOfView = v, endValue);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }
}
