// Stands in for the outside tween library (Tweener / Tween): a small working replacement written from the game's calls.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace BlossomTales2
{
    /// <summary>
    /// Runs tweens and timers; each owner calls Update with the seconds of the frame.
    /// Tween(target, new { Scale = 5f }, duration, delay) moves each named field or property of the
    /// target from its value when the tween starts (after the delay) to the given value. Names the
    /// target does not have are skipped.
    /// </summary>
    public class Tweener
    {
        private readonly List<Tween> tweens = new List<Tween>();
        private bool paused;

        private static readonly Predicate<Tween> isFinished = t => t.Finished;
        private static readonly ConcurrentDictionary<Type, PropertyInfo[]> valueProperties = new ConcurrentDictionary<Type, PropertyInfo[]>();

        public Tween Tween(object target, object values, float duration, float delay = 0)
        {
            Tween tween = new Tween(target, duration, delay);
            Type targetType = target.GetType();
            foreach (PropertyInfo value in valueProperties.GetOrAdd(values.GetType(), t => t.GetProperties()))
            {
                Member member = Member.Find(targetType, value.Name);
                if (member != null)
                {
                    tween.Lerps.Add(new NumberLerp(member, Convert.ToDouble(value.GetValue(values))));
                }
            }
            return Add(tween);
        }

        /// <summary>
        /// A tween with no values: it only waits, for OnBegin / OnComplete.
        /// </summary>
        public Tween Timer(float duration, float delay = 0)
        {
            return Add(new Tween(null, duration, delay));
        }

        internal Tween Add(Tween tween)
        {
            tweens.Add(tween);
            return tween;
        }

        /// <summary>
        /// Tweens added by a callback during this call start on the next call.
        /// </summary>
        public void Update(float elapsedSeconds)
        {
            if (paused)
            {
                return;
            }
            int count = tweens.Count;
            for (int i = 0; i < count; i++)
            {
                Tween tween = tweens[i];
                if (!tween.Finished)
                {
                    tween.Update(elapsedSeconds);
                }
            }
            tweens.RemoveAll(isFinished);
        }

        /// <summary>
        /// Stops every tween where it is; no completions run.
        /// </summary>
        public void Cancel()
        {
            foreach (Tween tween in tweens)
            {
                tween.Finished = true;
            }
        }

        /// <summary>
        /// Every tween jumps to the values it would end on and runs its completion. Tweens that those
        /// completions start are kept.
        /// </summary>
        public void CancelAndComplete()
        {
            int count = tweens.Count;
            for (int i = 0; i < count; i++)
            {
                if (!tweens[i].Finished)
                {
                    tweens[i].Complete();
                }
            }
        }

        /// <summary>
        /// Cancel for the tweens of the given targets only; with no targets, for all.
        /// </summary>
        public void TargetCancel(params object[] targets)
        {
            if (targets.Length == 0)
            {
                Cancel();
                return;
            }
            foreach (Tween tween in tweens)
            {
                if (tween.Target != null && Array.IndexOf(targets, tween.Target) >= 0)
                {
                    tween.Finished = true;
                }
            }
        }

        /// <summary>
        /// CancelAndComplete for the tweens of the given targets only; with no targets, for all.
        /// </summary>
        public void TargetCancelAndComplete(params object[] targets)
        {
            if (targets.Length == 0)
            {
                CancelAndComplete();
                return;
            }
            int count = tweens.Count;
            for (int i = 0; i < count; i++)
            {
                Tween tween = tweens[i];
                if (!tween.Finished && tween.Target != null && Array.IndexOf(targets, tween.Target) >= 0)
                {
                    tween.Complete();
                }
            }
        }

        public void Pause()
        {
            paused = true;
        }

        public void Resume()
        {
            paused = false;
        }

        /// <summary>
        /// A field or property of a type, found by name (public or not, declared on the type or a
        /// base type). Found once per type and name.
        /// </summary>
        internal sealed class Member
        {
            private static readonly ConcurrentDictionary<(Type, string), Member> cache = new ConcurrentDictionary<(Type, string), Member>();
            private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

            private readonly FieldInfo field;
            private readonly PropertyInfo property;
            public readonly Type Type;

            private Member(FieldInfo field, PropertyInfo property)
            {
                this.field = field;
                this.property = property;
                Type = field != null ? field.FieldType : property.PropertyType;
            }

            /// <summary>
            /// Null when the type has no such field or settable property.
            /// </summary>
            public static Member Find(Type type, string name)
            {
                return cache.GetOrAdd((type, name), key =>
                {
                    for (Type t = key.Item1; t != null; t = t.BaseType)
                    {
                        FieldInfo f = t.GetField(key.Item2, Flags);
                        if (f != null)
                        {
                            return new Member(f, null);
                        }
                        PropertyInfo p = t.GetProperty(key.Item2, Flags);
                        if (p != null && p.CanRead && p.CanWrite)
                        {
                            return new Member(null, p);
                        }
                    }
                    return null;
                });
            }

            public object Get(object target)
            {
                return field != null ? field.GetValue(target) : property.GetValue(target);
            }

            public void Set(object target, object value)
            {
                if (field != null)
                {
                    field.SetValue(target, value);
                }
                else
                {
                    property.SetValue(target, value);
                }
            }
        }

        /// <summary>
        /// One value a tween drives: Begin reads its start, Set writes it at t (0 = start, 1 = end;
        /// eases may go past either).
        /// </summary>
        internal abstract class Lerp
        {
            public abstract void Begin(object target);
            public abstract void Set(object target, float t);
        }

        /// <summary>
        /// A number member (float, int, double, byte ...), computed in double and converted to the
        /// member's type; t of 0 and 1 give the start and end exactly.
        /// </summary>
        private sealed class NumberLerp : Lerp
        {
            private readonly Member member;
            private readonly double to;
            private double from;

            public NumberLerp(Member member, double to)
            {
                this.member = member;
                this.to = to;
            }

            public override void Begin(object target)
            {
                from = Convert.ToDouble(member.Get(target));
            }

            public override void Set(object target, float t)
            {
                member.Set(target, Convert.ChangeType(from * (1 - t) + to * t, member.Type));
            }
        }
    }

    /// <summary>
    /// One tween or timer, made by Tweener.Tween / Tweener.Timer; its setters chain.
    /// After the delay, each round runs for duration seconds. Repeat(n) adds n rounds, Repeat(-1)
    /// (or Repeat()) repeats forever, and with Reflect every other round plays backwards.
    /// OnBegin runs at the start of every round. OnComplete runs once after the last round, or
    /// after every round of a tween that repeats forever.
    /// </summary>
    public class Tween
    {
        internal readonly object Target;
        internal readonly List<Tweener.Lerp> Lerps = new List<Tweener.Lerp>();
        internal bool Finished;

        private readonly float duration;
        private float delay;
        private float time;
        private int repeatCount;
        private bool reflect;
        private bool reversed;
        private bool started;
        private bool begun;
        private Func<float, float> ease;
        private Action begin;
        private Action complete;

        internal Tween(object target, float duration, float delay)
        {
            Target = target;
            this.duration = duration;
            this.delay = delay;
        }

        public Tween Ease(Func<float, float> ease)
        {
            this.ease = ease;
            return this;
        }

        public Tween Reflect()
        {
            reflect = true;
            return this;
        }

        public Tween Repeat(int times = -1)
        {
            repeatCount = times;
            return this;
        }

        public Tween OnComplete(Action callback)
        {
            complete = callback;
            return this;
        }

        public Tween OnBegin(Action callback)
        {
            begin = callback;
            return this;
        }

        internal void Update(float elapsed)
        {
            if (delay > 0)
            {
                delay -= elapsed;
                if (delay > 0)
                {
                    return;
                }
                // The time left over after the delay counts toward the first round.
                elapsed = -delay;
                delay = 0;
            }
            if (!started)
            {
                started = true;
                foreach (Tweener.Lerp lerp in Lerps)
                {
                    lerp.Begin(Target);
                }
            }
            if (!begun)
            {
                begun = true;
                begin?.Invoke();
                if (Finished)
                {
                    return;
                }
            }
            time += elapsed;
            if (time < duration)
            {
                Apply(time / duration);
                return;
            }
            Apply(1);
            if (repeatCount == 0)
            {
                Finished = true;
                complete?.Invoke();
                return;
            }
            if (repeatCount > 0)
            {
                repeatCount--;
            }
            else
            {
                complete?.Invoke();
            }
            if (reflect)
            {
                reversed = !reversed;
            }
            time = 0;
            begun = false;
        }

        /// <summary>
        /// progress runs 0..1 through the current round; a reversed round mirrors a forward one.
        /// </summary>
        private void Apply(float progress)
        {
            float p = reversed ? 1 - progress : progress;
            float t = ease == null || p <= 0 || p >= 1 ? p : ease(p);
            foreach (Tweener.Lerp lerp in Lerps)
            {
                lerp.Set(Target, t);
            }
        }

        /// <summary>
        /// Stops the tween on the values its last round would end on and runs OnComplete. A
        /// reflecting tween that repeats forever ends back on its start values.
        /// </summary>
        internal void Complete()
        {
            Finished = true;
            if (!started)
            {
                started = true;
                foreach (Tweener.Lerp lerp in Lerps)
                {
                    lerp.Begin(Target);
                }
            }
            bool atEnd = !reflect || (repeatCount >= 0 && reversed == (repeatCount % 2 == 1));
            foreach (Tweener.Lerp lerp in Lerps)
            {
                lerp.Set(Target, atEnd ? 1 : 0);
            }
            complete?.Invoke();
        }
    }
}
