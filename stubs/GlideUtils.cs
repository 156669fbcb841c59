// Stands in for the GlideUtils helpers of the outside tween library: tween a Vector2 / Vector3 field or property by name.
using BlossomTales2;
using Microsoft.Xna.Framework;

namespace GlideUtils
{
    public static class GlideVector2
    {
        public static Tween TweenVector2(Tweener tweener, object target, string member, Vector2 to, float duration, float delay)
        {
            Tween tween = new Tween(target, duration, delay);
            Tweener.Member found = Tweener.Member.Find(target.GetType(), member);
            if (found != null)
            {
                tween.Lerps.Add(new Vector2Lerp(found, to));
            }
            return tweener.Add(tween);
        }

        private sealed class Vector2Lerp : Tweener.Lerp
        {
            private readonly Tweener.Member member;
            private readonly Vector2 to;
            private Vector2 from;

            public Vector2Lerp(Tweener.Member member, Vector2 to)
            {
                this.member = member;
                this.to = to;
            }

            public override void Begin(object target)
            {
                from = (Vector2)member.Get(target);
            }

            public override void Set(object target, float t)
            {
                member.Set(target, from * (1 - t) + to * t);
            }
        }
    }

    public static class GlideVector3
    {
        public static Tween TweenVector3(Tweener tweener, object target, string member, Vector3 to, float duration, float delay = 0)
        {
            Tween tween = new Tween(target, duration, delay);
            Tweener.Member found = Tweener.Member.Find(target.GetType(), member);
            if (found != null)
            {
                tween.Lerps.Add(new Vector3Lerp(found, to));
            }
            return tweener.Add(tween);
        }

        private sealed class Vector3Lerp : Tweener.Lerp
        {
            private readonly Tweener.Member member;
            private readonly Vector3 to;
            private Vector3 from;

            public Vector3Lerp(Tweener.Member member, Vector3 to)
            {
                this.member = member;
                this.to = to;
            }

            public override void Begin(object target)
            {
                from = (Vector3)member.Get(target);
            }

            public override void Set(object target, float t)
            {
                member.Set(target, from * (1 - t) + to * t);
            }
        }
    }
}
