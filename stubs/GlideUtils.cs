// Stands in for the GlideUtils helpers of the outside tween library: tween a Vector2 / Vector3 field or property by name.
using System;
using BlossomTales2;
using Microsoft.Xna.Framework;

namespace GlideUtils
{
    public static class GlideVector2
    {
        public static Tween TweenVector2(Tweener tweener, object target, string member, Vector2 to, float duration, float delay)
        {
            return VectorLerp<Vector2>.Start(tweener, target, member, to, duration, delay, (from, end, t) => from * (1 - t) + end * t);
        }
    }

    public static class GlideVector3
    {
        public static Tween TweenVector3(Tweener tweener, object target, string member, Vector3 to, float duration, float delay = 0)
        {
            return VectorLerp<Vector3>.Start(tweener, target, member, to, duration, delay, (from, end, t) => from * (1 - t) + end * t);
        }
    }

    /// <summary>
    /// Moves one named vector member from its value when the tween begins to the given one.
    /// </summary>
    internal sealed class VectorLerp<T> : Tweener.Lerp
    {
        private readonly Tweener.Member member;
        private readonly T to;
        private readonly Func<T, T, float, T> mix;
        private T from;

        private VectorLerp(Tweener.Member member, T to, Func<T, T, float, T> mix)
        {
            this.member = member;
            this.to = to;
            this.mix = mix;
        }

        public static Tween Start(Tweener tweener, object target, string member, T to, float duration, float delay, Func<T, T, float, T> mix)
        {
            Tween tween = new Tween(target, duration, delay);
            Tweener.Member found = Tweener.Member.Find(target.GetType(), member);
            if (found != null)
            {
                tween.Lerps.Add(new VectorLerp<T>(found, to, mix));
            }
            return tweener.Add(tween);
        }

        public override void Begin(object target)
        {
            from = (T)member.Get(target);
        }

        public override void Set(object target, float t)
        {
            member.Set(target, mix(from, to, t));
        }
    }
}
