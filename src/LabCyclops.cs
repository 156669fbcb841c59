/*
 * Drives an enemy that wanders, stops near the player and fires a beam whose end tracks them
 * across the ground. Update runs an Idle/Walk/Attack state machine on the shared Timer,
 * SecondTimer, Frame and Row fields. The Attack state starts the beam by setting laserTimer to
 * 500. From then on laserTimer is a separate clock that decides when the beam end follows, holds,
 * drifts, hurts and retracts, independently of the animation. Draw and Draw_Lights only read the
 * beam state (laserEnd, laserRotation, laserLength, desLL, laserWidth) that Update last computed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class LabCyclops : Enemy
    {
        /// <summary>
        /// States of the behavior machine in Update; Row and Frame pick the sprite separately, so
        /// the state alone does not fix which sheet row is drawn.
        /// </summary>
        private enum Animations
        {
            Idle,
            Walk,
            Attack
        }

        /// <summary>
        /// Ground point the beam aims at, with X as world X and Y as world Z; it locks onto the
        /// player, then drifts toward them, and is re-placed on the beam's ray each update.
        /// </summary>
        private Vector2 laserEnd = Vector2.Zero;

        private Animations animation;

        /// <summary>
        /// Beam clock in scaled milliseconds; 0 means no beam. Attack starts it at 500; the beam is
        /// drawn past 1000, hurts past 1200, drifts past 1250 and retracts once past 3500.
        /// </summary>
        private int laserTimer;

        /// <summary>
        /// Drawn beam length, moved by 32 units per update (times TimeDelta) toward desLL while
        /// firing and toward zero while retracting.
        /// </summary>
        private int laserLength;

        private float laserRotation;

        /// <summary>
        /// Target beam length: distance from the beam origin to laserEnd, capped at 500.
        /// </summary>
        private int desLL;

        /// <summary>
        /// Accumulates time so the firing sound and light orb repeat every 225 ms while the beam is
        /// visible.
        /// </summary>
        private int laserSfxTimer;

        /// <summary>
        /// Extra beam thickness pulsed by laserTweener between its start value and 0.4; added to
        /// the beam and end-glow scales.
        /// </summary>
        private float laserWidth;

        /// <summary>
        /// Counts full-length updates so a scorch mark is left only on every second one.
        /// </summary>
        private int endParticleCount;

        /// <summary>
        /// Set when the beam crossed the player's rectangle. It is cleared after the beam block and
        /// set again further down, so the scorch check reads the previous update's result.
        /// </summary>
        private bool lcolplayer;

        private Tweener laserTweener = new Tweener();

        /// <summary>
        /// Offset from Position to the beam origin: Y lifts it 34 units, and X's sign is flipped to
        /// follow Se, putting the origin 6 units to one side or the other.
        /// </summary>
        private Point laserOffset = new Point(6, 34);
        
        /// <summary>
        /// AttackTimer starts at 2000–2999 ms, so the first attack cannot fire at once.
        /// DamageOffset is three frame heights (81). With USE_TAOS the enemy takes its offset into
        /// the shared atlas; otherwise it loads its own sprite.
        /// </summary>
        public LabCyclops(Vector3 position)
        {
            Name = "LabCyclops";
            Position = position;
            StartPosition = position;
            Size = new Vector3(14f, 20f, 8f);
            Health = 12;
            FrameSize = new Point(24, 27);
            Center = new Vector2(12f, 21f);
            DamageOffset = FrameSize.Y * 3;
            puffOffset = 16;
            Row = 1;
            AttackTimer = Game1.RandomNumber.Next(2000, 3000);
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
            }
            // Endless pulse: laserWidth eases to 0.4 over 0.05 s, Reflect plays it back, and
            // Repeat(-1) never stops.
            laserTweener.Tween(this, new { laserWidth = 0.4f }, 0.05f, 0f).Ease(Ease.SineInOut).Reflect().Repeat(-1);
        }

        /// <summary>
        /// Runs the base damage handling, then keeps 60% of vertical velocity, so a hit lifts it
        /// less.
        /// </summary>
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            base.DamageMe(otherPosition, damage, force);
            Velocity.Y *= 0.6f;
        }
        
        public override void Update(GameTime gameTime)
        {
            // Both tweeners advance by scaled seconds, so the beam pulse follows TimeDelta like
            // the timers.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            laserTweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            if (AttackTimer > 0)
            {
                AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            }
            // The state machine pauses while DamageTimer runs. The beam block below still runs, so
            // a beam already fired keeps going while the enemy is hurt.
            if (DamageTimer < 1)
            {
                if (animation == Animations.Idle)
                {
                    VelocityToZero(0.2f);
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    // After 2 s idle, it walks in a fresh direction at speed 1.5 and mirrors the
                    // sprite when moving toward negative X.
                    if (Timer > 2000)
                    {
                        Velocity = GetNewVelocity(1.5f);
                        animation = Animations.Walk;
                        Row = 0;
                        Frame = 0;
                        SecondTimer = 0;
                        Se = SpriteEffects.None;
                        if (Velocity.X < 0f)
                        {
                            Se = SpriteEffects.FlipHorizontally;
                        }
                    }
                }
                else if (animation == Animations.Walk)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    SecondTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    // Walk frames 0–7 advance every 80 ms. The 3 s walk limit is checked only when
                    // a loop ends, so a walk lasts until the first loop boundary after 3000 ms.
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame > 7)
                        {
                            Frame = 0;
                            if (SecondTimer > 3000)
                            {
                                Row = 1;
                                animation = Animations.Idle;
                                Frame = 0;
                                SecondTimer = 0;
                            }
                        }
                        // If both horizontal velocities have reached zero, a new one is picked so
                        // the walk does not stall.
                        if (Velocity.X == 0f && Velocity.Z == 0f)
                        {
                            Velocity = GetNewVelocity(1.5f);
                        }
                        // This check follows the walk-limit check in the same frame step, so it
                        // can override a switch back to Idle. On entering Attack the enemy turns
                        // to face the player.
                        if (GetDistanceToPlayer() < AttackRadius.X && AttackTimer < 1)
                        {
                            Row = 1;
                            animation = Animations.Attack;
                            Frame = 0;
                            Timer = 0;
                            SecondTimer = 0;
                            Se = SpriteEffects.None;
                            if (Position.X > Game1.player.Position.X)
                            {
                                Se = SpriteEffects.FlipHorizontally;
                            }
                        }
                    }
                }
                else if (animation == Animations.Attack)
                {
                    // Row 1 is the wind-up; at its frame 3 the beam starts with laserEnd on the
                    // player. After frame 6 the attack moves to Row 2, whose frames 0–2 loop while
                    // laserTimer is between 0 and 3400. Once the beam passes 3400 or has ended,
                    // Row 2 plays through and the enemy returns to Idle.
                    VelocityToZero(0.2f);
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    SecondTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        if (Row == 1 && Frame == 3)
                        {
                            laserTimer = 500;
                            laserEnd = Game1.player.PositionV2();
                        }
                        else if ((Row == 2 && Frame > 2) && (laserTimer < 3400 && laserTimer > 0))
                        {
                            Frame = 0;
                        }
                        if (Frame > 6)
                        {
                            if (Row == 1)
                            {
                                Frame = 0;
                                Row = 2;
                            }
                            else
                            {
                                Frame = 0;
                                Row = 1;
                                animation = Animations.Idle;
                                SecondTimer = 0;
                                // Timer 1500 leaves only about 500 ms of idle before the next
                                // walk; AttackTimer 2500 delays the next attack.
                                AttackTimer = 2500;
                                Timer = 1500;
                            }
                        }
                    }
                }
            }
            // Keeps laserOffset.X negative when unflipped and positive when flipped, so Position.X
            // - laserOffset.X lands on the side the sprite faces.
            if ((Se == SpriteEffects.FlipHorizontally && laserOffset.X < 0) || (Se == SpriteEffects.None && laserOffset.X > 0))
            {
                laserOffset.X *= -1;
            }
            if (laserTimer > 0)
            {
                // Once Health is below -1, the clock jumps to 3500 so the beam retracts.
                if (Health < -1 && laserTimer < 3500)
                {
                    laserTimer = 3500;
                }
                laserTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (laserTimer > 3500)
                {
                    // Retraction shrinks the beam by 32 per update. When the length reaches 0 or
                    // less, both length and clock are zeroed, which turns the beam off.
                    if (laserLength > 0)
                    {
                        laserLength -= (int)(32f * Game1.TimeDelta);
                    }
                    else
                    {
                        laserLength = 0;
                        laserTimer = 0;
                    }
                }
                else
                {
                    // Below 750 (about the first 250 ms after starting at 500) the end locks onto
                    // the player each update. From 750 to 1250 it holds still.
                    if (laserTimer < 750)
                    {
                        laserEnd = Game1.player.PositionV2();
                    }
                    // After 1250 the end steps 3 units (times TimeDelta) per update toward the
                    // player, stopping once within 16 units of them.
                    if (laserTimer > 1250)
                    {
                        float rot2 = VectorToAngle(new Vector2(Game1.player.Position.X - laserEnd.X, Game1.player.Position.Z - laserEnd.Y));
                        Vector2 spd = AngleToVector(rot2) * 3f;
                        if ((int)Vector2.Distance(Game1.player.PositionV2(), laserEnd) > 16)
                        {
                            laserEnd.X += spd.X * Game1.TimeDelta;
                            laserEnd.Y += spd.Y * Game1.TimeDelta;
                        }
                    }
                    if (laserTimer > 1000)
                    {
                        laserSfxTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if (laserSfxTimer > 225)
                        {
                            laserSfxTimer = 0;
                            Game1.playSoundCue("blank123");
                            Game1.makeLightOrb(new Vector3((int)Position.X - laserOffset.X, -24 + laserOffset.Y, (int)Position.Z), 4, 0.5f, 0f, 1f);
                        }
                        // A beam longer than 500 has its end pulled back onto the same ray at 500.
                        // Otherwise the end is re-placed at its own distance along the ray from
                        // the whole-unit origin.
                        desLL = (int)Vector2.Distance(new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), laserEnd);
                        laserRotation = VectorToAngle(new Vector2(laserEnd.X - (Position.X - laserOffset.X), laserEnd.Y - (Position.Z - laserOffset.Y)));
                        if (desLL > 500)
                        {
                            laserEnd = new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y) + AngleToVector(laserRotation) * 500f;
                            desLL = 500;
                        }
                        else
                        {
                            laserEnd = new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y) + AngleToVector(laserRotation) * desLL;
                        }
                        // Example: with desLL 200 and TimeDelta 1, growth takes 7 updates (224)
                        // before the length is clamped to 200.
                        if (laserLength < desLL)
                        {
                            laserLength += (int)(32f * Game1.TimeDelta);
                        }
                        // At full length, each update throws two dust particles within 12 units of
                        // the end. Every second such update leaves a scorch mark, once past 1250
                        // and if the beam missed the player last update.
                        if (laserLength >= desLL)
                        {
                            laserLength = desLL;
                            for (int i = 0; i < 2; i++)
                            {
                                Game1.Particles.Add(new P_Dust(new Vector3(laserEnd.X + Game1.RandomNumber.Next(-12, 12), 0f, laserEnd.Y + Game1.RandomNumber.Next(-12, 12)), new Vector3(Game1.RandomFloat(-200, 200, 100f), Game1.RandomFloat(20, 200, 100f), Game1.RandomFloat(-100, 100, 100f)), new Vector3(2f, 0f, 2f), Color.White, 1, 0));
                            }
                            endParticleCount++;
                            if (endParticleCount > 1)
                            {
                                endParticleCount = 0;
                                if (laserTimer > 1250 && !lcolplayer)
                                {
                                    Game1.Particles.Add(new ScorchMark(new Vector3(laserEnd.X, 0f, laserEnd.Y)));
                                }
                            }
                        }
                        // Rotation is recomputed from the adjusted end; Draw and Draw_Lights use
                        // it.
                        laserRotation = VectorToAngle(new Vector2(laserEnd.X - (Position.X - laserOffset.X), laserEnd.Y - (Position.Z - laserOffset.Y)));
                    }
                }
            }
            lcolplayer = false;
            // Between 1200 and 3500, the segment from the origin to laserEnd is tested against the
            // player's rectangle.
            if (laserTimer > 1200 && laserTimer < 3500 && LineIntersectsRect(new Point((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Point((int)laserEnd.X, (int)laserEnd.Y), Game1.player.GetRectangle()))
            {
                lcolplayer = true;
                // A level-3 shield animation facing within 0.3 reflects the beam. It sets the
                // player's doLaserTimer to 2900 and a rotation from the enemy-to-player angle,
                // negated, with π added unless Direction is 2 or 4. The beam clock is left
                // running.
                if (Game1.player.CurrentAnimation.ToString().Contains("Shield_") && Game1.player.ShieldLevel == 3 && Game1.player.IsFacing(Position, 0.3f))
                {
                    if (Game1.player.IsFacing(Position, 0.3f))
                    {
                        Game1.player.doLaserTimer = 2900;
                        float rot = VectorToAngle(new Vector2(Game1.player.Position.X - Position.X, Game1.player.Position.Z - (Position.Z - 0f)));
                        if (Game1.player.Direction == 2 || Game1.player.Direction == 4)
                        {
                            Game1.player.laserRotation = rot * -1f;
                        }
                        else
                        {
                            Game1.player.laserRotation = rot * -1f + 3.14159274f;
                        }
                    }
                }
                else
                {
                    // An unshielded hit deals 2 damage with force 8 and moves the clock to at
                    // least 3000, so the beam retracts about 500 ms later.
                    Game1.player.DamageMe(Position, 2, 8f, false);
                    if (laserTimer < 3000)
                    {
                        laserTimer = 3000;
                    }
                }
            }
            PositionPlusVelocities(0.4f);
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Picks the sheet cell from Frame and Row plus DamageHeight, raises the sprite by its
            // height (Z minus Y), and depth-sorts by Z.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0f, Center, Scale, Se, Position.Z + Zdepth);
            // A second copy: fixed column 7 of the second row at 30% opacity, at constant depth 4
            // plus Zdepth.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + 7 * FrameSize.X, TextureOffset.Y + DamageHeight + FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White * 0.3f, 0f, Center, Scale, Se, 4f + Zdepth);
            // Past 1000 the beam is drawn. A 12x1 strip with its origin at the bottom center sits
            // at the beam origin, stretched to laserLength and widened by 2.5 + laserWidth. A
            // 4-pixel cap is rotated by π, and the end glow appears only at full length.
            if (laserTimer > 1000)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(874, 266, 12, 1), Color.White, laserRotation, new Vector2(6f, 1f), new Vector2(2.5f + laserWidth, laserLength), SpriteEffects.None, Position.Z + 1f + Zdepth);
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(874, 262, 12, 4), Color.White, laserRotation + 3.14159274f, new Vector2(6f, 4f), new Vector2(2.5f + laserWidth, 4f), SpriteEffects.None, Position.Z + 2f + Zdepth);
                if (laserLength >= desLL)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)laserEnd.X, (int)laserEnd.Y), new Rectangle(858, 262, 16, 16), Color.White, 0f, new Vector2(8f, 8f), 2.5f + laserWidth * 2f, SpriteEffects.None, Position.Z + 2f + Zdepth);
                }
            }
        }

        /// <summary>
        /// Same geometry from other tileset regions at 40%/30% opacity and fixed depth 1, so the
        /// light layer matches the beam each frame.
        /// </summary>
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            if (laserTimer > 1000)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(886, 270, 18, 1), Color.White * 0.4f, laserRotation, new Vector2(9f, 1f), new Vector2(2.5f + laserWidth, laserLength), SpriteEffects.None, 1f);
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(886, 262, 18, 8), Color.White * 0.4f, laserRotation + 3.14159274f, new Vector2(9f, 8f), new Vector2(2.5f + laserWidth, 4f), SpriteEffects.None, 1f);
                if (laserLength >= desLL)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)laserEnd.X, (int)laserEnd.Y), new Rectangle(858, 262, 16, 16), Color.White * 0.3f, 0f, new Vector2(8f, 8f), 2.5f + laserWidth * 2f, SpriteEffects.None, 1f);
                }
            }
        }
    }
}
