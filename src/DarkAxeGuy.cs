/*
 * A walking enemy that wanders, stops and throws a spinning boomerang at the player, then waits
 * for it to fly back before it moves on. Update runs a three-state machine (Idle, Walk, Attack) on
 * Timer, SecondTimer and AttackTimer. After that it moves the boomerang through its own small
 * state machine: 1 flies outward and slows, 2 homes back to the thrower, 0 means not in flight.
 * The Attack state holds its last frame until the boomerang state returns to 0. Being touched,
 * damaged or blocked cuts a walk short, and a nonzero HelmetRow both changes the sprite rows drawn
 * and multiplies incoming damage.
 */
namespace BlossomTales2
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    public class DarkAxeGuy : Enemy
    {
        /// <summary>
        /// Current state of the Idle/Walk/Attack machine in Update; Timer and SecondTimer mean
        /// different things in each state.
        /// </summary>
        private Animations animation;
        private Vector2 boomerangPosition = Vector2.Zero;
        private Vector2 boomerangVelocity = Vector2.Zero;
        private float boomerangRotation;
        /// <summary>
        /// Milliseconds since the boomerang last turned a step; every 40 ms it turns PiOver4, so a
        /// full spin takes eight steps.
        /// </summary>
        private int boomerangTimer;
        /// <summary>
        /// 0 means no boomerang in flight, 1 means flying outward and slowing, 2 means homing back;
        /// Draw and the player-hit check only act when it is above 0.
        /// </summary>
        private int boomerangState;
        /// <summary>
        /// Current boomerang speed: it starts at 11 and drops 0.15 per update while outward, then
        /// rises from 1 by 0.15 up to 8 on the way back.
        /// </summary>
        private float boomPow;
        /// <summary>
        /// Fixed heading for the outward leg, taken from GetRotationToPlayer at the throw frame.
        /// </summary>
        private float boomRot;
        private int boomerangSFXTimer;
        /// <summary>
        /// Selects a second pair of sprite rows, each pair being two frame heights tall, and while
        /// above 0 makes hits count double or fivefold.
        /// </summary>
        public int HelmetRow;

        public DarkAxeGuy(Vector3 position)
        {
            this.Name = "DarkAxeGuy";
            base.Health = 20;
            this.Position = position;
            this.StartPosition = position;
            this.Size = new Vector3(16f, 16f, 8f);
            // 38x34 pixel frames; DamageOffset below comes to 34 * 4 = 136.
            this.FrameSize = new Point(0x26, 0x22);
            this.Center = new Vector2(19f, 29f);
            this.DamageOffset = this.FrameSize.Y * 4;
            this.puffOffset = 8;
            // First throw is allowed only after a random 1200 to 1799 ms, because the upper bound
            // of Next is exclusive.
            this.AttackTimer = Game1.RandomNumber.Next(0x4b0, 0x708);
            // With USE_TAOS the sprite is found by a texture offset keyed by file name, and
            // otherwise a per-enemy texture is loaded.
            if (Game1.USE_TAOS)
            {
                this.TextureOffset = Game1.TextureOffsets_Enemies[this.Name + ".png"];
            }
            else
            {
                this.Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + this.Name);
            }
        }

        public override void CollisionPlayer()
        {
            // Contact during a walk snaps back to the Idle pose (row 0, frame 7) with counters
            // cleared, so the idle pause starts over; attacks are not interrupted.
            if (this.animation == Animations.Walk)
            {
                this.animation = Animations.Idle;
                this.Row = 0;
                this.Frame = 7;
                this.Timer = 0;
                this.SecondTimer = 0;
            }
            base.CollisionPlayer();
        }

        public override void Die()
        {
            // Guard so that a second call after death spawns no second puff or drop.
            if (this.Alive)
            {
                this.Alive = false;
                Game1.playSoundCue("poof");
                Game1.Particles.Add(new BlackSmokeA(new Vector3((int)this.Position.X, ((int)this.Position.Y) + this.puffOffset, (int)this.Position.Z), 4f, false));
                // Next(100) > 90 holds for 91 to 99, so this item drops 9% of the time and the
                // other drop takes the remaining 91%.
                if (Game1.RandomNumber.Next(100) > 90)
                {
                    // The item starts 16 units up with a random launch velocity, scales in from 2,
                    // and is not saved into the map.
                    PickUpItem item = new PickUpItem(this.Position)
                    {
                        Position = {
                            Y = 16f
                        },
                        Velocity = this.GetRandomVelocity(2, 5, 2, 3),
                        Scale = 2f
                    };
                    item.scaleThis(4f, 0.3f, false, 0, 0f);
                    item.SaveToMap = false;
                    item.IDNumber = 0x26;
                    Game1.CurrentLevel.LevelObjects.Add(item);
                }
                else
                {
                    Game1.dropItem(this.Position, 1, 0x19, "none");
                }
            }
        }

        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            // A hit during a walk resets to the idle pose the same way CollisionPlayer does.
            if (this.animation == Animations.Walk)
            {
                this.animation = Animations.Idle;
                this.Row = 0;
                this.Frame = 7;
                this.Timer = 0;
                this.SecondTimer = 0;
            }
            if (this.HelmetRow > 0)
            {
                // With a helmet row selected the damage doubles, so 3 becomes 6, before the base
                // class applies it.
                damage *= 2;
            }
            base.DamageMe(otherPosition, damage, force);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Body: screen Y is ground Z minus height Y. The source row is Row plus HelmetRow * 2
            // frame heights, so with HelmetRow 1 and Row 1 it sits 34 + 68 = 102 px below
            // TextureOffset.Y plus DamageHeight. Depth follows ground Z.
            spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, ((int)this.Position.Z) - ((int)this.Position.Y)), new Rectangle(this.TextureOffset.X + (this.Frame * this.FrameSize.X), (this.TextureOffset.Y + this.DamageHeight) + (this.Row * this.FrameSize.Y) + (this.HelmetRow * (this.FrameSize.Y * 2)), this.FrameSize.X, this.FrameSize.Y), Color.White, 0f, this.Center, this.Scale, this.Se, this.Position.Z + this.Zdepth);
            // Shadow: frame 8 of the top row, 30% opacity, at ground level with a fixed depth of 6
            // so that it sorts under bodies.
            spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z), new Rectangle(this.TextureOffset.X + (8 * this.FrameSize.X), this.TextureOffset.Y + 0, this.FrameSize.X, this.FrameSize.Y), Color.White * 0.3f, 0f, this.Center, this.Scale, this.Se, 6f + this.Zdepth);
            if (this.boomerangState > 0)
            {
                // Boomerang: an 18x18 cell at X offset 342 turned about its centre (9, 9), drawn
                // 24 px above its ground point. Its depth follows its ground Y.
                spriteBatch.Draw(this.Sprite, new Vector2((int)this.boomerangPosition.X, ((int)this.boomerangPosition.Y) - 0x18), new Rectangle(this.TextureOffset.X + 0x156, this.TextureOffset.Y, 0x12, 0x12), Color.White, this.boomerangRotation, new Vector2(9f), this.Scale, this.Se, this.boomerangPosition.Y + 0.1f + this.Zdepth);
                // A dark translucent copy at the ground point serves as the boomerang's shadow.
                spriteBatch.Draw(this.Sprite, new Vector2((int)this.boomerangPosition.X, (int)this.boomerangPosition.Y), new Rectangle(this.TextureOffset.X + 0x156, this.TextureOffset.Y, 0x12, 0x12), Color.Black * 0.3f, this.boomerangRotation, new Vector2(9f), this.Scale, this.Se, 5.1f + this.Zdepth);
            }
        }

        public override void HitSomething()
        {
            // In Walk, SecondTimer holds the walk time left, so bumping into something ends the
            // walk within 600 ms. In Idle it is a tick count of at most 2 and is untouched.
            if (this.SecondTimer > 600)
            {
                this.SecondTimer = 600;
            }
            base.HitSomething();
        }

        public override void UnavoidableDamage(Vector3 otherPosition, int damage, float force)
        {
            if (this.HelmetRow > 0)
            {
                // Damage that cannot be avoided is multiplied by 5 under a helmet row, so 2
                // becomes 10.
                damage *= 5;
            }
            base.UnavoidableDamage(otherPosition, damage, force);
        }

        public override void Update(GameTime gameTime)
        {
            this.tweener.Update(((float)gameTime.ElapsedGameTime.TotalSeconds) * Game1.TimeDelta);
            if (this.AttackTimer > 0)
            {
                // AttackTimer counts down in scaled milliseconds in every state, but a throw is
                // only started from Walk.
                this.AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            }
            if (this.animation == Animations.Idle)
            {
                // Idle counts 250 ms ticks in SecondTimer; on the third tick (after about 750 ms)
                // it starts walking.
                this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (this.Timer > 250)
                {
                    this.Timer = 0;
                    this.SecondTimer++;
                    if (this.SecondTimer > 2)
                    {
                        this.Velocity = this.GetNewVelocity(2f);
                        this.animation = Animations.Walk;
                        this.Frame = 0;
                        // SecondTimer is reused as the walk length: a random 1500 to 2999 ms.
                        this.SecondTimer = Game1.RandomNumber.Next(0x5dc, 0xbb8);
                    }
                }
            }
            else if (this.animation == Animations.Walk)
            {
                this.SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                // Walk frames advance every 80 ms through 0 to 7, and the walk's end is only
                // checked on those frame steps.
                if (this.Timer > 80)
                {
                    this.Timer = 0;
                    this.Frame++;
                    if (this.Frame > 7)
                    {
                        this.Frame = 0;
                    }
                    if (this.SecondTimer < 0)
                    {
                        this.animation = Animations.Idle;
                        this.Row = 0;
                        this.Frame = 7;
                        this.Timer = 0;
                        this.SecondTimer = 0;
                    }
                }
                // A throw starts only from Walk, with the player within 360 units and the cooldown
                // spent; movement stops and the sprite turns toward the player.
                if ((Vector2.Distance(Game1.player.PositionV2(), this.PositionV2()) < 360f) && (this.AttackTimer < 1))
                {
                    this.Velocity = Vector3.Zero;
                    this.animation = Animations.Attack;
                    this.Row = 1;
                    this.Frame = 0;
                    this.Timer = 0;
                    this.Se = 0;
                    if (Game1.player.Position.X < this.Position.X)
                    {
                        this.Se = SpriteEffects.FlipHorizontally;
                    }
                }
            }
            else if (this.animation == Animations.Attack)
            {
                this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                // Attack frames advance every 80 ms: frame 2 plays a sound, frame 3 turns to face
                // the player again, and frame 7 launches the boomerang toward the player.
                if (this.Timer > 80)
                {
                    this.Timer = 0;
                    this.Frame++;
                    if (this.Frame == 3)
                    {
                        this.Se = 0;
                        if (Game1.player.Position.X < this.Position.X)
                        {
                            this.Se = SpriteEffects.FlipHorizontally;
                        }
                    }
                    if (this.Frame == 2)
                    {
                        Game1.playSoundCue("hop_10");
                    }
                    if (this.Frame == 7)
                    {
                        this.boomerangPosition = this.PositionV2();
                        this.boomRot = this.GetRotationToPlayer();
                        this.boomPow = 11f;
                        this.boomerangState = 1;
                        Game1.playSoundCue("blank136");
                    }
                    // While the boomerang is still out, the animation is held at frame 10. Once it
                    // is back, the next step leaves for Idle with a 2000 ms cooldown.
                    if (this.Frame > 10)
                    {
                        if (this.boomerangState > 0)
                        {
                            this.Frame = 10;
                        }
                        else
                        {
                            this.animation = Animations.Idle;
                            this.Row = 0;
                            this.Frame = 7;
                            this.Timer = 0;
                            this.SecondTimer = 0;
                            this.AttackTimer = 2000;
                        }
                    }
                }
            }
            // Facing follows horizontal velocity only when it is nonzero, so the facing set in
            // Attack (velocity zero) is kept.
            if (this.Velocity.X < 0f)
            {
                this.Se = SpriteEffects.FlipHorizontally;
            }
            else if (this.Velocity.X > 0f)
            {
                this.Se = 0;
            }
            if (this.animation != Animations.Walk)
            {
                // Outside Walk, velocity is eased toward zero through VelocityToZero, so knockback
                // dies away and a stopped attack stays still.
                this.VelocityToZero(0.4f);
            }
            // Position update runs after the state logic, so a new walk velocity takes effect in
            // the same update.
            this.PositionPlusVelocities(0.4f);
            if (this.boomerangState > 0)
            {
                this.boomerangTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (this.boomerangTimer > 40)
                {
                    this.boomerangTimer = 0;
                    this.boomerangRotation += MathHelper.PiOver4;
                }
                this.boomerangSFXTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                // A whoosh sound plays every 250 ms while the boomerang is out.
                if (this.boomerangSFXTimer > 250)
                {
                    this.boomerangSFXTimer = 0;
                    Game1.playSoundCue("slash_5");
                }
                if (this.boomerangState == 1)
                {
                    this.boomerangVelocity = AngleToVector(this.boomRot) * this.boomPow;
                    this.boomerangPosition += this.boomerangVelocity * Game1.TimeDelta;
                    // The slowdown is per update, not per millisecond: from 11 it takes about 60
                    // updates to fall to 2, and then the boomerang turns back at speed 1.
                    if (this.boomPow > 2f)
                    {
                        this.boomPow -= 0.15f;
                    }
                    else
                    {
                        this.boomerangState = 2;
                        this.boomPow = 1f;
                    }
                }
                else if (this.boomerangState == 2)
                {
                    // The boomerang's Y is matched against the thrower's ground Z, so its heading
                    // is recomputed every update to steer home even while the thrower moves.
                    float degrees = VectorToAngle(new Vector2(this.Position.X - this.boomerangPosition.X, this.Position.Z - this.boomerangPosition.Y));
                    if (this.boomPow < 8f)
                    {
                        this.boomPow += 0.15f;
                    }
                    this.boomerangVelocity = AngleToVector(degrees) * this.boomPow;
                    this.boomerangPosition += this.boomerangVelocity * Game1.TimeDelta;
                    // Coming within 48 units of the thrower counts as a catch; the flight ends and
                    // AttackTimer is set to 2300.
                    if (Vector2.Distance(this.PositionV2(), this.boomerangPosition) < 48f)
                    {
                        this.boomerangState = 0;
                        this.AttackTimer = 0x8fc;
                        Game1.playSoundCue("blank106");
                    }
                }
                // Checked every update in both flight states, so the player is hit (2 damage,
                // force 8) at any point on either leg, from the boomerang's side.
                if (Vector2.Distance(this.boomerangPosition, Game1.player.PositionV2()) < 48f)
                {
                    Game1.player.DamageMe(new Vector3(this.boomerangPosition.X, 0f, this.boomerangPosition.Y), 2, 8f, false);
                }
            }
            base.BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);
        }

        private enum Animations
        {
            Idle,
            Walk,
            Attack
        }
    }
}
