using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    /// <summary>
    /// Base of Player and Enemy. Position, Velocity, Size, Frame, Row, Timer, Scale, Se, Zdepth,
    /// Alive, Health, PositionV2, WeaponTypes, Update and Draw come from LevelObject; this adds
    /// what only living things have: facing, maximum health and the knockback state of a hit.
    /// </summary>
    public class Entity : LevelObject
    {
        /// <summary>
        /// Collision grid values, for the tiles code compares by name.
        /// </summary>
        public enum Tiles { BarrierWater = 30 }

        public int Direction;
        public int MaxHealth;

        /// <summary>
        /// Set on a hit and counted down in milliseconds; while it runs the sprite flashes by
        /// DamageHeight and DamageVelocity carries the knockback.
        /// </summary>
        public int DamageTimer;
        public Vector3 DamageVelocity = Vector3.Zero;
        public int DamageHeight;

        /// <summary>
        /// Multiplies the knockback of a hit; 1 keeps it as dealt.
        /// </summary>
        public int Weight = 1;
    }
}
