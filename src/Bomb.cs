/*
 * Runs a throwable, fused bomb through its whole life: carried overhead by the player, flying
 * under drag and gravity, resting on the ground, or shrinking into a pit. Update picks one of
 * these modes from the PickedUp, Stopped and fallinginpit flags, and moves between them by setting
 * those flags. Stopped turns on at a landing or when onCollision runs; WeaponCollision turns it
 * off to relaunch the bomb. Every route to an explosion goes through Blow, which checks Alive so
 * that one bomb explodes once. Draw reads the inWater flag and the shadow values that Update sets,
 * and the CollisionX and CollisionZ overrides resolve flight against the level grid one axis at a
 * time.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    /// <summary>
    /// A carryable object that explodes on a fuse or on contact. It relies on the base class for
    /// carrying state, the tweener and Scale.
    /// </summary>
    public class Bomb : PickUpableGeneric
    {
        /// <summary>
        /// Cleared and set again on each update in which the bomb is not carried; Draw reads it to
        /// add the overlay at the bomb's feet.
        /// </summary>
        private bool inWater = false;
        /// <summary>
        /// Selects the softer drag and gravity used in flight, and makes the player the only
        /// contact target instead of enemies. Update clears it once the bomb comes to rest.
        /// </summary>
        public bool enemyBomb = false;
        /// <summary>
        /// Counts full four-frame cycles of the fuse animation while the bomb rests. Blow fires
        /// when this passes 3, so after 16 frame steps in total.
        /// </summary>
        public int BlowTimer = 0;
        /// <summary>
        /// Grace countdown in flight: level objects are ignored until it drops below 10, so from
        /// the sixth flight update on. Starting at 15, it reads 9 after six decrements.
        /// </summary>
        private int ignoreColl = 15;
        public Bomb(Vector3 position, Vector3 velocity)
            : base(position)
        {
            Size = new Vector3(10, 16, 6);
            Stopped = false;
            Position = position;
            Velocity = velocity;
            // Zdepth is added to the draw depth of the airborne sprite and its water overlay, so
            // that overlapping bombs get a per-instance depth offset.
            Zdepth = Game1.RandomFloat(0, 100, 100);
            FrameSize = new Point(13, 15);
            Center = new Vector2(7, 11);
            PlayerSlideOff = false;
            SaveToMap = false;


            // A tweener timer that repeats indefinitely and plays the footstep cue every 0.3
            // seconds. It stops only when Blow cancels the tweener, and it advances only through
            // the tweener.Update call at the top of Update.
            tweener.Timer(0.3f, 0).Repeat(-1).OnComplete(() =>
                {
                    Game1.playSoundCue("footstep");
                });
        }
        public override void onCollision(string xz, Player entity)
        {
            // Contact with the player counts only while the bomb is below a height of 32. A higher
            // bomb passes over without being stopped.
            if (Position.Y < 32)
            {
                if (!Stopped)
                {
                    Stopped = true;
                }
                base.onCollision(xz, entity);
            }
        }
        public override void WeaponCollision(int damage, LevelObject.WeaponTypes damageType)
        {
            // Only a resting bomb can be knocked away. It relaunches only when its grid cell is in
            // bounds and its collision code is not 1.
            if (Stopped)
            {
                // The cast binds before the division, so the value truncates to a cell index: X =
                // 130 gives cell 2. Because the division truncates toward zero, positions from -63
                // up to -1 also give 0, and the range check below accepts them.
                int posx = (int)Position.X / 64;
                int posy = (int)Position.Z / 64;
                if (posx > -1 && posy > -1 && posx < Game1.CurrentLevel.Width && posy < Game1.CurrentLevel.Height)
                {
                    if (Game1.CurrentLevel.Grid_Collision[posy, posx] != 1)
                    {
                        Stopped = false;
                        // The direction points from the player to the bomb, so the hit pushes the
                        // bomb away from the player. The same angle converted back gives a
                        // horizontal push of speed 5, and an upward speed of 5 is added so the
                        // bomb lifts into flight again.
                        float angle = VectorToAngle(new Vector2(Position.X - Game1.player.Position.X, Position.Z - Game1.player.Position.Z));
                        Vector2 bvel = AngleToVector(angle) * 5f;
                        Velocity = new Vector3(bvel.X, 5f, bvel.Y);
                    }
                }
            }
        }
        public override void Update(GameTime gameTime)
        {
            // The tweener is advanced before any branch runs, so the pit shrink tween and the
            // footstep timer advance on every frame, including while the bomb is carried or
            // falling.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            if (fallinginpit)
            {
                // The fall tween takes Scale to 0 over 0.2 seconds. The bomb is removed about
                // halfway, once Scale drops below 0.5, and no physics runs meanwhile.
                if (Scale < 0.5f)
                    Alive = false;
            }
            else
            {
                // Emits one spark near the top of the sprite on every frame the bomb is not
                // falling into a pit, with random offsets and random velocities in all three axes.
                Game1.Particles.Add(new P_Spark(Position + new Vector3(Game1.RandomNumber.Next(4), 36 + Game1.RandomNumber.Next(8), 8 + Game1.RandomNumber.Next(4)), new Vector3(Game1.RandomFloat(-500, 500, 100), Game1.RandomFloat(-500, 500, 100), Game1.RandomFloat(-500, 500, 100)), Color.White));
                if (PickedUp)
                {
                    // During the player's first three lift frames, the bomb is placed at a set
                    // offset for each facing and rises 0, 16 and then 32 units as it moves in
                    // toward the player. For example, with Direction 2 and Frame 1 it sits at
                    // player X + 40 with a height of 16.
                    if (Game1.player.Frame < 3)
                    {
                        if (Game1.player.Direction == 2)
                        {
                            if (Game1.player.Frame == 0)
                                Position = new Vector3((int)Game1.player.Position.X + 24 + 20, 0, (int)Game1.player.Position.Z);
                            if (Game1.player.Frame == 1)
                                Position = new Vector3((int)Game1.player.Position.X + 24 + 16, 16, (int)Game1.player.Position.Z);
                            if (Game1.player.Frame == 2)
                                Position = new Vector3((int)Game1.player.Position.X + 24, 32, (int)Game1.player.Position.Z);
                        }
                        else if (Game1.player.Direction == 4)
                        {
                            if (Game1.player.Frame == 0)
                                Position = new Vector3((int)Game1.player.Position.X - 24 - 20, 0, (int)Game1.player.Position.Z);
                            if (Game1.player.Frame == 1)
                                Position = new Vector3((int)Game1.player.Position.X - 24 - 16, 16, (int)Game1.player.Position.Z);
                            if (Game1.player.Frame == 2)
                                Position = new Vector3((int)Game1.player.Position.X - 24, 32, (int)Game1.player.Position.Z);
                        }
                        else if (Game1.player.Direction == 1)
                        {
                            if (Game1.player.Frame == 0)
                                Position = new Vector3((int)Game1.player.Position.X, 0, (int)Game1.player.Position.Z - 16 - 12);
                            if (Game1.player.Frame == 1)
                                Position = new Vector3((int)Game1.player.Position.X, 16, (int)Game1.player.Position.Z - 16 - 8);
                            if (Game1.player.Frame == 2)
                                Position = new Vector3((int)Game1.player.Position.X, 32, (int)Game1.player.Position.Z - 16);
                        }
                        else if (Game1.player.Direction == 3)
                        {
                            if (Game1.player.Frame == 0)
                                Position = new Vector3((int)Game1.player.Position.X, 0, (int)Game1.player.Position.Z + 16 + 12);
                            if (Game1.player.Frame == 1)
                                Position = new Vector3((int)Game1.player.Position.X, 16, (int)Game1.player.Position.Z + 16 + 8);
                            if (Game1.player.Frame == 2)
                                Position = new Vector3((int)Game1.player.Position.X, 32, (int)Game1.player.Position.Z + 16);
                        }
                    }
                    else
                    {
                        // From frame 3 on, the bomb is held directly over the player at a fixed
                        // height of 44.
                        Position = new Vector3((int)Game1.player.Position.X, 44, (int)Game1.player.Position.Z);
                    }
                }
                else if (Stopped)
                {
                    // Clearing the flag here means a resting enemy bomb, if thrown again, uses the
                    // player-bomb drag, gravity and enemy targeting.
                    enemyBomb = false;
                    // The fuse clock adds elapsed milliseconds scaled by TimeDelta. A frame step
                    // happens only after more than 80 accumulate, so at 16 ms per update each step
                    // takes 6 updates (96 ms).
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Frame += 1;
                        Timer = 0;
                        if (Frame > 3)
                        {
                            Frame = 0;
                            BlowTimer++;
                            if (BlowTimer > 3)
                                Blow();
                        }
                    }
                    // A resting bomb can still be above the ground, for example after being
                    // dropped from the carry height. It falls with 0.5 gravity per update, capped
                    // at a falling speed of 10, and without the TimeDelta scaling used in flight.
                    if (Position.Y > 0)
                    {
                        if (Velocity.Y > -10)
                            Velocity.Y -= 0.5f;
                        Position.Y += Velocity.Y;
                        if (Position.Y < 0)
                        {
                            // The bomb bounces only on a hard impact: a landing speed of -6
                            // becomes +3. A landing at -3 or slower just snaps to the ground.
                            if (Velocity.Y < -3)
                            {
                                Velocity.Y *= -0.5f;
                                Position.Y = 0f;
                            }
                            else
                                Position.Y = 0;
                        }
                    }
                    inWater = false;
                    // This reads the cell under the bomb every frame while it rests. Code 30 marks
                    // the bomb for the extra overlay drawn in Draw.
                    if (Game1.CurrentLevel.Grid_Collision[(int)Position.Z / 64, (int)Position.X / 64] == 30)
                        inWater = true;
                    // Codes 27, 21, 35 and 36 make a resting bomb fall unless something below
                    // supports it. This also covers bombs that came to rest without taking the
                    // landing pit check in flight.
                    if (Game1.CurrentLevel.Grid_Collision[(int)Position.Z / 64, (int)Position.X / 64] == 27 || Game1.CurrentLevel.Grid_Collision[(int)Position.Z / 64, (int)Position.X / 64] == 21 || Game1.CurrentLevel.Grid_Collision[(int)Position.Z / 64, (int)Position.X / 64] == 35 || Game1.CurrentLevel.Grid_Collision[(int)Position.Z / 64, (int)Position.X / 64] == 36)
                    {
                        bool onPlatform = false;
                        // On code 27 only, a BombableGeneric in the same 64-unit cell counts as
                        // support.
                        if (Game1.CurrentLevel.Grid_Collision[(int)Position.Z / 64, (int)Position.X / 64] == 27)
                        {
                            for (int j = 0; j < Game1.CurrentLevel.LevelObjects.Count; j++)
                            {
                                if (Game1.CurrentLevel.LevelObjects[j] is BombableGeneric && (int)Game1.CurrentLevel.LevelObjects[j].Position.X / 64 == (int)Position.X / 64 && (int)Game1.CurrentLevel.LevelObjects[j].Position.Z / 64 == (int)Position.Z / 64)
                                {
                                    onPlatform = true;
                                    break;
                                }
                            }
                        }
                        for (int j = 0; j < Game1.CurrentLevel.LevelObjects.Count; j++)
                        {
                            if (Game1.CurrentLevel.LevelObjects[j] is MovingPlatform)
                            {
                                // The platform's footprint is taken as its position plus four
                                // times its X and Z size. The ride step below uses GetRectangle
                                // instead.
                                Rectangle rect = new Rectangle((int)Game1.CurrentLevel.LevelObjects[j].Position.X, (int)Game1.CurrentLevel.LevelObjects[j].Position.Z, (int)Game1.CurrentLevel.LevelObjects[j].Size.X * 4, (int)Game1.CurrentLevel.LevelObjects[j].Size.Z * 4);
                                if (rect.Contains((int)Position.X, (int)Position.Z))
                                {
                                    onPlatform = true;
                                    break;
                                }
                            }
                        }
                        if (!onPlatform)
                        {
                            // Starting the fall hands control to the fallinginpit branch on later
                            // updates, which removes the bomb once the 0.2-second shrink is half
                            // done. Code 21 also throws water squares.
                            fallinginpit = true;
                            Game1.playSoundCue("hop_11");
                            tweener.Tween(this, new { Scale = 0f }, 0.2f, 0f);

                            if (Game1.CurrentLevel.Grid_Collision[(int)Position.Z / 64, (int)Position.X / 64] == 21)
                            {
                                MakeWaterParticle();
                            }
                        }
                    }
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i] is MovingPlatform)
                        {
                            // A resting bomb rides any moving platform under it, but only while
                            // that platform's waitTimer is below 1, and it moves by the platform's
                            // full velocity each update.
                            if (Game1.CurrentLevel.LevelObjects[i].GetRectangle().Contains((int)Position.X, (int)Position.Z) && ((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).waitTimer < 1)
                            {
                                Position += Game1.CurrentLevel.LevelObjects[i].Velocity;
                                // When a ride pushes the bomb into the player, the player is moved
                                // to the far side of the bomb along the direction of the
                                // platform's X motion. No push is applied when the platform moves
                                // only along Z.
                                if (GetRectangle().Intersects(Game1.player.GetRectangle()))
                                {
                                    if (Game1.CurrentLevel.LevelObjects[i].Velocity.X > 0)
                                        Game1.player.Position.X = Position.X + Size.X * 2 + Game1.player.Size.X * 2;
                                    else if (Game1.CurrentLevel.LevelObjects[i].Velocity.X < 0)
                                        Game1.player.Position.X = Position.X - Size.X * 2 - Game1.player.Size.X * 2;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (ignoreColl > 0) ignoreColl--;
                    inWater = false;
                    // Enemy bombs slow by 0.05 per scaled update and snap to zero below 0.1. Their
                    // gravity of 0.3, capped at 8, is not scaled by TimeDelta.
                    if (enemyBomb)
                    {
                        if (Velocity.X > 0)
                            Velocity.X -= 0.05f * Game1.TimeDelta;
                        if (Velocity.X < 0)
                            Velocity.X += 0.05f * Game1.TimeDelta;
                        if (Velocity.Z > 0)
                            Velocity.Z -= 0.05f * Game1.TimeDelta;
                        if (Velocity.Z < 0)
                            Velocity.Z += 0.05f * Game1.TimeDelta;
                        if (Velocity.X > -0.1f && Velocity.X < 0.1f)
                            Velocity.X = 0;
                        if (Velocity.Z > -0.1f && Velocity.Z < 0.1f)
                            Velocity.Z = 0;

                        if (Velocity.Y > -8)
                            Velocity.Y -= 0.3f;
                    }
                    else
                    {
                        // Player bombs slow five times faster. At TimeDelta 1, an X speed of 0.3
                        // becomes 0.05 after one update and then snaps to 0. Gravity here is 0.5
                        // per scaled update, capped at a falling speed of 10.
                        if (Velocity.X > 0)
                            Velocity.X -= 0.25f * Game1.TimeDelta;
                        if (Velocity.X < 0)
                            Velocity.X += 0.25f * Game1.TimeDelta;
                        if (Velocity.Z > 0)
                            Velocity.Z -= 0.25f * Game1.TimeDelta;
                        if (Velocity.Z < 0)
                            Velocity.Z += 0.25f * Game1.TimeDelta;
                        if (Velocity.X > -0.2f && Velocity.X < 0.2f)
                            Velocity.X = 0;
                        if (Velocity.Z > -0.2f && Velocity.Z < 0.2f)
                            Velocity.Z = 0;
                        if (Velocity.Y > -10)
                            Velocity.Y -= 0.5f * Game1.TimeDelta;
                    }
                    // Motion is applied one axis at a time, each followed by its own grid
                    // resolution, so a hit on one axis does not disturb the other. Both grid
                    // checks are skipped at a height of 90 or more.
                    Position.X += Velocity.X * Game1.TimeDelta;
                    if (Position.Y < 90)
                        CollisionX();
                    if (!Stopped)
                    {
                        Position.Z += Velocity.Z * Game1.TimeDelta;
                        if (Position.Y < 90)
                            CollisionZ();
                    }
                    Position.Y += Velocity.Y * Game1.TimeDelta;
                    if (Position.Y < 0)
                    {
                        // A hard landing bounces the bomb with half its speed reversed, plays the
                        // land cue and keeps 60% of its horizontal speed. The pit test below runs
                        // only on these hard landings and only for cells inside the grid.
                        if (Velocity.Y < -3)
                        {
                            Velocity.Y *= -0.5f;
                            Game1.playSoundCue("land");
                            Position.Y = 0;
                            Velocity.X *= 0.6f;
                            Velocity.Z *= 0.6f;
                            int posx = (int)Position.X / 64;
                            int posy = (int)Position.Z / 64;
                            if (posx > -1 && posy > -1 && posx < Game1.CurrentLevel.Width && posy < Game1.CurrentLevel.Height)
                            {
                                if (Game1.CurrentLevel.Grid_Collision[posy, posx] == 27 || Game1.CurrentLevel.Grid_Collision[posy, posx] == 21 || Game1.CurrentLevel.Grid_Collision[posy, posx] == 35 || Game1.CurrentLevel.Grid_Collision[posy, posx] == 36)
                                {
                                    bool onPlatform = false;
                                    // Same support test as in the resting branch: a
                                    // BombableGeneric on the same cell for code 27, or a moving
                                    // platform footprint under the bomb for any of the four codes.
                                    if (Game1.CurrentLevel.Grid_Collision[posy, posx] == 27)
                                    {
                                        for (int j = 0; j < Game1.CurrentLevel.LevelObjects.Count; j++)
                                        {
                                            if (Game1.CurrentLevel.LevelObjects[j] is BombableGeneric && (int)Game1.CurrentLevel.LevelObjects[j].Position.X / 64 == posx && (int)Game1.CurrentLevel.LevelObjects[j].Position.Z / 64 == posy)
                                            {
                                                onPlatform = true;
                                                break;
                                            }
                                        }
                                    }
                                    for (int j = 0; j < Game1.CurrentLevel.LevelObjects.Count; j++)
                                    {
                                        if (Game1.CurrentLevel.LevelObjects[j] is MovingPlatform)
                                        {
                                            Rectangle rect = new Rectangle((int)Game1.CurrentLevel.LevelObjects[j].Position.X, (int)Game1.CurrentLevel.LevelObjects[j].Position.Z, (int)Game1.CurrentLevel.LevelObjects[j].Size.X * 4, (int)Game1.CurrentLevel.LevelObjects[j].Size.Z * 4);
                                            if (rect.Contains((int)Position.X, (int)Position.Z))
                                            {
                                                onPlatform = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (!onPlatform)
                                    {
                                        if (Game1.CurrentLevel.Grid_Collision[posy, posx] == 21)
                                        {
                                            Game1.Particles.Add(new WaterRipple(new Vector3(Position.X, 0, Position.Z), 3, 4));
                                        }
                                        // Setting Stopped as well as fallinginpit keeps the flight
                                        // branch from running again after the bomb goes into a
                                        // pit.
                                        Stopped = true;
                                        fallinginpit = true;
                                        Game1.playSoundCue("hop_11");
                                        tweener.Tween(this, new { Scale = 0f }, 0.2f, 0f);

                                        if (Game1.CurrentLevel.Grid_Collision[posy, posx] == 21)
                                        {
                                            MakeWaterParticle();
                                        }
                                    }
                                }
                                else if (!Collidable)
                                    Blow();
                            }
                        }
                        else
                        {
                            // A soft landing ends the flight at once. On the next update the
                            // resting branch runs its own pit check.
                            Position.Y = 0;
                            Stopped = true;
                            if (!Collidable)
                                Blow();
                        }
                    }
                    Rectangle rect1 = GetRectangle();
                    Rectangle rect2 = Game1.player.GetRectangle();
                    // An enemy bomb looks only at the player and explodes on any overlap with the
                    // player's rectangle.
                    if (enemyBomb)
                    {
                        if (rect1.Intersects(rect2))
                            Blow();
                    }
                    else
                    {
                        // A player bomb checks every enemy that reports CanAttack, except Ghosts.
                        // Each enemy's box is widened to four times its X size and six times its Z
                        // size, and reaches four Z sizes behind its position.
                        for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                        {
                            if ((!(Game1.CurrentLevel.Enemies[i] is Ghost) && Game1.CurrentLevel.Enemies[i].CanAttack()))
                            {
                                rect2 = new Rectangle((int)Game1.CurrentLevel.Enemies[i].Position.X - (int)Game1.CurrentLevel.Enemies[i].Size.X * 2, (int)Game1.CurrentLevel.Enemies[i].Position.Z - (int)Game1.CurrentLevel.Enemies[i].Size.Z * 4, (int)Game1.CurrentLevel.Enemies[i].Size.X * 4, (int)Game1.CurrentLevel.Enemies[i].Size.Z * 6);
                                if (rect1.Intersects(rect2))
                                {
                                    // The loop goes on after Blow, so one throw can damage every
                                    // overlapping enemy in the same update. Because Blow checks
                                    // Alive, only one explosion is spawned.
                                    Game1.CurrentLevel.Enemies[i].DamageMe(Position, 0, 7);
                                    Blow();
                                }
                            }
                        }
                    }
                    if (ignoreColl < 10)
                    {
                        rect1 = GetRectangle();
                        for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        {
                            // Bombable walls react to plain overlap or full containment. Each
                            // branch below stops the scan at the first hit.
                            if (Game1.CurrentLevel.LevelObjects[i] is BombableWall)
                            {
                                rect2 = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                                if (rect2.Intersects(rect1) || rect2.Contains(rect1))
                                {
                                    Blow();
                                    break;
                                }
                            }
                            else
                                if (!(Game1.CurrentLevel.LevelObjects[i] is BreakAwayPlatform)
                            && !(Game1.CurrentLevel.LevelObjects[i] is PuzzlePlatform)
                            && !(Game1.CurrentLevel.LevelObjects[i] is BarrierBridge)
                            && !(Game1.CurrentLevel.LevelObjects[i] is PickUpItem) && !(Game1.CurrentLevel.LevelObjects[i] is TempPit) && !(Game1.CurrentLevel.LevelObjects[i] is Bomb) && !(Game1.CurrentLevel.LevelObjects[i] is Butterfly) && !(Game1.CurrentLevel.LevelObjects[i] is CuttableGeneric) && !(Game1.CurrentLevel.LevelObjects[i] is LO_BananaPeel) && !(Game1.CurrentLevel.LevelObjects[i] is TallGrass) && !(Game1.CurrentLevel.LevelObjects[i] is TrackSwitch))
                            {
                                // Breakable objects are sent a bomb WeaponCollision with damage 4
                                // before the explosion. SwitchHit objects trigger the explosion
                                // without that call.
                                if (Game1.CurrentLevel.LevelObjects[i].Breakable)
                                {
                                    if (Game1.CurrentLevel.LevelObjects[i] is SwitchHit || Game1.CurrentLevel.LevelObjects[i] is TrackSwitch)
                                    {
                                        rect2 = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                                        if (rect2.Intersects(rect1))
                                        {
                                            Blow();
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        rect2 = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                                        if (rect2.Intersects(rect1))
                                        {
                                            Game1.CurrentLevel.LevelObjects[i].WeaponCollision(4, LevelObject.WeaponTypes.Bomb);
                                            Blow();
                                            break;
                                        }
                                    }
                                }
                                else if (Game1.CurrentLevel.LevelObjects[i] is Door)
                                {
                                    // A door stops the bomb only while its vertical velocity is
                                    // zero.
                                    if (Game1.CurrentLevel.LevelObjects[i].Velocity.Y == 0)
                                    {
                                        rect2 = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                                        if (rect2.Intersects(rect1))
                                        {
                                            Blow();
                                            break;
                                        }
                                    }
                                }
                                else if (Game1.CurrentLevel.LevelObjects[i].Enemy_Collidable)
                                {
                                    rect2 = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                                    if (rect2.Intersects(rect1))
                                    {
                                        Blow();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    rect1 = GetRectangle();
                    // Coll_Anims holds plain rectangles. Overlapping any of them sets the bomb
                    // off.
                    for (int i = 0; i < Game1.CurrentLevel.Coll_Anims.Count; i++)
                    {
                        rect2 = Game1.CurrentLevel.Coll_Anims[i];
                        if (rect2.Intersects(rect1))
                        {
                            Blow();
                            break;
                        }
                    }
                }
                // A player bomb's height is held at 64 or below. Draw applies the same limit to
                // the sprite offset, so only enemy bombs are drawn higher.
                if (Position.Y > 64 && !enemyBomb)
                    Position.Y = 64;
            }
            // This runs in every mode, including carried and falling, so a bomb that leaves the
            // level's pixel bounds or has a negative Alpha is removed.
            if (Position.X > Game1.CurrentLevel.Width * 64 || Position.X < 0 || Position.Z > Game1.CurrentLevel.Height * 64 || Position.Z < 0 || Alpha < 0)
            {
                Alive = false;
            }
            // The shadow fades and shrinks with height. At Y = 40 alpha is 0.2 and scale is 3.9.
            // Alpha reaches its floor of 0.05 from Y = 100 on, and scale would reach its floor of
            // 2 only at Y = 800.
            shadowAlpha = 0.3f - Position.Y / 400;
            if (shadowAlpha < 0.05f)
                shadowAlpha = 0.05f;
            shadowScale = 4 - Position.Y / 400;
            if (shadowScale < 2)
                shadowScale = 2;
        }

        private void MakeWaterParticle()
        {
            // Spawns 20 light-blue squares on the ground, within 16 units either side of the bomb
            // in X and from 8 behind to 11 ahead in Z. Each is 1 or 2 units in size, because
            // Random.Next excludes its upper bound, and is thrown upward at a random speed.
            for (int i = 0; i < 20; i++)
            {
                int rndx = Game1.RandomNumber.Next((int)Position.X - 16, (int)Position.X + 16);
                int rndz = Game1.RandomNumber.Next((int)Position.Z - 8, (int)Position.Z + 12);
                int size = Game1.RandomNumber.Next(1, 3);
                Game1.Particles.Add(new P_WaterSquare(new Vector3(rndx, 0, rndz), new Vector3(Game1.RandomFloat(-400, 400, 100), Game1.RandomFloat(200, 500, 100), Game1.RandomFloat(-300, 300, 100)), new Vector3(size, 0, size), Color.LightBlue));
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (PickedUp)
            {

                // On player frames 4 and 6 the carried sprite is drawn 4 pixels lower. The depth
                // of Z + 8.101 places it relative to the carrier's sprite.
                if (Game1.player.Frame == 4 || Game1.player.Frame == 6)
                {
                    // The source rectangle picks the fuse frame from a strip of 13-pixel-wide
                    // frames that starts at x 624. For example, Frame 2 reads from x 650.
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y + 4), new Rectangle(624 + Frame * 13, 256, 13, 15), Color.White, 0, Center, Scale, SpriteEffects.None, Position.Z + 8.101f);
                }
                else
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(624 + Frame * 13, 256, 13, 15), Color.White, 0, Center, Scale, SpriteEffects.None, Position.Z + 8.101f);
                }
                // A carried bomb draws a shadow only during the lift frames. Once it is held
                // overhead, only the sprite is drawn.
                if (Game1.player.Frame < 3)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(624, 256, 13, 15), Color.Black * shadowAlpha, 0, Center + new Vector2(0, -2), shadowScale, Se, Position.Z - 8.37f);
                    return;
                }
            }
            else
            {
                int tempyPos = (int)Position.Y;
                if (tempyPos > 64 && !enemyBomb)
                    tempyPos = 64;
                // Height is shown by shifting the sprite up the screen by its Y. The shadow stays
                // at ground Z, and is drawn from frame 0 tinted black with a depth behind the
                // sprite.
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - tempyPos), new Rectangle(624 + Frame * 13, 256, 13, 15), Color.White * Alpha, 0, Center, Scale, Se, Position.Z + Zdepth + 1f);
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(624, 256, 13, 15), Color.Black * shadowAlpha, 0, Center + new Vector2(0, -2), shadowScale, Se, Position.Z - 8.37f);

                if (inWater)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(936, 164, 16, 5), Color.White, 0, new Vector2(8, 1), 4, Se, Position.Z + Zdepth + 2f);
                }
            }
        }
        public void Blow()
        {
            if (Alive)
            {
                // Each explosion adds one to both of the player's swipe counters before the cue
                // plays.
                Game1.player.SwordSwipeNumber += 1;
                Game1.player.SwordSwipeNumberObj += 1;
                Game1.playSoundCue("blank058");
                // Cancelling the tweener stops the repeating footstep timer and any running shrink
                // tween. Alive turns false before the explosion particle is added, so a second
                // call in the same frame does nothing.
                tweener.CancelAndComplete();
                Alive = false;
                Game1.Particles.Add(new BombExplode(Position, enemyBomb));
            }
        }

        public override void CollisionX()
        {
            // GetLength(0) is the row count, indexed by Z cell, and GetLength(1) is the column
            // count, indexed by X cell, matching the [y, x] indexing below.
            int levelLength0 = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int levelLength1 = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            // The scan covers the bomb's cell and one cell on each side: 3 by 3, since the upper
            // bounds are exclusive, and clipped at the grid edges.
            int x1 = (int)(Position.X / 64) - 1;
            int x2 = (int)(Position.X / 64) + 2;
            int y1 = (int)(Position.Z / 64) - 1;
            int y2 = (int)(Position.Z / 64) + 2;

            if (x1 < 0)
                x1 = 0;
            if (x2 > levelLength1)
                x2 = levelLength1;
            if (y1 < 0)
                y1 = 0;
            if (y2 > levelLength0)
                y2 = levelLength0;

            // Only rect2 is set here, to the bomb's own rectangle. rect1 is rebuilt for each solid
            // cell.
            Rectangle rect1, rect2 = GetRectangle();
            for (int y = y1; y < y2; y++)
            {
                for (int x = x1; x < x2; x++)
                {
                    // Cells with code 1 or 43 are solid 64-unit squares.
                    if (Game1.CurrentLevel.Grid_Collision[y, x] == 1 || Game1.CurrentLevel.Grid_Collision[y, x] == 43)
                    {
                        rect1 = new Rectangle(x * 64, y * 64, 64, 64);
                        if (rect2.Intersects(rect1))
                        {
                            // Above a height of 16 the bomb explodes on the wall instead of
                            // bouncing off it.
                            if (Position.Y > 16)
                                Blow();
                            else if (Position.X > x * 64 + 32)
                            {
                                Position.X = (x * 64 + 64) + Size.X * 2;
                                Velocity.X *= -0.5f;
                            }
                            else
                            {
                                Position.X = (x * 64) - Size.X * 2;
                                Velocity.X *= -0.5f;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of CollisionX along Z. It uses rows for the half-cell test, Size.Z for the
        /// offset, and Velocity.Z for the reversed, halved speed.
        /// </summary>
        public override void CollisionZ()
        {
            int levelLength0 = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int levelLength1 = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            int x1 = (int)(Position.X / 64) - 1;
            int x2 = (int)(Position.X / 64) + 2;
            int y1 = (int)(Position.Z / 64) - 1;
            int y2 = (int)(Position.Z / 64) + 2;

            if (x1 < 0)
                x1 = 0;
            if (x2 > levelLength1)
                x2 = levelLength1;
            if (y1 < 0)
                y1 = 0;
            if (y2 > levelLength0)
                y2 = levelLength0;

            Rectangle rect1, rect2 = GetRectangle();
            for (int y = y1; y < y2; y++)
            {
                for (int x = x1; x < x2; x++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[y, x] == 1 || Game1.CurrentLevel.Grid_Collision[y, x] == 43)
                    {
                        rect1 = new Rectangle(x * 64, y * 64, 64, 64);
                        if (rect2.Intersects(rect1))
                        {
                            // The same height rule applies here: a bomb above 16 that touches a
                            // solid cell while moving along Z explodes instead of bouncing.
                            if (Position.Y > 16)
                                Blow();
                            else if (Position.Z > y * 64 + 32)
                            {
                                Position.Z = (y * 64 + 64) + Size.Z * 2;
                                Velocity.Z *= -0.5f;
                            }
                            else
                            {
                                Position.Z = (y * 64) - Size.Z * 2;
                                Velocity.Z *= -0.5f;
                            }
                        }
                    }
                }
            }
        }
    }
}
