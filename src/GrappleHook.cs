/*
 * A grapple hook projectile that flies out from the player, reacts to what it touches, and then
 * either flies back or holds still while the player is pulled toward it. Update runs a state
 * machine on stage. At 0 it moves outward and tests level objects, the collision grid and enemies.
 * Any negative value retraces the path until the hook meets the player and dies, and -2 also drags
 * enemies whose GrapplePause is 2. At 2 it stays put after a pull length is written to
 * Game1.player.Grappling. distance feeds both that pull length and the rope drawn in Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class GrappleHook : Projectile
    {
        /// <summary>
        /// distance grows by this fixed rate each frame, independent of the Velocity that actually
        /// moves the hook.
        /// </summary>
        const float grappleSpeed = 16f;
        /// <summary>
        /// 0 is outbound and the default, any negative value returns, -2 also drags pulled enemies,
        /// and 2 holds the hook in place.
        /// </summary>
        int stage;
        Vector3 startPosition;
        /// <summary>
        /// Grows while outbound, shrinks at the same rate while returning, and is cut by 32 or 56
        /// when a cactus head spawns; Draw places rope links up to it.
        /// </summary>
        public float distance;
        /// <summary>
        /// Only Direction values 1 to 4 get axis pinning in Update and rope offsets in Draw; the
        /// 8x8 Size set here widens later through waitcount.
        /// </summary>
        public GrappleHook(Vector3 position, Vector3 velocity, int dir)
        {
            Size = new Point(8, 8);
            Position = position;
            startPosition = position;
            Velocity = velocity;
            Direction = dir;
        }
        /// <summary>
        /// Shared hit sound for objects and enemies the hook reacts to; plain collidable objects
        /// and grid walls play ding instead.
        /// </summary>
        public void playHit()
        {
            Game1.playSoundCue("blank010");
        }
        void checkCollision()
        {
            int gridRows = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int gridCols = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            int left = (int)(Position.X / 64) - 1;
            int right = (int)(Position.X / 64) + 2;
            int top = (int)(Position.Z / 64) - 1;
            int bottom = (int)(Position.Z / 64) + 2;

            if (left < 0) { left = 0; }
            if (right > gridCols) { right = gridCols; }
            if (top < 0) { top = 0; }
            if (bottom > gridRows) { bottom = gridRows; }

            Rectangle mRectangle = GetRectangle();
            Rectangle bRectangle;

            for (int y = top; y < bottom; y++)
                for (int x = left; x < right; x++)
                {

                    if (Game1.CurrentLevel.Grid_Collision[y, x] > 0)
                    {
                        bRectangle = new Rectangle(x * 64, y * 64, 64, 64);
                        if (mRectangle.Intersects(bRectangle))
                        {
                            //Env sound
                            if (Game1.CurrentLevel.Grid_Collision[y, x] == 1)
                            {
                                Game1.playSoundCue("ding");
                                stage = -1;
                            }
                        }
                    }
                }
        }

        /// <summary>
        /// Counts Update calls, not time, so after 30 updates the hit box grows from 8x8 to 12x12
        /// and earlier hits use the smaller box.
        /// </summary>
        private int waitcount = 30;
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            if (waitcount > 0)
            {
                waitcount--;
                if (waitcount == 0)
                {
                    Size = new Point(12, 12);
                }
            }

            if (stage == 0) //going out
            {
                // At TimeDelta 1 each outbound frame adds 16, so the 345 range limit below is
                // passed on the 22nd frame (352).
                distance += grappleSpeed * Game1.TimeDelta;
                
                Position.X += Velocity.X * Game1.TimeDelta;
                Position.Z += Velocity.Z * Game1.TimeDelta;

                Rectangle mRect = GetRectangle();

                // Every level object is tested each frame and the loop never breaks, so a later
                // object can overwrite the stage an earlier one set, for example a wall turning a
                // stage 2 pull back into -1.
                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                {
                    // Platforms, floor tile puzzles and camera overriders are skipped entirely, so
                    // the hook passes over them.
                    if (!(Game1.CurrentLevel.LevelObjects[i] is BreakAwayPlatform) && 
                        !(Game1.CurrentLevel.LevelObjects[i] is FloorTilePuzzle) && 
                        !(Game1.CurrentLevel.LevelObjects[i] is MovingPlatform) && 
                        !(Game1.CurrentLevel.LevelObjects[i] is CameraOverrider))
                    {
                        if (Game1.CurrentLevel.LevelObjects[i] is Coin_PU)
                        {
                            Rectangle bRect = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                            if (bRect.Intersects(mRect))
                            {
                                // Hooking a coin or pickup zeroes its Y and leaves stage at 0, so
                                // the hook keeps flying and can hook several in one throw.
                                // grappleOffset is PositionV2 minus the hook's X and Z: (200,100)
                                // minus (190,96) gives (10,4).
                                playHit();
                                //Hooked
                                Game1.CurrentLevel.LevelObjects[i].Position.Y = 0;
                                ((Coin_PU)Game1.CurrentLevel.LevelObjects[i]).grappleOffset = Game1.CurrentLevel.LevelObjects[i].PositionV2() - new Vector2(Position.X, Position.Z);
                            }
                        }
                        else if (Game1.CurrentLevel.LevelObjects[i] is PickUpItem)
                        {
                            Rectangle bRect = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                            if (bRect.Intersects(mRect))
                            {
                                playHit();
                                //Hooked
                                Game1.CurrentLevel.LevelObjects[i].Position.Y = 0;
                                ((PickUpItem)Game1.CurrentLevel.LevelObjects[i]).grappleOffset = Game1.CurrentLevel.LevelObjects[i].PositionV2() - new Vector2(Position.X, Position.Z);
                            }
                        }
                        else if (Game1.CurrentLevel.LevelObjects[i] is GrappleAnchor || Game1.CurrentLevel.LevelObjects[i] is Chest_Small || Game1.CurrentLevel.LevelObjects[i] is Chest)
                        {
                            // Anchors and both chest types either start a pull of the player or,
                            // when hit within 40 units, send the hook straight back.
                            Rectangle bRect = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                            if (bRect.Intersects(mRect))
                            {
                                playHit();
                                if (distance > 40) //Don't pull of it shoots close
                                {
                                    stage = 2;    //Pull in
                                    // The pull stops 16 short of the hook, or 32 short for
                                    // Direction 2 or 4. At distance 100 that gives 84 for
                                    // Directions 1 and 3 and 68 for 2 and 4.
                                    Game1.player.Grappling = distance - 16;
                                    if (Direction == 2 || Direction == 4)
                                    {
                                        Game1.player.Grappling -= 16;
                                    }
                                }
                                else
                                {
                                    stage = -1;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.LevelObjects[i].Breakable)
                        {
                            Rectangle bRect = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                            if (bRect.Intersects(mRect))
                            {
                                playHit();
                                // Breakable objects take the grapple as a weapon hit; tall grass
                                // is cut without stopping the hook, and anything else sends it
                                // back.
                                Game1.CurrentLevel.LevelObjects[i].WeaponCollision(AttackPower, LevelObject.WeaponTypes.Grapple);
                                if (!(Game1.CurrentLevel.LevelObjects[i] is TallGrass)) { stage = -1; }  //It hit something, break out
                            }
                        }
                        else if (Game1.CurrentLevel.LevelObjects[i].Collidable)
                        {
                            Rectangle bRect = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                            if (bRect.Intersects(mRect))
                            {
                                // Other collidable objects also receive the hit, but they play
                                // ding rather than playHit and always turn the hook back.
                                Game1.playSoundCue("ding");
                                Game1.CurrentLevel.LevelObjects[i].WeaponCollision(AttackPower, LevelObject.WeaponTypes.Grapple);
                                stage = -1;  //It hit something, break out
                            }
                        }
                    }
                }

                //Let's try collision here

                int gridRows = Game1.CurrentLevel.Grid_Collision.GetLength(0);
                int gridCols = Game1.CurrentLevel.Grid_Collision.GetLength(1);

                // Only the 3x3 block of 64-pixel cells around the hook is scanned. At X = 130 the
                // cell is 2, so columns 1 to 3 are checked, with right exclusive.
                int left = (int)(Position.X / 64) - 1;
                int right = (int)(Position.X / 64) + 2;
                int top = (int)(Position.Z / 64) - 1;
                int bottom = (int)(Position.Z / 64) + 2;

                // Clamping keeps the scan inside the grid; a hook far past an edge gives an empty
                // range and no test.
                if (left < 0) { left = 0; }
                if (right > gridCols) { right = gridCols; }
                if (top < 0) { top = 0; }
                if (bottom > gridRows) { bottom = gridRows; }

                // The grid test uses a fixed 16x16 box centred on the hook rather than the
                // GetRectangle box used for objects.
                mRect = new Rectangle((int)Position.X - 8, (int)Position.Z - 8, 16, 16);
                Rectangle bRectangle;

                for (int y = top; y < bottom; y++)
                    for (int x = left; x < right; x++)
                    {

                        if (Game1.CurrentLevel.Grid_Collision[y, x] > 0)
                        {
                            bRectangle = new Rectangle(x * 64, y * 64, 64, 64);
                            if (mRect.Intersects(bRectangle))
                            {
                                //Env sound
                                if (Game1.CurrentLevel.Grid_Collision[y, x] == 1)
                                {
                                    // Only cells holding 1 stop the hook; other positive cells are
                                    // overlapped with no effect.
                                    Game1.playSoundCue("ding");
                                    stage = -1;
                                }
                            }
                        }
                    }


                // The limit applies only while still outbound, so it never cancels a stage 2 pull
                // set this frame.
                if (distance > 345 && stage == 0)
                {
                    stage = -1;
                }
            }
            else if (stage < 0)    //Stage going back
            {
                distance -= grappleSpeed * Game1.TimeDelta;

                Position.X -= Velocity.X * Game1.TimeDelta;
                Position.Z -= Velocity.Z * Game1.TimeDelta;

                Rectangle mRect = GetRectangle();
                Rectangle bRect = Game1.player.GetRectangle();

                // Reaching the player ends the throw in either negative stage. The hook dies,
                // Grappling resets, and each enemy marked GrapplePause 2 gets FinishGrapplePull.
                if (mRect.Intersects(bRect))
                {
                    Alive = false;
                    Game1.player.Grappling = 0;
                    // Resetting stage to 0 skips the enemy drag below on this last frame, and
                    // Alive false keeps the outbound enemy test from running.
                    stage = 0;
                    Game1.player.bounce(4.1f, 0.2f, 0);
                    Game1.playSoundCue("hop_11");

                    for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                    {
                        if (Game1.CurrentLevel.Enemies[i].GrapplePause == 2)
                        {
                            Game1.CurrentLevel.Enemies[i].FinishGrapplePull();
                        }
                    }
                }

                // Enemies marked GrapplePause 2 move by the hook's own return step, so they travel
                // with it toward the player.
                if (stage == -2)   //If enemyhit, don't move towards the player (or remove from level as well)
                {
                    for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                    {
                        if (Game1.CurrentLevel.Enemies[i].GrapplePause == 2)
                        {
                            Game1.CurrentLevel.Enemies[i].Position.X -= Velocity.X * Game1.TimeDelta;
                            Game1.CurrentLevel.Enemies[i].Position.Z -= Velocity.Z * Game1.TimeDelta;
                        }
                    }
                }
            }

            // Runs in every stage after movement. Directions 1 and 3 pin X to the player and 2 and
            // 4 pin Z, keeping the hook in line with the player on that axis.
            if (Direction == 1 || Direction == 3)
            {
                Position.X = Game1.player.Position.X;
            }
            if (Direction == 2 || Direction == 4)
            {
                Position.Z = Game1.player.Position.Z;
            }

            //Collision with enemy
            if (stage == 0 && Alive)
            {
                // Enemies are tested after the object and grid tests, so an enemy result can
                // overwrite the stage they set this frame.
                Rectangle mRect = GetRectangle();

                for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                {
                    // Horses are hookable even when CanAttack is false; every other enemy must be
                    // able to attack.
                    if (Game1.CurrentLevel.Enemies[i].CanAttack() || Game1.CurrentLevel.Enemies[i] is Horse)
                    {
                        Rectangle bRect = Game1.CurrentLevel.Enemies[i].GetRectangle();
                        if (bRect.Intersects(mRect))
                        {
                            // The hit sound plays on every overlap, even for an enemy with no
                            // grapple reaction, in which case the hook keeps flying.
                            playHit();

                            if (Game1.CurrentLevel.Enemies[i] is Cactus)
                            {
                                // A cactus with segments left and SegmentDrop below 1 loses a
                                // segment and spawns a CactusHead; otherwise the hook flies on.
                                if (((Cactus)Game1.CurrentLevel.Enemies[i]).SegmentCount > 0 && ((Cactus)Game1.CurrentLevel.Enemies[i]).SegmentDrop < 1)
                                {
                                    ((Cactus)Game1.CurrentLevel.Enemies[i]).SegmentCount--;
                                    ((Cactus)Game1.CurrentLevel.Enemies[i]).SegmentDrop = 52;
                                    stage = -2;

                                    // The head is placed beside the cactus on the side given by
                                    // the player's facing, and the hook and distance move back by
                                    // the same amount. Facing 2 with the cactus at X = 300 puts
                                    // the head at 244 and cuts distance by 56.
                                    int newX = (int)Game1.CurrentLevel.Enemies[i].Position.X;
                                    int newZ = (int)Game1.CurrentLevel.Enemies[i].Position.Z;
                                    if (Game1.player.Direction == 1)
                                    {
                                        newZ += 32;
                                        distance -= 32;
                                        Position.Z += 32;
                                    }
                                    if (Game1.player.Direction == 2)
                                    {
                                        newX -= 56;
                                        distance -= 56;
                                        Position.X -= 56;
                                    }
                                    if (Game1.player.Direction == 3)
                                    {
                                        newZ -= 32;
                                        distance -= 32;
                                        Position.Z -= 32;
                                    }
                                    if (Game1.player.Direction == 4)
                                    {
                                        newX += 56;
                                        distance -= 56;
                                        Position.X += 56;
                                    }
                                    Game1.player.Grappling = 0;

                                    CactusHead ncactus = new CactusHead(new Vector3(newX, 0, newZ));
                                    // GrapplePause 2 lets the -2 return drag the head to the
                                    // player; break keeps the newly added head from being tested
                                    // this frame.
                                    ncactus.GrapplePause = 2;
                                    Game1.CurrentLevel.Enemies.Add(ncactus);
                                    break;
                                }
                            }
                            else if (Game1.CurrentLevel.Enemies[i] is BossGenie)
                            {
                                ((BossGenie)Game1.CurrentLevel.Enemies[i]).RemoveShield();
                                stage = -1;
                            }
                            else if (Game1.CurrentLevel.Enemies[i] is CanyonSkeleton)
                            {
                                //Enemy dies;
                                Game1.CurrentLevel.Enemies[i].Die();
                                // Skeletons die outright, leave a gib particle at the hook's
                                // position, and send the hook back.
                                Game1.Particles.Add(new P_GrappleGib(new Vector3((int)Position.X, 0, (int)Position.Z), new Vector3(Game1.CurrentLevel.Enemies[i].Position.X - Position.X, 0, Position.Z - Game1.CurrentLevel.Enemies[i].Position.Z), Game1.player.Direction, 200));
                                stage = -1;
                            }
                            else if (Game1.CurrentLevel.Enemies[i] is DarkAxeGuy)
                            {
                                //Knock off helmet
                                if (((DarkAxeGuy)Game1.CurrentLevel.Enemies[i]).HelmetRow == 0)
                                {
                                    ((DarkAxeGuy)Game1.CurrentLevel.Enemies[i]).HelmetRow = 1;
                                    // The gib and sound play only on the hit that changes
                                    // HelmetRow from 0 to 1; the hook returns either way.
                                    Game1.Particles.Add(new P_GrappleGib(new Vector3((int)Position.X, 0, (int)Position.Z), new Vector3(Game1.CurrentLevel.Enemies[i].Position.X - Position.X, 0, Position.Z - Game1.CurrentLevel.Enemies[i].Position.Z), Game1.player.Direction, 201));
                                    Game1.playSoundCue("blank106");
                                }
                                stage = -1;
                            }
                            else if (Game1.CurrentLevel.Enemies[i] is LabMiniMino)
                            {
                                // With shieldAdd at 0 the hit sets it to 25, breaks a Block pose
                                // into Idle and bounces the hook back; a nonzero shieldAdd lets
                                // the hook pull the enemy in instead.
                                if (((LabMiniMino)Game1.CurrentLevel.Enemies[i]).shieldAdd == 0)
                                {
                                    ((LabMiniMino)Game1.CurrentLevel.Enemies[i]).shieldAdd = 25;
                                    Game1.Particles.Add(new P_GrappleGib(new Vector3((int)Position.X, 0, (int)Position.Z), new Vector3(Game1.CurrentLevel.Enemies[i].Position.X - Position.X, 0, Position.Z - Game1.CurrentLevel.Enemies[i].Position.Z), Game1.player.Direction, 203));
                                    if (((LabMiniMino)Game1.CurrentLevel.Enemies[i]).animation == LabMiniMino.Animations.Block)
                                    {
                                        ((LabMiniMino)Game1.CurrentLevel.Enemies[i]).animation = LabMiniMino.Animations.Idle;
                                        Game1.CurrentLevel.Enemies[i].Frame = 0;
                                        Game1.CurrentLevel.Enemies[i].Row = 0;
                                        Game1.CurrentLevel.Enemies[i].SecondTimer = 0;
                                        Game1.CurrentLevel.Enemies[i].Timer = 500; //Make sure to add 500 so they won't immediately swipe
                                    }

                                    Game1.playSoundCue("blank106");
                                    stage = -1;
                                }
                                else
                                {
                                    //Pull in, hit them
                                    stage = -2;
                                    Game1.CurrentLevel.Enemies[i].GrapplePause = 2;
                                }
                            }
                            else if (Game1.CurrentLevel.Enemies[i] is Snail)
                            {
                                // Snails deflect the hook, adding their own sound on top of the
                                // hit sound.
                                Game1.playSoundCue("ding_2");
                                stage = -1;
                            }
                            else if (Game1.CurrentLevel.Enemies[i] is Horse)
                            {
                                //Adjust player position and bring in
                                stage = -2;
                                // As with pulled enemies, GrapplePause 2 makes the -2 return drag
                                // the horse along.
                                Game1.CurrentLevel.Enemies[i].GrapplePause = 2;
                            }
                            //Pull into the enemy
                            else if (Game1.CurrentLevel.Enemies[i].GrappleOutcome > 0 && Game1.CurrentLevel.Enemies[i].CanAttack())
                            {
                                // GrappleOutcome picks the reaction: 1 drags the enemy to the
                                // player, 2 pulls the player in, and 3 deals damage. Any other
                                // value leaves the hook flying.
                                if (Game1.CurrentLevel.Enemies[i].GrappleOutcome == 1)
                                {
                                    //Pull killer to the player
                                    stage = -2;
                                    Game1.CurrentLevel.Enemies[i].GrapplePause = 2; 
                                }
                                else if (Game1.CurrentLevel.Enemies[i].GrappleOutcome == 2)
                                {
                                    //Pull player to the killer
                                    if (distance > 16) //Don't pull off it shoots close
                                    {
                                        stage = 2;        //Pull in
                                        // This pull stops 8 short of the hook, or 16 short for
                                        // Direction 2 or 4. At distance 60 that gives 52 or 44,
                                        // and the enemy is held with GrapplePause 1.
                                        Game1.player.Grappling = distance - 8;
                                        if (Direction == 2 || Direction == 4)
                                        {
                                            Game1.player.Grappling -= 8;
                                        }
                                        Game1.CurrentLevel.Enemies[i].GrapplePause = 1;
                                    }
                                    else
                                    {
                                        stage = -1;
                                    }
                                }
                                //Particularly jumpy enemies
                                else if (Game1.CurrentLevel.Enemies[i].GrappleOutcome == 3)
                                {
                                    // These enemies are hit directly from the hook's position
                                    // instead of being pulled, and the hook returns.
                                    Game1.player.SwordSwipeNumber++;
                                    Game1.CurrentLevel.Enemies[i].DamageMe(Position, 1, 6);
                                    stage = -1;
                                }
                            }
                        }
                    }
                }
            }

            // Leaving the camera view on any side, with an extra 20-unit margin at the top, turns
            // the hook back in every stage, so a -2 drag becomes -1 and a stage 2 hold ends. With
            // Camera.Center.Y 300 and CameraHeight 400 the top limit is Z = 120.
            if (Position.X > Game1.Camera.Center.X + Game1.CameraWidth / 2 || Position.X < Game1.Camera.Center.X - Game1.CameraWidth / 2 ||
                Position.Z > Game1.Camera.Center.Y + Game1.CameraHeight / 2 || Position.Z < Game1.Camera.Center.Y - Game1.CameraHeight / 2 + 20)
            {
                stage = -1;
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // The hook sprite turns a quarter turn per Direction step from 1, sits 8 above
            // Position.Z, and is layered at Position.Z plus Zdepth.
            spriteBatch.Draw(Game1.masterTileset,
                    new Vector2((int)Position.X, (int)Position.Z - 8),
                    new Rectangle(739, 368, 16, 16),
                    Color.White, (Direction - 1) * 1.5707963267948966f, new Vector2(8, 8), Scale, Se, Position.Z + Zdepth);

            Point offset = new Point(0, 0);

            // Links are placed every 12 units while i is below distance - 8, so distance 50 gives
            // links at 0, 12, 24 and 36. Direction 1 steps them toward positive Z, 3 toward
            // negative Z, 4 toward positive X and 2 toward negative X, at scale 4 and layer
            // Position.Z - 4.
            for (int i = 0; i < (int)distance - 8; i += 12)
            {
                if (Direction == 1) { offset.Y = i; }
                if (Direction == 3) { offset.Y = -i; }

                if (Direction == 4) { offset.X = i; }
                if (Direction == 2) { offset.X = -i; }

                spriteBatch.Draw(Game1.masterTileset,
                    new Vector2((int)Position.X + offset.X, (int)Position.Z - 8 + offset.Y),
                    new Rectangle(757, 370, 4, 3),
                    Color.White, (Direction - 1) * 1.5707963267948966f, new Vector2(2, 0), 4, Se, Position.Z - 4);
            }
        }
    }
}
