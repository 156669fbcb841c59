/*
 * Runs a breakable, cuttable level object whose sprite-sheet Row decides nearly everything it
 * does: its collision shape and health in Init, how it reacts to the player touching it, what
 * debris, tiles, pickups and coins it leaves when destroyed, and how it animates. WeaponCollision
 * and onCollision start timed effects by setting DamageTimer and burnTimer, which Update then
 * advances each frame. Update also removes the object once Health falls below 1, so burning can
 * destroy it without any weapon hit. Draw picks the sprite cell from Frame and Row, so Frame and
 * Row together select what is drawn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class CuttableGeneric : LevelObject
    {
        /// <summary>
        /// Set to 400 when a row 17, 18, 19, 21 or 22 object survives a weapon hit; Update counts
        /// it down and flashes Frame 1 while it runs.
        /// </summary>
        private int DamageTimer = 0;
        /// <summary>
        /// Zero means not burning. onCollision sets it to 10 to start a burn, and Update resets it
        /// to 1 after each burst, so it stays positive; nothing in this class sets it back to 0.
        /// </summary>
        public int burnTimer = 0;
        /// <summary>
        /// Counts fire bursts since the last health loss; Update removes one health once it passes
        /// 10.
        /// </summary>
        private int burnCount = 0;
        /// <summary>
        /// Multiplies the draw colour in Draw; only row 10 changes it, through the tweener.
        /// </summary>
        private float alpha = 1;

        /// <summary>
        /// Milliseconds between frame toggles for rows that animate; Update raises it to 400 for
        /// row 1.
        /// </summary>
        private int fps = 200;

        /// <summary>
        /// With Game1.USE_TAOS the sprite is located by a TextureOffset looked up under Name +
        /// ".png"; otherwise a separate texture is loaded. Both Draw methods add TextureOffset to
        /// the source rectangle either way.
        /// </summary>
        public CuttableGeneric(Vector3 position)
        {
            Name = "CuttableGeneric";
            Position = position;
            Size = new Vector3(12f, 16f, 8f);
            FrameSize = new Point(32, 32);
            Center = new Vector2(16, 26);
            Breakable = true;
            Health = 1;
            PlayerSlideOff = false;
            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
        }
        /// <summary>
        /// Reads Row, so Row must already be assigned when this runs; each branch overrides
        /// constructor defaults before base.Init is called.
        /// </summary>
        public override void Init()
        {
            if (Row == 10)
            {
                // Row 10 starts at a random opacity, then tweens alpha to a second random value,
                // repeating and reflecting so it pulses back and forth.
                alpha = Game1.RandomFloat(60, 90, 100);
                tweener.Tween(this, new { alpha = Game1.RandomFloat(30, 55, 100) }, Game1.RandomNumber.Next(3, 5), 0)
                    .Repeat(-1)
                    .Reflect();
            }
            else if (Row == 28)
            {
                // Row 28 blocks movement with zero height and a higher draw centre than the
                // constructor's (16, 26).
                Collidable = true;
                Health = 1;
                Size = new Vector3(12f, 0f, 8f);
                Center = new Vector2(16, 18);
            }
            else if (Row == 30 || Row == 15)
            {
                // Rows 30 and 15 block movement but keep the constructor's size and centre.
                Collidable = true;
            }
            else if (Row == 17 || Row == 18 || Row == 19 || Row == 21 || Row == 22)
            {
                // This group, which leaves out row 20, gets random extra health, so it takes
                // several hits, each flashing via DamageTimer.
                Health = Game1.RandomNumber.Next(3, 6);
            }
            base.Init();
        }
        public override void onCollision(string xz, Player entity)
        {
            // The burnTimer == 0 test keeps repeated contact from restarting a burn or knocking
            // the player back again while already burning.
            if (Row == 10 && burnTimer == 0)
            {
                if (Game1.player.TorchOut > 0)
                {
                    burnTimer = 10;
                }
                else
                {
                    bounce(4.4f, 0.2f, 1);
                    // Angle of the vector from this object to the player in the X/Z plane; turning
                    // it back into a vector scaled by 8 pushes the player away from the object.
                    float angle = VectorToAngle(new Vector2(Game1.player.Position.X - Position.X, Game1.player.Position.Z - Position.Z));
                    Vector2 velocity = AngleToVector(angle) * 8;
                    Game1.playSoundCue("blank110");
                    Game1.player.DamageVelocity = new Vector3(velocity.X, 0f, velocity.Y);
                }
            }
            else if (Row == 17 || Row == 18 || Row == 19 || Row == 21 || Row == 22)
            {
                // Rows 17 to 22 (not 20) hurt the player on contact as well as bouncing.
                Game1.player.DamageMe(Position, 1, 5f, false);
                bounce(4.2f, 0.1f, 1);
            }
            // Base handling runs for every row after any row-specific reaction.
            base.onCollision(xz, entity);
        }
        public override void WeaponCollision(int damage, LevelObject.WeaponTypes damageType)
        {
            // Rows 1 and 5 to 8 ignore weapon hits in this method entirely.
            if (Row != 1 && Row != 5 && Row != 6 && Row != 7 && Row != 8)
            {
                // Each hit removes exactly one health, whatever damage or damageType is passed.
                Health -= 1;
                if (Row == 17 || Row == 18 || Row == 19 || Row == 21 || Row == 22)
                {
                    // Starts the hit flash; with Health from Init of 3 or more, the flash shows on
                    // surviving hits.
                    DamageTimer = 400;
                    for (int index = 0; index < 4; ++index)
                        Game1.Particles.Add(new P_GrassSquare(Position + new Vector3(Game1.RandomNumber.Next(-32, 32), Game1.RandomNumber.Next(8), Game1.RandomNumber.Next(-24, 24)), GetRandomVelocity(1, 3, 2, 3), new Vector3(1f, 0f, 2f), new Color(2130, 240, 200)));
                }
                // Destruction: the row branch adds its own effects, then every row falls through
                // to the shared removal and coin drop below.
                if (Health < 1)
                {
                    Game1.playSoundCue("poof");
                    if (Row == 0)
                    {
                        // Row 0 leaves a single giblet with straighten turned off.
                        Giblet particle = new Giblet(Position, GetRandomVelocity(1, 4, 4, 8), 7, true, true, 1f);
                        particle.straighten = false;
                        Game1.Particles.Add((Particle)particle);
                    }
                    else if (Row == 2)
                    {
                        Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(3, 9, 5, 7), 650, true, true, 1f));
                        Alive = false;
                        AnimTile animTile = new AnimTile();
                        // Row 2 leaves a stump tile that becomes both an animation and a collision
                        // rectangle on the current level; saveToMap false keeps it out of the
                        // saved map.
                        animTile = AnimationsTypes.ReturnTile("Overworld/stumpSmall-16x11x1");
                        animTile.position = new Vector2(Position.X - 32f, Position.Z - 20f);
                        animTile.zDepth = Position.Z + 0.246f;
                        animTile.saveToMap = false;
                        Game1.CurrentLevel.Animations.Add(animTile);
                        // Tile offset and collision size are multiplied by 4 to reach world
                        // pixels; for example, position X 100, offset X 2 and collWidth 10 give a
                        // rectangle from X 108, 40 wide.
                        Rectangle stumpRect = new Rectangle((int)animTile.position.X + (int)animTile.offset.X * 4, (int)animTile.position.Y + (int)animTile.offset.Y * 4, (int)animTile.collWidth * 4, (int)animTile.collHeight * 4);
                        Game1.CurrentLevel.Coll_Anims.Add(stumpRect);
                        // Any Sign overlapping the new stump's collision rectangle is removed.
                        foreach (LevelObject levelObject in Game1.CurrentLevel.LevelObjects)
                        {
                            if (levelObject is Sign)
                            {
                                if (stumpRect.Intersects(levelObject.GetRectangle()))
                                    levelObject.Alive = false;
                            }
                        }
                    }
                    else if (Row == 3)
                    {
                        // Rows 3 and 4 leave broken-egg tiles with collision, each drawn at its
                        // own offset from Position.
                        Alive = false;
                        Game1.Particles.Add(new SmokePuff(Position, 4f, 4f, false));
                        AnimTile animTile = new AnimTile();
                        animTile = AnimationsTypes.ReturnTile("darklands/brokeEgg1-30x20x1");
                        animTile.position = new Vector2(Position.X - 68f, Position.Z - 48f);
                        animTile.zDepth = Position.Z + 0.246f;
                        animTile.saveToMap = false;
                        Game1.Particles.Add(new SmokePuff(Position, 4f, 4f, false));
                        Game1.CurrentLevel.Animations.Add(animTile);
                        Rectangle eggRect = new Rectangle((int)animTile.position.X + (int)animTile.offset.X * 4, (int)animTile.position.Y + (int)animTile.offset.Y * 4, (int)animTile.collWidth * 4, (int)animTile.collHeight * 4);
                        Game1.CurrentLevel.Coll_Anims.Add(eggRect);
                    }
                    else if (Row == 4)
                    {
                        Alive = false;
                        Game1.Particles.Add(new SmokePuff(Position, 4f, 4f, false));
                        AnimTile animTile = new AnimTile();
                        animTile = AnimationsTypes.ReturnTile("darklands/brokeEgg2-28x22x1");
                        animTile.position = new Vector2(Position.X - 56f, Position.Z - 56f);
                        animTile.zDepth = Position.Z + 0.246f;
                        animTile.saveToMap = false;
                        Game1.CurrentLevel.Animations.Add(animTile);
                        Rectangle eggRect = new Rectangle((int)animTile.position.X + (int)animTile.offset.X * 4, (int)animTile.position.Y + (int)animTile.offset.Y * 4, (int)animTile.collWidth * 4, (int)animTile.collHeight * 4);
                        Game1.CurrentLevel.Coll_Anims.Add(eggRect);
                    }
                    else if (Row == 10)
                    {
                        Game1.Particles.Add(new SmokePuff(Position, 4f, 4f, false));
                        // Row 10 adds a shockwave at ground level (Y 0) beneath the object.
                        Game1.Particles.Add(new Shockwave(new Vector3(Position.X, 0f, Position.Z), 0f, 6, 0));
                        Alive = false;
                    }
                    else if (Row == 19)
                    {
                        Game1.Particles.Add(new SmokePuff(Position + new Vector3(0f, 16f, 0f), 4f, 4f, false));
                        // Row 19 may drop a pickup 32 units above. If Next is upper-exclusive like
                        // System.Random, values 6 to 9 pass, a 40% chance.
                        if (Game1.RandomNumber.Next(10) > 5)
                        {
                            PickUpItem pickUpItem = new PickUpItem(Position + new Vector3(0f, 32f, 0f));
                            pickUpItem.IDNumber = 23;
                            Game1.CurrentLevel.LevelObjects.Add((LevelObject)pickUpItem);
                        }
                    }
                    else if (Row == 20)
                    {
                        // Same 40% drop as row 19 but with a different pickup IDNumber.
                        Game1.Particles.Add(new SmokePuff(Position + new Vector3(0f, 16f, 0f), 4f, 4f, false));
                        if (Game1.RandomNumber.Next(10) > 5)
                        {
                            PickUpItem pickUpItem = new PickUpItem(Position + new Vector3(0f, 32f, 0f));
                            pickUpItem.IDNumber = 27;
                            Game1.CurrentLevel.LevelObjects.Add((LevelObject)pickUpItem);
                        }
                    }
                    else if (Row == 25)
                    {
                        Game1.Particles.Add(new SmokePuff(Position, 4f, 4f, false));
                        // Rows 25, 28 and 29 burst into six giblets whose type number is a base
                        // plus a small random offset.
                        for (int index = 0; index < 6; ++index)
                            Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(3, 8, 5, 7), 485 + Game1.RandomNumber.Next(6), true, true, 1f));
                    }
                    else if (Row == 28)
                    {
                        for (int index = 0; index < 6; ++index)
                            Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(3, 8, 5, 7), 675 + Game1.RandomNumber.Next(5), true, true, 1f));
                    }
                    else if (Row == 29)
                    {
                        for (int index = 0; index < 6; ++index)
                            Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(3, 8, 5, 7), 465 + Game1.RandomNumber.Next(6), true, true, 1f));
                    }
                    else
                        Game1.Particles.Add(new SmokePuff(Position, 4f, 4f, false));
                    // Shared for every destroyed row: remove the object and drop coins at its
                    // position.
                    Alive = false;
                    Game1.dropItem(Position, 1, 5, "coin");
                }
                else
                {
                    // A surviving hit bounces the object and calls the player's DamageMe with 0
                    // damage only when Scale is exactly 4.
                    if (Scale != 4.0)
                        return;
                    bounce(4.2f, 0.1f, 1);
                    Game1.player.DamageMe(Position, 0, 4f, false);
                }
            }
        }
        public override void Update(GameTime gameTime)
        {
            // Advanced before anything else, so row 10's alpha keeps pulsing whether or not it is
            // burning.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            if (burnTimer > 0)
            {
                // Adds elapsed milliseconds scaled by TimeDelta. At about 16 ms per frame and
                // TimeDelta 1, a value of 1 becomes 17, which is over 10, so one burst is emitted
                // nearly every frame.
                burnTimer += (int)((double)gameTime.ElapsedGameTime.Milliseconds * (double)Game1.TimeDelta);
                if (burnTimer > 10)
                {
                    burnTimer = 1;
                    Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-32, 32), Game1.RandomNumber.Next(0, 48), Game1.RandomNumber.Next(0, 24)), new Vector3(Game1.RandomFloat(-100, 100, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-100, 100, 100)), 0));
                    Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-32, 32), Game1.RandomNumber.Next(0, 48), Game1.RandomNumber.Next(0, 24)), new Vector3(Game1.RandomFloat(-100, 100, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-100, 100, 100)), 0));
                    Game1.Particles.Add(new P_Dust(Position + new Vector3(Game1.RandomNumber.Next(-32, 32), Game1.RandomNumber.Next(0, 48), Game1.RandomNumber.Next(0, 24)), new Vector3(Game1.RandomFloat(-100, 100, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-100, 100, 100)), new Vector3(1f, 0f, 1f), new Color(255, 200, 100), 1, 0));
                    // After 11 bursts burnCount exceeds 10 and one health is lost. A row 10 object
                    // keeps Health 1 from the constructor, so it dies after its eleventh burst
                    // through the check at the end of Update, with no coin drop.
                    ++burnCount;
                    if (burnCount > 10)
                    {
                        burnCount = 0;
                        --Health;
                    }
                }
            }
            if (Row == 17 || Row == 18 || Row == 19 || Row == 21 || Row == 22)
            {
                // Hit-flash rows do not animate: Frame rests at 0 and becomes 1 only inside the
                // flash windows below.
                Frame = 0;
                if (DamageTimer > 0)
                {
                    // Counting down at 0.8 of elapsed time stretches the 400 start to about 500 ms
                    // at TimeDelta 1. From 400 the timer passes the windows 320–400, 160–240 and
                    // 0–80, giving three flashes.
                    DamageTimer -= (int)((double)gameTime.ElapsedGameTime.Milliseconds * 0.800000011920929 * (double)Game1.TimeDelta);
                    if (DamageTimer > 0 && DamageTimer < 80 || DamageTimer > 160 && DamageTimer < 240 || (DamageTimer > 320 && DamageTimer < 400 || DamageTimer > 480 && DamageTimer < 560))
                        Frame = 1;
                }
            }
            else
            {
                if (Row == 1)
                    fps = 400;
                // Other rows toggle between frames 0 and 1 every fps milliseconds, using unscaled
                // elapsed time, unlike the timers above.
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > fps)
                {
                    Timer = 0;
                    if (Frame == 0)
                        Frame = 1;
                    else
                        Frame = 0;
                }
            }
            // Catches every row whose Health fell below 1, including losses from burning.
            if (Health >= 1)
                return;
            Alive = false;
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Frame picks the column and Row picks the row. For example, Frame 1 and Row 10 give a
            // source at TextureOffset plus (32, 320). Depth is Z plus Zdepth, so objects further
            // down draw in front.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White * alpha, 0f, Center, Scale, SpriteEffects.None, Position.Z + Zdepth);
        }
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Preview overload: depth follows the mouse, equal to the camera centre Y minus 360
            // plus the mouse Y. For example, centre 1000 and mouse 200 give 840.
            float depth = (float)((int)Game1.Camera.Center.Y - 360) + (float)Input.MousePosition.Y;
            if (Input.IsKeyDown(Keys.LeftShift))
                depth = depth / 64f * 64f;
            // With right shift held, the result is the depth plus 32.
            if (Input.IsKeyDown(Keys.RightShift))
                depth = (float)((double)depth / 64.0 * 64.0 + 32.0);
            // Always shows column 0 at full opacity and uses Se rather than SpriteEffects.None.
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0f, Center, Scale, Se, depth);
        }
    }
}
