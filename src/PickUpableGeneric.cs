/*
 * Runs a liftable, throwable level object whose sprite row, Row, also picks its special behaviour.
 * onCollision lets a facing player lift it. Update then either walks it through the player's lift
 * frames and carries it overhead, or, once it is free, moves it as a projectile with friction,
 * gravity, tile collision (CollisionX, CollisionZ) and hits on the player, enemies and other
 * objects. Most impact paths end in Break, which plays Row-keyed effects, records permanent
 * objects and rolls heart, item or coin drops. Draw places the sprite at screen height Z minus Y
 * and depth-sorts it and its shadow from Position.Z. startPosition, set in Init, is what Break and
 * the cup callbacks report.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace BlossomTales2
{
    public class PickUpableGeneric : LevelObject
    {
        /// <summary>
        /// Gates the lift prompt in onCollision; the constructor turns it on.
        /// </summary>
        public bool PickUpable = false;
        /// <summary>
        /// True while the player carries this object; Update and Draw both branch on it. Code here
        /// only ever sets it to true.
        /// </summary>
        public bool PickedUp = false;
        /// <summary>
        /// Resting on the ground. While true, Update only checks for pit tiles; while false, it
        /// runs the projectile physics. A soft landing sets it back to true.
        /// </summary>
        public bool Stopped = true;
        /// <summary>
        /// Recomputed at the end of every Update from Position.Y, so the shadow shrinks as the
        /// object rises.
        /// </summary>
        public float shadowScale;
        public float shadowAlpha;
        /// <summary>
        /// Set when the object comes to rest on a pit tile. Update then waits for the Scale tween
        /// to drop below .5 and removes it without calling Break, so no drop, effect or permanent
        /// record is made.
        /// </summary>
        public bool fallinginpit;
        /// <summary>
        /// Filled by Init. Break stores it in the permanent record, and the cup callbacks receive
        /// its X, so both report where the object began, not where it is now.
        /// </summary>
        public Vector3 startPosition;
        /// <summary>
        /// When true, Break adds a PermaListItem for this object to Game1.Perma_Objects.
        /// </summary>
        public bool permanent;
        /// <summary>
        /// Latches after the first cup callback so the cutscene is told only once per object.
        /// </summary>
        private bool festivalCup = false;
        /// <summary>
        /// While above 0, Update uses this value as the height and runs a separate drop-and-bounce
        /// path instead of the normal physics.
        /// </summary>
        public float ceilingY;
        /// <summary>
        /// Marks a moving object that can still hit the player. While true it also skips enemy and
        /// object hits and never breaks on a hard landing. It is cleared after one player hit or on
        /// pickup.
        /// </summary>
        public bool CollWithPlayer;
        /// <summary>
        /// A value of 1 makes Break drop a heart whenever the player is below MaxHealth, in place
        /// of the random drop roll.
        /// </summary>
        public int dropSpecific;
        /// <summary>
        /// Milliseconds a resting Row 25 object has spent near the ground; after 3000 it turns into
        /// an Armadillo.
        /// </summary>
        int changeTimer = 0;
        /// <summary>
        /// Reset and recomputed every Update from collision tile 21; Draw uses it to move the
        /// sprite and shadow to a fixed depth band.
        /// </summary>
        bool underwater;

        public PickUpableGeneric(Vector3 position)
        {
            Name = "PickUpableGeneric";
            Position = position;
            // Size works as half-extents. CollisionX and CollisionZ build a box 2*Size.X by
            // 2*Size.Z around Position, which is 28 by 20 for these values, and they push out by
            // 2*Size.
            Size = new Vector3(14, 16, 10);

            // Origin inside the 32 by 32 source cell, so Position marks a point near the bottom
            // centre of the sprite.
            Center = new Vector2(16, 22);
            Collidable = true;

            PickUpable = true;
            // Breakable with one health point, so any weapon hit of 1 or more drops Health below 1
            // and the next Update calls Break.
            Breakable = true;
            PlayerSlideOff = false;
            Health = 1;

            // With USE_TAOS the sprite is found in a shared atlas at TextureOffset. Otherwise it
            // is loaded from its own file named after Name. Draw adds TextureOffset in both cases.
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets["PickUpableGeneric.png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }

            // Writes a console marker when Row is 14 at construction time.
            if (Row == 14)
            {
                Console.WriteLine("FOUND CHAR");
            }
        }

        public override void Init()
        {
            // Records where the object was placed. It must run before Break or a cup callback
            // needs startPosition.
            startPosition = Position;
        }

        public override void onCollision(string xz, Player entity)
        {
            // Only an object lower than 32 units responds. That excludes one that is already
            // lifted, which Update holds at heights 16 to 48.
            if (Position.Y < 32)
            {
                base.onCollision(xz, entity);

                // Facing it with nothing held, A lifts it: Update carries it through the lift
                // frames from Frame 0, and the hero throws it (ThrowPickedObject).
                if (PickUpable && !entity.PickedUpObject && !entity.RemovePlayerControls && entity.IsFacing(Position))
                {
                    entity.ShowPickUpButton = true;
                    // A lift needs a fresh A press after both the sword-swing wait and the
                    // dialogue buffer have run out, so the same press cannot also swing or close a
                    // dialogue.
                    if (Input.A_Button_Pressed() && entity.SwordSwingWait < 1 && entity.noDialogBuffer < 1)
                    {
                        PickedUp = true;
                        // Turning collision off keeps the carried object from blocking or pushing
                        // the player who holds it.
                        Collidable = false;
                        entity.PickedUpObject = true;
                        // The player keeps this reference to throw the object later. Update reads
                        // Game1.player, not this reference, to follow the carrier.
                        entity.PickedObject = this;
                        // UpdateAnimation turns the lift to the facing.
                        entity.CurrentAnimation = Player.Animations.PickUp_Side;
                        // Starting at frame 0 matters because Update places the object by
                        // Game1.player.Frame: 0 beside the player, then 1 and 2 on the way up, and
                        // 3 or more overhead.
                        entity.Frame = 0;
                        entity.Timer = 0;
                    }
                }
            }
        }

        public override void WeaponCollision(int damage, WeaponTypes damageType)
        {
            // Rows 6 and 7 ignore weapon hits entirely, so they can break only through Update's
            // other paths (landing, walls, enemies).
            if (Row == 6 || Row == 7)
            {

            }
            else if (Row == 25)
            {
                // Row 25 never loses health to weapons. Instead it calls DamageMe on the player
                // with 0 damage and knockback 3, but only while the player is doing RoundHouse.
                if (Game1.player.CurrentAnimation == Player.Animations.RoundHouse)
                {
                    Game1.player.DamageMe(Position, 0, 3f);
                }
            }
            else
            {
                // Health is not checked here; Update calls Break when it falls below 1.
                Health -= damage;
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Advances tweens by scaled seconds. This drives the pit-fall Scale tween that the
            // fallinginpit check waits on.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            // Cleared first so that leaving a water tile takes effect the same frame.
            underwater = false;

            // Grid_Collision is indexed [row, column], so the row index comes from Z and the
            // column from X. Example: Position (130, 0, 70) gives column 2, row 1.
            int ax = (int)Position.X / 64;
            int ay = (int)Position.Z / 64;

            // Bounds guard: a position off the grid on either axis leaves underwater false instead
            // of indexing outside Grid_Collision.
            if (ax > -1 && ay > -1 && ax < Game1.CurrentLevel.Width && ay < Game1.CurrentLevel.Height)
            {
                if (Game1.CurrentLevel.Grid_Collision[ay, ax] == 21)
                {
                    underwater = true;
                }
            }

            // Drop-from-above path. Gravity adds -.5 per frame at TimeDelta 1, down to a floor of
            // -10, and ceilingY falls by the velocity. Example: from ceilingY 100 and Velocity.Y
            // 0, the speed reaches -10 after 20 frames.
            if (ceilingY > 0)
            {
                if (Velocity.Y > -10)
                {
                    Velocity.Y -= .5f * Game1.TimeDelta;
                }

                ceilingY += Velocity.Y * Game1.TimeDelta;

                if (ceilingY < 1)
                {
                    // A fast arrival (below -4) bounces: ceilingY is set to 1 so the path stays
                    // active, and the speed flips at 30%, so -10 becomes 3. A slow arrival sets
                    // both to 0, which ends this path; the next frame runs the normal branch.
                    if (Velocity.Y < -4)
                    {
                        Game1.playSoundCue("land");
                        Game1.makeLandDust(Position, 1);
                        ceilingY = 1;
                        Velocity.Y *= -.3f;
                    }
                    else
                    {
                        ceilingY = 0;
                        Velocity.Y = 0;
                    }
                }


                // The cast binds only to ceilingY, so the integer height is then scaled by
                // TimeDelta.
                Position.Y = (int)ceilingY * Game1.TimeDelta;
            }
            else
            {
                if (fallinginpit)
                {
                    // The .2 s tween started at the pit check shrinks Scale toward 0; once it is
                    // under .5 the object is simply removed.
                    if (Scale < .5f)
                        Alive = false;
                }
                else
                {
                    if (PickedUp)
                    {
                        // A held object must not count as a throw aimed at the player.
                        CollWithPlayer = false;

                        // Row 7 reports itself to a festival or cup-game cutscene once the lift
                        // passes frame 2, identified by its starting X.
                        if (Row == 7 && !festivalCup)
                        {
                            if (Game1.player.Frame > 2)
                            {
                                festivalCup = true;
                                if (Game1.CutSceneController != null)
                                {
                                    if (Game1.CutSceneController is CS_Festival)
                                        ((CS_Festival)Game1.CutSceneController).PickedUpCup((int)startPosition.X);
                                    if (Game1.CutSceneController is CS_CupGame)
                                        ((CS_CupGame)Game1.CutSceneController).PickedUpCup((int)startPosition.X);
                                }
                            }

                        }

                        // Lift frames 0 to 2 place the object along an arc that rises 0, 16 then
                        // 32 units and closes in toward the player. Direction 2 works along +X, 4
                        // along -X, 1 along -Z and 3 along +Z. From frame 3 on it sits directly
                        // above the player at height 48.
                        if (Game1.player.Frame < 3)
                        {
                            // In side views the object sits 4 units toward -Z from the player, or
                            // in line when its Size.Z is 6 or less.
                            int off = 4;

                            if (Size.Z <= 6)
                                off = 0;

                            if (Game1.player.Direction == 2)
                            {
                                // Frame 0 puts it just clear of the player: the centres are parted
                                // by double the two X sizes. With the player's Size.X at 6, that
                                // is player X + 12 + 28.
                                if (Game1.player.Frame == 0)
                                    Position = new Vector3((int)Game1.player.Position.X + (int)Game1.player.Size.X * 2 + Size.X * 2, 0, (int)Game1.player.Position.Z - off);
                                if (Game1.player.Frame == 1)
                                    Position = new Vector3((int)Game1.player.Position.X + 40, 16, (int)Game1.player.Position.Z - off);
                                if (Game1.player.Frame == 2)
                                    Position = new Vector3((int)Game1.player.Position.X + 20, 32, (int)Game1.player.Position.Z - off);
                            }
                            else if (Game1.player.Direction == 4)
                            {
                                if (Game1.player.Frame == 0)
                                    Position = new Vector3((int)Game1.player.Position.X - (int)Game1.player.Size.X * 2 - Size.X * 2, 0, (int)Game1.player.Position.Z - off);
                                if (Game1.player.Frame == 1)
                                    Position = new Vector3((int)Game1.player.Position.X - 40, 16, (int)Game1.player.Position.Z - off);
                                if (Game1.player.Frame == 2)
                                    Position = new Vector3((int)Game1.player.Position.X - 20, 32, (int)Game1.player.Position.Z - off);
                            }
                            else if (Game1.player.Direction == 1)
                            {
                                // In up and down views frame 0 parts the centres by double both Z
                                // sizes. Frames 1 and 2 use fixed offsets, which shrink from 20 to
                                // 16 going up and from 16 to 8 going down.
                                if (Game1.player.Frame == 0)
                                    Position = new Vector3((int)Game1.player.Position.X, 0, (int)Game1.player.Position.Z - (int)Game1.player.Size.Z * 2 - Size.Z * 2);
                                if (Game1.player.Frame == 1)
                                    Position = new Vector3((int)Game1.player.Position.X, 16, (int)Game1.player.Position.Z - 20);
                                if (Game1.player.Frame == 2)
                                    Position = new Vector3((int)Game1.player.Position.X, 32, (int)Game1.player.Position.Z - 16);
                            }
                            else if (Game1.player.Direction == 3)
                            {
                                if (Game1.player.Frame == 0)
                                    Position = new Vector3((int)Game1.player.Position.X, 0, (int)Game1.player.Position.Z + (int)Game1.player.Size.Z * 2 + Size.Z * 2);
                                if (Game1.player.Frame == 1)
                                    Position = new Vector3((int)Game1.player.Position.X, 16, (int)Game1.player.Position.Z + 16);
                                if (Game1.player.Frame == 2)
                                    Position = new Vector3((int)Game1.player.Position.X, 32, (int)Game1.player.Position.Z + 8);
                            }
                        }
                        else
                            Position = new Vector3((int)Game1.player.Position.X, 48, (int)Game1.player.Position.Z);

                    }
                    else
                    {
                        if (Stopped)
                        {

                            // Resting objects look up their tile, with the same bounds guard as
                            // above. Collision codes 27, 40, 35 and 36 start a fall into a pit.
                            int ax3 = (int)Position.X / 64;
                            int ay3 = (int)Position.Z / 64;

                            if (ax3 > -1 && ay3 > -1 && ax3 < Game1.CurrentLevel.Width && ay3 < Game1.CurrentLevel.Height)
                            {
                                if (Game1.CurrentLevel.Grid_Collision[ay3, ax3] == 27 ||
                                    Game1.CurrentLevel.Grid_Collision[ay3, ax3] == 40 ||
                                    Game1.CurrentLevel.Grid_Collision[ay3, ax3] == 35 ||
                                    Game1.CurrentLevel.Grid_Collision[ay3, ax3] == 36)
                                {
                                    // The flag stops further physics. The tween shrinks Scale to 0
                                    // over .2 s, and the check on fallinginpit above removes the
                                    // object once Scale drops below .5.
                                    fallinginpit = true;
                                    Game1.playSoundCue("hop_11");
                                    tweener.Tween(this, new { Scale = 0f }, .2f);
                                }
                            }
                        }
                        else
                        {
                            // Ground friction eats .2 per frame from each horizontal speed.
                            // Without the dead zone below, the speed would swing around zero for
                            // ever instead of stopping.
                            if (Velocity.X > 0)
                                Velocity.X -= .2f * Game1.TimeDelta;
                            if (Velocity.X < 0)
                                Velocity.X += .2f * Game1.TimeDelta;

                            if (Velocity.Z > 0)
                                Velocity.Z -= .2f * Game1.TimeDelta;
                            if (Velocity.Z < 0)
                                Velocity.Z += .2f * Game1.TimeDelta;

                            if (Velocity.X > -.2f && Velocity.X < .2f)
                                Velocity.X = 0;
                            if (Velocity.Z > -.2f && Velocity.Z < .2f)
                                Velocity.Z = 0;

                            // Same gravity as the drop path: -.5 per frame at TimeDelta 1, no
                            // lower than -10.
                            if (Velocity.Y > -10)
                                Velocity.Y -= .5f * Game1.TimeDelta;

                            // X and Z move and collide one at a time, so a wall hit on one axis
                            // zeroes only that axis's speed and the other axis keeps moving.
                            Position.X += Velocity.X * Game1.TimeDelta;
                            CollisionX();

                            // A throw aimed at the player hurts on contact once. The object is
                            // pushed to whichever side it came from, its X speed flips at a
                            // quarter, the player takes 1 damage with knockback 7, and
                            // CollWithPlayer clears so no further hit happens.
                            if (CollWithPlayer)
                            {
                                Rectangle rect = GetRectangle();
                                Rectangle rect2 = Game1.player.GetRectangle();

                                if (rect.Intersects(rect2))
                                {
                                    // The gap is double both objects' X sizes, the same clearance
                                    // the lift frame 0 uses.
                                    if (Position.X < Game1.player.Position.X)
                                        Position.X = Game1.player.Position.X - Game1.player.Size.X * 2 - Size.X * 2;
                                    else
                                        Position.X = Game1.player.Position.X + Game1.player.Size.X * 2 + Size.X * 2;

                                    Velocity.X *= -.25f;
                                    Game1.player.DamageMe(Position, 1, 7f);
                                    CollWithPlayer = false;
                                }
                            }

                            if (!Stopped)
                            {
                                // The Z pass mirrors the X pass and also shakes the camera on a
                                // player hit.
                                Position.Z += Velocity.Z * Game1.TimeDelta;
                                CollisionZ();

                                if (CollWithPlayer)
                                {
                                    Rectangle rect = GetRectangle();
                                    Rectangle rect2 = Game1.player.GetRectangle();

                                    if (rect.Intersects(rect2))
                                    {
                                        if (Position.Z < Game1.player.Position.Z)
                                            Position.Z = Game1.player.Position.Z - Game1.player.Size.Z * 2 - Size.Z * 2;
                                        else
                                            Position.Z = Game1.player.Position.Z + Game1.player.Size.Z * 2 + Size.Z * 2;

                                        Velocity.Z *= -.25f;
                                        Game1.player.DamageMe(Position, 1, 7f);
                                        Game1.Camera.Shake(8, .98f);
                                        CollWithPlayer = false;

                                    }
                                }
                            }

                            Position.Y += Velocity.Y * Game1.TimeDelta;
                            // Ground contact. A landing faster than 3 normally breaks the object.
                            // Row 23, or a throw still aimed at the player, instead bounces at 30%
                            // (-6 becomes 1.8). A slower landing stops it and sets Stopped, so pit
                            // checks start on the next frame.
                            if (Position.Y < 0)
                            {


                                if (Velocity.Y < -3)
                                {
                                    if (Row != 23 && !CollWithPlayer)
                                    {
                                        Velocity.Y *= -.5f;
                                        Position.Y = 0;

                                        // Break runs only after the bounce and the Y reset, so its
                                        // effects and drops spawn at ground height.
                                        Break();
                                    }
                                    else
                                    {
                                        Game1.playSoundCue("land");
                                        Velocity.Y *= -.3f;
                                        Position.Y = 0;
                                    }
                                }
                                else
                                {
                                    Game1.playSoundCue("land");
                                    Position.Y = 0;
                                    // Resting here is what hands the object to the pit check in
                                    // the Stopped branch.
                                    Stopped = true;
                                    Game1.Camera.Shake(8, .98f);
                                }
                            }

                            // Objects thrown at the player skip enemy and object hits. Only other
                            // throws can damage enemies or break scenery.
                            if (!CollWithPlayer)
                            {
                                Rectangle rect, rect2;
                                rect = GetRectangle();
                                for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                                {
                                    // Ghost enemies are passed over entirely.
                                    if (!(Game1.CurrentLevel.Enemies[i] is Ghost))
                                    {
                                        // The enemy hit box spans Size.X*2 to each side in X and
                                        // reaches Size.Z*6 toward -Z but only Size.Z*2 toward +Z.
                                        // For Size (8, y, 6) that is X-16 to X+16 and Z-36 to
                                        // Z+12.
                                        rect2 = new Rectangle((int)Game1.CurrentLevel.Enemies[i].Position.X - (int)Game1.CurrentLevel.Enemies[i].Size.X * 2, (int)Game1.CurrentLevel.Enemies[i].Position.Z - (int)Game1.CurrentLevel.Enemies[i].Size.Z * 6, (int)Game1.CurrentLevel.Enemies[i].Size.X * 4, (int)Game1.CurrentLevel.Enemies[i].Size.Z * 8);
                                        if (rect.Intersects(rect2))
                                        {
                                            // Row 3 hits enemies for 20 damage, every other row
                                            // for 1, both with knockback 8. The loop does not stop
                                            // after a hit, so every overlapping enemy is damaged
                                            // in the same frame.
                                            if (Row == 3)
                                                Game1.CurrentLevel.Enemies[i].DamageMe(Position, 20, 8f);
                                            else
                                                Game1.CurrentLevel.Enemies[i].DamageMe(Position, 1, 8f);
                                            Break();

                                            // Row 23 is skipped by Break, so here it removes
                                            // itself with its own smoke, sound and four giblets.
                                            if (Row == 23)
                                            {
                                                Alive = false;
                                                Game1.Particles.Add(new SmokePuff(Position, 4, 4));
                                                Game1.playSoundCue("blank052");
                                                for (int a = 0; a < 4; a++)
                                                {
                                                    Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(4, 7, 3, 6), 270 + Game1.RandomNumber.Next(3), true, true, 1));
                                                }
                                            }
                                        }
                                    }
                                }

                                rect = GetRectangle();
                                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                                {
                                    // Other PickUpableGeneric objects and BreakAwayPlatforms are
                                    // ignored, as is anything that does not set Enemy_Collidable.
                                    if (!(Game1.CurrentLevel.LevelObjects[i] is BreakAwayPlatform) && !(Game1.CurrentLevel.LevelObjects[i] is PickUpableGeneric) && Game1.CurrentLevel.LevelObjects[i].Enemy_Collidable)
                                    {
                                        rect2 = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                                        if (rect.Intersects(rect2))
                                        {
                                            // Hitting such an object always breaks this one. The
                                            // other object takes 1 sword-type damage only if it is
                                            // Breakable.
                                            Break();
                                            if (Game1.CurrentLevel.LevelObjects[i].Breakable)
                                            {
                                                Game1.CurrentLevel.LevelObjects[i].WeaponCollision(1, WeaponTypes.Sword);
                                            }
                                        }
                                    }
                                }
                            }
                        }


                        // Caps the height of any object that is not carried. Row 23 is exempt, and
                        // the ceiling path bypasses this cap as well.
                        if (Position.Y > 70 && Row != 23)
                            Position.Y = 70;
                    }

                    // Reached by carried and free objects alike, so weapon damage taken while held
                    // still breaks the object.
                    if (Health < 1)
                        Break();


                }


                // A resting Row 25 object near the ground turns into a rolled-up Armadillo after
                // 3000 ms of game time. At TimeDelta 1 and 16 ms frames that takes about 188
                // frames.
                if (Row == 25 && !PickedUp)
                    if (Position.Y < 2)
                    {
                        // Elapsed milliseconds are scaled by TimeDelta and truncated each frame
                        // before they are added.
                        changeTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

                        if (changeTimer > 3000)
                        {
                            Alive = false;
                            // The Armadillo spawns 4 units further along Z and copies this
                            // object's sprite effects; this object is removed without Break.
                            Armadillo a = new Armadillo(Position + new Vector3(0, 0, 4));
                            a.Se = Se;
                            a.startRolledUp();
                            Game1.CurrentLevel.Enemies.Add(a);
                        }
                    }

            }

            // The shadow fades and shrinks with height. At Y 48, alpha is .18 and scale 3.76. At Y
            // 120, alpha would be 0, so the floor sets it to .05, and scale is 3.4.
            shadowAlpha = .3f - Position.Y / 400;
            shadowScale = 4 - ((Position.Y / 200));
            if (shadowAlpha < .05f)
                shadowAlpha = .05f;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (PickedUp)
            {
                // The carried sprite sits 4 screen pixels lower on player frames 4 and 6.
                if (Game1.player.Frame == 4 || Game1.player.Frame == 6)
                {
                    // Screen Y is Z minus height, so a higher object is drawn further up. The
                    // source cell is column 0 of the 32-pixel row picked by Row.
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y + 4), new Rectangle(TextureOffset.X, TextureOffset.Y + Row * 32, 32, 32), Color.White, 0f, Center, Scale, SpriteEffects.None, Position.Z + 16.101f + Zdepth);
                }
                else
                {
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y + Row * 32, 32, 32), Color.White, 0f, Center, Scale, SpriteEffects.None, Position.Z + 16.101f + Zdepth);
                }

                // While carried, the shadow is drawn only during lift frames 0 to 2; its sprite is
                // the cell 32 pixels to the right in the same row.
                if (Game1.player.Frame < 3)
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 32, TextureOffset.Y + Row * 32, 32, 32), Color.Black * shadowAlpha, 0f, Center, shadowScale, Se, Position.Z - 64.37f - Zdepth);

            }
            else
            {
                // A resting object sorts by its Z. Rows 0, 1, 2, 10 and 11 are moved 7 units
                // further along.
                float zdepth = Position.Z + .3f + Zdepth;

                if (Row == 0 || Row == 1 || Row == 2 || Row == 10 || Row == 11)
                    zdepth += 7.00f;

                // Underwater objects, while the water is visible, move to a fixed depth near 3 so
                // they sort with the water layer rather than by Z.
                if (underwater && Game1.WaterLevelAlpha > 0)
                    zdepth = 3.0f + Zdepth / 100;

                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y + Row * 32, 32, 32), Color.White, 0f, Center, Scale, SpriteEffects.None, zdepth);



                // A resting shadow uses a fixed depth. Underwater it sits just under the object's
                // own depth so it stays with the sprite.
                float zdepth2 = 8.37f + Zdepth;

                if (underwater)
                    zdepth2 = zdepth - .01f;

                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 32, TextureOffset.Y + Row * 32, 32, 32), Color.Black * shadowAlpha, 0f, Center, shadowScale, Se, zdepth2);
            }

        }
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // This overload draws at a given screen point with depth taken from the camera centre
            // Y minus 360 plus the mouse Y.
            float zdepth = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;
            if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift) || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift))
            {
                zdepth = zdepth / 64f * 64f;
            }
            zdepth = zdepth / 4 * 4;

            // Drawn at a fixed scale of 4 from column 0 of the Row cell.
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y + Row * 32, 32, 32), Color.White, 0f, Center, 4, SpriteEffects.None, zdepth);
        }

        public void Break()
        {
            // Alive is cleared at once below, so later calls in the same frame (several wall
            // tiles, then an enemy) do nothing. Row 23 is never broken here.
            if (Alive && Row != 23)
            {
                Game1.playSoundCue("blank052");

                if (permanent)
                {
                    // The record holds the level name, Name and startPosition, not the spot where
                    // the object broke.
                    Game1.Perma_Objects.Add(new PermaListItem(Game1.CurrentLevel.Name, Name, startPosition, 0));
                }
                Alive = false;
                // Caps the effect height at 90 so the debris from a high break starts near the
                // play area.
                if (Position.Y > 90)
                    Position.Y = 90;

                // Each row picks its own debris. Most rows add a smoke puff and a number of
                // Giblets whose third argument is drawn from a range specific to that row.
                if (Row == 0)
                {

                    Game1.Particles.Add(new SmokePuff(Position + new Vector3(0, 12, 0), 4, 4));
                    for (int i = 0; i < 5; i++)
                    {
                        Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(3, 7, 5, 9), Game1.RandomNumber.Next(0, 7), true, true, 1));
                    }
                }
                else if (Row == 1)
                {

                    Game1.Particles.Add(new SmokePuff(Position + new Vector3(0, 12, 0), 4, 4));
                    for (int i = 0; i < 5; i++)
                    {
                        Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(3, 7, 5, 9), Game1.RandomNumber.Next(171, 178), true, true, 1));
                    }
                }
                else if (Row == 2)
                {

                    Game1.Particles.Add(new SmokePuff(Position + new Vector3(0, 12, 0), 4, 4));
                    for (int i = 0; i < 5; i++)
                    {
                        Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(3, 7, 5, 9), Game1.RandomNumber.Next(280, 287), true, true, 1));
                    }
                }
                else if (Row == 3)
                {
                    Game1.Particles.Add(new SmokePuff(Position + new Vector3(0, 12, 0), 4, 4));
                }
                else if (Row == 4)
                {
                    Game1.Particles.Add(new SmokePuff(Position + new Vector3(0, 12, 0), 4, 4));
                    for (int i = 0; i < 8; i++)
                    {
                        Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(3, 7, 5, 9), Game1.RandomNumber.Next(20, 30), true, true, 1));
                    }
                }
                else if (Row == 5)
                {
                    // Row 5 explodes with a double bomb blast and its own sound instead of debris.
                    Game1.playSoundCue("blank018", Position);
                    BombExplode_Double p = new BombExplode_Double(Position);
                    Game1.Particles.Add(p);
                }
                else if (Row == 6)
                {
                    Game1.Particles.Add(new SmokePuff(Position + new Vector3(0, 12, 0), 4, 4));
                }
                else if (Row == 7)
                {
                    // Row 7 throws a single Giblet with the fixed value 78.
                    Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(3, 8, 4, 8), 78, true, true, 1));
                }
                else if (Row == 8)
                {
                    Game1.Particles.Add(new SmokePuff(Position + new Vector3(0, 12, 0), 4, 4));
                }
                else if (Row == 9)
                {
                    // Row 9 bursts into 40 Giblets launched higher than the other rows.
                    for (int i = 0; i < 40; i++)
                    {
                        Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(2, 7, 8, 13), Game1.RandomNumber.Next(140, 145), true, true, 1));
                    }
                }
                else if (Row == 10)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(2, 7, 5, 9), Game1.RandomNumber.Next(206, 213), true, true, 1));
                    }
                }
                else if (Row == 28)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(2, 7, 5, 9), Game1.RandomNumber.Next(220, 225), true, true, 1));
                    }
                }
                else if (Row == 29)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(2, 7, 5, 9), Game1.RandomNumber.Next(225, 230), true, true, 1));
                    }
                }
                else if (Row == 30)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(2, 7, 5, 9), Game1.RandomNumber.Next(230, 235), true, true, 1));
                    }
                }

                // Rows above 8 get an extra smoke puff that starts at frame 3.
                if (Row > 8)
                {
                    SmokePuff p = new SmokePuff(Position + new Vector3(0, 12, 0), 4, 4);
                    p.Frame = 3;
                    Game1.Particles.Add(p);
                }

                // A dropSpecific of 1 replaces the random roll with a heart, but only while the
                // player is hurt. At full health it falls through to the roll below.
                if (dropSpecific == 1 && Game1.player.Health < Game1.player.MaxHealth)
                {
                    Game1.dropItem(Position, 1, 100, "heart");
                }
                else
                {

                    // Rows 6 and 7 never drop anything from the roll.
                    if (Row != 6 && Row != 7)
                    {
                        int x = (int)Position.X / 64;
                        int y = (int)Position.Z / 64;

                        if (x > -1 && y > -1 && x < Game1.CurrentLevel.Width && y < Game1.CurrentLevel.Height)
                        {
                            // Drops happen only over a tile with collision code 0.
                            if (Game1.CurrentLevel.Grid_Collision[y, x] == 0)
                            {
                                int r = 10;
                                // Below 5 health the player always gets the heart call; otherwise
                                // r sets the percent chance of dropItem. With MaxHealth 20: Health
                                // 8 is under half, so r is 60. Health 12 is under 14, so r is 40.
                                // Health 16 keeps r at 10.
                                if (Game1.player.Health < 5)
                                {
                                    Game1.dropItem(Position, 1, 95, "heart");
                                }
                                else
                                {
                                    if (Game1.player.Health < Game1.player.MaxHealth / 2)
                                        r = 60;
                                    else if (Game1.player.Health < Game1.player.MaxHealth - 6)
                                        r = 40;

                                    if (Game1.RandomNumber.Next(100) < r)
                                    {
                                        Game1.dropItem(Position, 1, 100, "none");
                                    }
                                    else
                                    {
                                        // If that roll fails, there is a 40% chance of coins: one
                                        // for sure plus four 50% rolls, which gives 1 to 5 coins,
                                        // 3 on average. Otherwise dropItem is called with 5.
                                        if (Game1.RandomNumber.Next(100) < 40)
                                        {
                                            Game1.CurrentLevel.LevelObjects.Add(new Coin_PU(Position, GetRandomVelocity(2, 9, 5, 9), false));

                                            if (Game1.RandomNumber.Next(100) < 50)
                                                Game1.CurrentLevel.LevelObjects.Add(new Coin_PU(Position, GetRandomVelocity(2, 9, 5, 9), false));
                                            if (Game1.RandomNumber.Next(100) < 50)
                                                Game1.CurrentLevel.LevelObjects.Add(new Coin_PU(Position, GetRandomVelocity(2, 9, 5, 9), false));
                                            if (Game1.RandomNumber.Next(100) < 50)
                                                Game1.CurrentLevel.LevelObjects.Add(new Coin_PU(Position, GetRandomVelocity(2, 9, 5, 9), false));
                                            if (Game1.RandomNumber.Next(100) < 50)
                                                Game1.CurrentLevel.LevelObjects.Add(new Coin_PU(Position, GetRandomVelocity(2, 9, 5, 9), false));
                                        }
                                        else
                                        {
                                            Game1.dropItem(Position, 1, 5, "none");
                                        }

                                    }

                                }
                            }
                        }
                    }
                }
            }
        }

        public override void CollisionX()
        {
            // Grid_Collision is indexed [row, column], so dimension 0 is the height and dimension
            // 1 the width.
            int h = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int w = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            // Scans a 3 by 3 window of cells around the object's cell. The end bounds are
            // exclusive. Example: X 200 lies in column 3, giving columns 2 to 4, and the clamps
            // keep the window inside the grid.
            int left = (int)((Position.X) / 64) - 1;
            int right = (int)((Position.X) / 64) + 2;
            int top = (int)(Position.Z / 64) - 1;
            int bottom = (int)(Position.Z / 64) + 2;

            if (left < 0)
                left = 0;
            if (right > w)
                right = w;
            if (top < 0)
                top = 0;
            if (bottom > h)
                bottom = h;

            Rectangle rect, rect2;
            // Built once before the loop, so pushes made inside the loop do not move the box that
            // is tested against later tiles.
            rect = new Rectangle((int)Position.X - (int)Size.X, (int)Position.Z - (int)Size.Z, (int)Size.X * 2, (int)Size.Z * 2);

            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    // Codes 1 to 9 are solid shapes inside a 64 by 64 cell: 1 the full cell, 2 to
                    // 5 halves, 6 to 9 quarters. Other nonzero codes are ignored here.
                    if (Game1.CurrentLevel.Grid_Collision[y, x] > 0)
                    {
                        if (Game1.CurrentLevel.Grid_Collision[y, x] == 1)
                        {
                            rect2 = new Rectangle(x * 64, y * 64, 64, 64);
                            if (rect.Intersects(rect2))
                            {
                                // The object is pushed out on the side of the shape's centre where
                                // it is. Example: the cell at column 3 spans 192 to 256. At X 200
                                // the object is left of 224, so X becomes 192 - 28 = 164 for
                                // Size.X 14. The X speed is zeroed either way.
                                if (Position.X > (x * 64) + 32)
                                {
                                    Position.X = (x * 64) + 64 + ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }
                                else
                                {
                                    Position.X = (x * 64) - ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }

                                // Every solid tile hit breaks the object, so a thrown object
                                // shatters on walls.
                                Break();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 2)
                        {
                            // Code 2 is the lower-Z half of the cell, full width.
                            rect2 = new Rectangle(x * 64, y * 64, 64, 32);
                            if (rect.Intersects(rect2))
                            {
                                if (Position.X > (x * 64) + 32)
                                {
                                    Position.X = (x * 64) + 64 + ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }
                                else
                                {
                                    Position.X = (x * 64) - ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }

                                Break();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 3)
                        {
                            // Code 3 is the higher-X half, so it splits at 48 and pushes out to
                            // either its left edge at 32 or the cell's right edge.
                            rect2 = new Rectangle((x * 64) + 32, y * 64, 32, 64);
                            if (rect.Intersects(rect2))
                            {
                                if (Position.X > (x * 64) + 48)
                                {
                                    Position.X = (x * 64) + 64 + ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }
                                else {
                                    Position.X = (x * 64) + 32 - ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }

                                Break();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 4)
                        {
                            // Code 4 is the higher-Z half, full width, so it uses the same X split
                            // as a full cell.
                            rect2 = new Rectangle(x * 64, (y * 64) + 32, 64, 32);
                            if (rect.Intersects(rect2))
                            {
                                if (Position.X > (x * 64) + 32)
                                {
                                    Position.X = (x * 64) + 64 + ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }
                                else {
                                    Position.X = (x * 64) - ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }

                                Break();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 5)
                        {
                            // Code 5 is the lower-X half, which splits at 16 and pushes out to 32
                            // or to the cell's left edge.
                            rect2 = new Rectangle(x * 64, y * 64, 32, 64);
                            if (rect.Intersects(rect2))
                            {
                                if (Position.X > (x * 64) + 16)
                                {
                                    Position.X = (x * 64) + 32 + ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }
                                else {
                                    Position.X = (x * 64) - ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }

                                Break();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 6)
                        {
                            // Code 6 is the lower-X, lower-Z quarter.
                            rect2 = new Rectangle(x * 64, y * 64, 32, 32);
                            if (rect.Intersects(rect2))
                            {
                                if (Position.X > (x * 64) + 16)
                                {
                                    Position.X = (x * 64) + 32 + ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }
                                else {
                                    Position.X = (x * 64) - ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }

                                Break();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 7)
                        {
                            // Code 7 is the higher-X, lower-Z quarter.
                            rect2 = new Rectangle((x * 64) + 32, y * 64, 32, 32);
                            if (rect.Intersects(rect2))
                            {
                                if (Position.X > (x * 64) + 48)
                                {
                                    Position.X = (x * 64) + 64 + ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }
                                else {
                                    Position.X = (x * 64) + 32 - ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }

                                Break();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 8)
                        {
                            // Code 8 is the higher-X, higher-Z quarter.
                            rect2 = new Rectangle((x * 64) + 32, (y * 64) + 32, 32, 32);
                            if (rect.Intersects(rect2))
                            {
                                if (Position.X > (x * 64) + 48)
                                {
                                    Position.X = (x * 64) + 64 + ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }
                                else {
                                    Position.X = (x * 64) + 32 - ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }

                                Break();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 9)
                        {
                            // Code 9 is the lower-X, higher-Z quarter.
                            rect2 = new Rectangle(x * 64, (y * 64) + 32, 32, 32);
                            if (rect.Intersects(rect2))
                            {
                                if (Position.X > (x * 64) + 16)
                                {
                                    Position.X = (x * 64) + 32 + ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }
                                else {
                                    Position.X = (x * 64) - ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }

                                Break();
                            }
                        }

                    }
                }
            }


            // Check Animated Tiles
            rect = new Rectangle((int)Position.X - (int)Size.X, (int)Position.Z - (int)Size.Z, (int)Size.X * 2, (int)Size.Z * 2);
            // Animated collision rectangles break the object on overlap but do not push it or
            // change its speed.
            foreach (Rectangle r in Game1.CurrentLevel.Coll_Anims)
            {
                if (r.Intersects(rect))
                {
                    Break();
                }
            }
        }
        /// <summary>
        /// Mirrors CollisionX along Z. It uses the same 3 by 3 window, box and shape codes, but
        /// splits each shape at its Z centre, pushes Position.Z out by 2*Size.Z and zeroes
        /// Velocity.Z. Every hit breaks the object.
        /// </summary>
        public override void CollisionZ()
        {
            int h = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int w = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            int left = (int)((Position.X) / 64) - 1;
            int right = (int)((Position.X) / 64) + 2;
            int top = (int)(Position.Z / 64) - 1;
            int bottom = (int)(Position.Z / 64) + 2;

            if (left < 0)
                left = 0;
            if (right > w)
                right = w;
            if (top < 0)
                top = 0;
            if (bottom > h)
                bottom = h;

            Rectangle rect, rect2;
            rect = new Rectangle((int)Position.X - (int)Size.X, (int)Position.Z - (int)Size.Z, (int)Size.X * 2, (int)Size.Z * 2);

            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[y, x] > 0)
                    {
                        if (Game1.CurrentLevel.Grid_Collision[y, x] == 1)
                        {
                            rect2 = new Rectangle(x * 64, y * 64, 64, 64);
                            if (rect.Intersects(rect2))
                            {
                                // Full cell: split at Z 32 within the cell. With Size.Z 10 the
                                // object goes to 20 past the cell's far edge or 20 before its near
                                // edge.
                                if (Position.Z > (y * 64) + 32)
                                {
                                    Position.Z = (y * 64) + 64 + ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }
                                else
                                {
                                    Position.Z = (y * 64) - ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }

                                Break();
                            }

                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 2)
                        {
                            rect2 = new Rectangle(x * 64, y * 64, 64, 32);
                            if (rect.Intersects(rect2))
                            {
                                // Code 2 covers only the lower-Z 32 units, so it splits at 16 and
                                // pushes out to 32 past the cell's start.
                                if (Position.Z > (y * 64) + 16)
                                {
                                    Position.Z = (y * 64) + 32 + ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }
                                else {
                                    Position.Z = (y * 64) - ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }

                                Break();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 3)
                        {
                            rect2 = new Rectangle((x * 64) + 32, y * 64, 32, 64);
                            if (rect.Intersects(rect2))
                            {
                                // Codes 3 and 5 are full-height halves, so they split in Z like a
                                // full cell.
                                if (Position.Z > (y * 64) + 32)
                                {
                                    Position.Z = (y * 64) + 64 + ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }
                                else {
                                    Position.Z = (y * 64) - ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }

                                Break();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 4)
                        {
                            rect2 = new Rectangle(x * 64, (y * 64) + 32, 64, 32);
                            if (rect.Intersects(rect2))
                            {
                                // Code 4 covers only the higher-Z 32 units, so it splits at 48 and
                                // its near edge is 32 into the cell.
                                if (Position.Z > (y * 64) + 48)
                                {
                                    Position.Z = (y * 64) + 64 + ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }
                                else {
                                    Position.Z = (y * 64) + 32 - ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }

                                Break();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 5)
                        {
                            rect2 = new Rectangle(x * 64, y * 64, 32, 64);
                            if (rect.Intersects(rect2))
                            {
                                if (Position.Z > (y * 64) + 32)
                                {
                                    Position.Z = (y * 64) + 64 + ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }
                                else {
                                    Position.Z = (y * 64) - ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }

                                Break();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 6)
                        {
                            rect2 = new Rectangle(x * 64, y * 64, 32, 32);
                            if (rect.Intersects(rect2))
                            {
                                // Codes 6 and 7 are lower-Z quarters and use the same Z split at
                                // 16 as code 2.
                                if (Position.Z > (y * 64) + 16)
                                {
                                    Position.Z = (y * 64) + 32 + ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }
                                else {
                                    Position.Z = (y * 64) - ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }

                                Break();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 7)
                        {
                            rect2 = new Rectangle((x * 64) + 32, y * 64, 32, 32);
                            if (rect.Intersects(rect2))
                            {
                                if (Position.Z > (y * 64) + 16)
                                {
                                    Position.Z = (y * 64) + 32 + ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }
                                else {
                                    Position.Z = (y * 64) - ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }

                                Break();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 8)
                        {
                            rect2 = new Rectangle((x * 64) + 32, (y * 64) + 32, 32, 32);
                            if (rect.Intersects(rect2))
                            {
                                // Codes 8 and 9 are higher-Z quarters and use the same Z split at
                                // 48 as code 4.
                                if (Position.Z > (y * 64) + 48)
                                {
                                    Position.Z = (y * 64) + 64 + ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }
                                else {
                                    Position.Z = (y * 64) + 32 - ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }

                                Break();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 9)
                        {
                            rect2 = new Rectangle(x * 64, (y * 64) + 32, 32, 32);
                            if (rect.Intersects(rect2))
                            {
                                if (Position.Z > (y * 64) + 48)
                                {
                                    Position.Z = (y * 64) + 64 + ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }
                                else {
                                    Position.Z = (y * 64) + 32 - ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }

                                Break();
                            }
                        }

                    }
                }
            }

            // Check Animated Tiles
            rect = new Rectangle((int)Position.X - (int)Size.X, (int)Position.Z - (int)Size.Z, (int)Size.X * 2, (int)Size.Z * 2);
            // As in CollisionX, animated collision rectangles break the object without pushing it
            // back.
            foreach (Rectangle r in Game1.CurrentLevel.Coll_Anims)
            {
                if (r.Intersects(rect))
                {
                    Break();
                }
            }


        }
    }
}
