/*
 * Handles player movement, collision and buffs. MoveToPosition dismounts the horse if the player
 * is riding, then records a walk target. PositionClear decides whether a rectangle overlaps any
 * blocking tile, animated collider, level object, enemy or puppet. The Make* methods start the
 * shield, Dragonheart and Speedster effects with sounds and lights. LineIntersectsRect builds a
 * segment-versus-rectangle test on the parametric segment test LineIntersectsLine. All of them
 * work on Player state such as Position, Direction, the shield fields and the buff timers, and
 * read the level through Game1.CurrentLevel.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
   public partial class Player : Entity
    {
        /// <summary>
        /// Members take implicit values from 0 in declaration order, so Idle is 0 and inserting a
        /// member shifts every later value.
        /// </summary>
        public enum Animations {Idle, IsBlank, Shield_Down, Shield_Side, Shield_Up, BowWalk_Down, BowWalk_Side, BowWalk_Up,
            Pull_Up, Push_Down, Pull_Side, Push_Side, Pull_Down, Push_Up, Stairs_Up, Stairs_Down, Run_Down, Run_Side, Run_Up,
            RoundHouse, Flip_Down, Flip_Side, Flip_Up, Sword_Down, Sword_Side, Sword_Up, Teleport, Bow_Down, Bow_Side, Bow_Up, GetItem,
            Die, PickUp_Down, PickUp_Side, PickUp_Up, Spin_Jump, FlipSwordUp, Fall, UseItem, KnockedBack, Electrocute, Shoveling, OverHeadSlash, Climbing, Jump_Up,
            Jump_Down, Jump_Side, Swim_Down, Swim_Side, Swim_Up, Guitar, Accordian, Fishing, Teleporting, DrinkPotion, PetDog, Rolling, Drowning, Ghost, Horse_Up, Horse_Side, Horse_Down,
            Horse_Idle, Jump2_Up, Jump2_Down, Jump2_Side, Dashing
        };

        /// <summary>
        /// Only records the target by setting MoveToTarget, TargetPosition and
        /// MoveToTargetDirection; nothing moves in this method.
        /// </summary>
        public void MoveToPosition(Vector3 Tposition, int endDirection)
        {
            // Dismounting puts the player on the ground (Y = 0) and leaves a PlayerHorse 32 units
            // further along Z. The horse is unflipped when Direction is 1 or 2 and flipped
            // otherwise.
            if (RidingHorse == true)
            {
                RidingHorse = false;
                ClearPlayer();
                Position.Y = 0;
                if (Direction == 1 || Direction == 2)
                    Game1.CurrentLevel.LevelObjects.Add(new PlayerHorse(Position + new Vector3(0, 0, 32), true, true, Microsoft.Xna.Framework.Graphics.SpriteEffects.None));
                else
                    Game1.CurrentLevel.LevelObjects.Add(new PlayerHorse(Position + new Vector3(0, 0, 32), true, true, Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally));
                Game1.playSoundCue("hop");
            }
            MoveToTarget = true;
            TargetPosition = Tposition;

            MoveToTargetDirection = endDirection;
        }

        /// <summary>
        /// True when segment p1-p2 crosses any of r's four edges or lies wholly inside r. The last
        /// case is needed because an inside segment crosses no edge: (10,10)-(20,20) against
        /// (0,0,100,100) is caught only by the Contains pair.
        /// </summary>
        public bool LineIntersectsRect(Point p1, Point p2, Rectangle r)
        {
            return LineIntersectsLine(p1, p2, new Point(r.X, r.Y), new Point(r.X + r.Width, r.Y)) ||
                LineIntersectsLine(p1, p2, new Point(r.X + r.Width, r.Y), new Point(r.X + r.Width, r.Y + r.Height)) ||
                LineIntersectsLine(p1, p2, new Point(r.X + r.Width, r.Y + r.Height), new Point(r.X, r.Y + r.Height)) ||
                LineIntersectsLine(p1, p2, new Point(r.X, r.Y + r.Height), new Point(r.X, r.Y)) ||
                (r.Contains(p1) && r.Contains(p2));
        }

        /// <summary>
        /// Solves A + r(B - A) = C + s(D - C) for segments A-B and C-D; r and s both in [0, 1],
        /// ends included, means they meet. The products are computed in int before conversion to
        /// float.
        /// </summary>
        private static bool LineIntersectsLine(Point l1p1, Point l1p2, Point l2p1, Point l2p2)
        {
            float q = (l1p1.Y - l2p1.Y) * (l2p2.X - l2p1.X) - (l1p1.X - l2p1.X) * (l2p2.Y - l2p1.Y);
            float d = (l1p2.X - l1p1.X) * (l2p2.Y - l2p1.Y) - (l1p2.Y - l1p1.Y) * (l2p2.X - l2p1.X);

            // d is the cross product of the two directions. It is zero for parallel, collinear or
            // zero-length segments, and all of these count as not meeting, even when collinear
            // segments overlap.
            if (d == 0)
            {
                return false;
            }

            // Example: (0,0)-(10,0) against (5,-5)-(5,5) gives q = 50, d = 100, r = 0.5, and below
            // s = 0.5, so they meet at (5,0).
            float r = q / d;

            q = (l1p1.Y - l2p1.Y) * (l1p2.X - l1p1.X) - (l1p1.X - l2p1.X) * (l1p2.Y - l1p1.Y);
            float s = q / d;

            if (r < 0 || r > 1 || s < 0 || s > 1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false at the first overlap found, true only if nothing blocks.
        /// Rectangle.Intersects is strict, so merely touching a blocker's edge still counts as
        /// clear.
        /// </summary>
        public bool PositionClear(Rectangle playerRect)
        {
            Rectangle r2;
            int maxHeight = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int maxWidth = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            // Tiles are 64 pixels and the end indices are exclusive: X = 100 with width 40 (Right
            // 140) scans tiles 1 and 2.
            int startTileX = playerRect.X / 64;
            int endTileX = (playerRect.Right / 64) + 1;
            int startTileY = playerRect.Y / 64;
            int endTileY = (playerRect.Bottom / 64) +1;

            // Clamping keeps the scan inside the grid, whose first dimension is rows (y) and
            // second columns (x).
            if (startTileX < 0) startTileX = 0;
            if (endTileX > maxWidth) endTileX = maxWidth;
            if (startTileY < 0) startTileY = 0;
            if (endTileY > maxHeight) endTileY = maxHeight;

            for (int y = startTileY; y < endTileY; y++)
                for (int x = startTileX; x < endTileX; x++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[y,x] > 0)
                    {
                        // Codes 1, 19, 26, 37 and 40 block the whole tile, and codes 2 to 9 block
                        // part of it. Any other positive code blocks nothing here.
                        if (Game1.CurrentLevel.Grid_Collision[y,x] == 1 || Game1.CurrentLevel.Grid_Collision[y,x] == 19 || Game1.CurrentLevel.Grid_Collision[y,x] == 26 || Game1.CurrentLevel.Grid_Collision[y,x] == 37 || Game1.CurrentLevel.Grid_Collision[y, x] == 40)
                        {
                            r2 = new Rectangle(x * 64, y * 64, 64, 64);
                            if (playerRect.Intersects(r2))
                                return false;
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y,x] == 2)
                        {
                            // Half tiles: 2 top, 3 right, 4 bottom, 5 left.
                            r2 = new Rectangle(x * 64, y * 64, 64, 32);
                            if (playerRect.Intersects(r2))
                                return false;
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 3)
                        {
                            r2 = new Rectangle(x * 64 + 32, y * 64, 32, 64);
                            if (playerRect.Intersects(r2))
                                return false;
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 4)
                        {
                            r2 = new Rectangle(x * 64, y * 64 + 32, 64, 32);
                            if (playerRect.Intersects(r2))
                                return false;
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 5)
                        {
                            r2 = new Rectangle(x * 64, y * 64, 32, 64);
                            if (playerRect.Intersects(r2))
                                return false;
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 6)
                        {
                            // Quarter tiles: 6 top-left, 7 top-right, 8 bottom-right, 9
                            // bottom-left.
                            r2 = new Rectangle(x * 64, y * 64, 32, 32);
                            if (playerRect.Intersects(r2))
                                return false;
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 7)
                        {
                            r2 = new Rectangle(x * 64 + 32, y * 64, 32, 32);
                            if (playerRect.Intersects(r2))
                                return false;
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 8)
                        {
                            r2 = new Rectangle(x * 64 + 32, y * 64 + 32, 32, 32);
                            if (playerRect.Intersects(r2))
                                return false;
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 9)
                        {
                            r2 = new Rectangle(x * 64, y * 64 + 32, 32, 32);
                            if (playerRect.Intersects(r2))
                                return false;
                        }
                    }
                }
                    foreach (Rectangle r in Game1.CurrentLevel.Coll_Anims)
                if (r.Intersects(playerRect))
                    return false;

            // Objects block only when Collidable, and TallGrass, PickUpItem, Butterfly and
            // CuttableGeneric never block.
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
                if (!(l is TallGrass) && !(l is PickUpItem) && !(l is Butterfly) && !(l is CuttableGeneric) && l.Collidable == true)
                {
                    r2 = l.GetRectangle();
                    if (r2.Intersects(playerRect))
                        return false;
                }

            // Every enemy blocks, with no Collidable check.
            foreach (Enemy l in Game1.CurrentLevel.Enemies)
                {
                    r2 = l.GetRectangle();
                    if (r2.Intersects(playerRect))
                        return false;
                }

            // Cutscene puppets are checked only while a CutSceneController exists; LOPuppets are
            // always checked.
            if (Game1.CutSceneController != null)
                foreach (Puppet l in Game1.CutSceneController.puppets)
                {
                    r2 = l.GetRectangle();
                    if (r2.Intersects(playerRect))
                        return false;
                }

            foreach (Puppet l in Game1.LOPuppets)
            {
                r2 = l.GetRectangle();
                if (r2.Intersects(playerRect))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Starts the DrinkPotion animation from frame 0 and stores the potion type; no potion
        /// effect is applied here.
        /// </summary>
        public void DrinkPotionBase(EquipableItem.ItemList potiontype)
        {
            CurrentAnimation = Animations.DrinkPotion;
            Frame = 0;
            Timer = 0;
            PotionType = potiontype;
        }

        /// <summary>
        /// Clearing first keeps repeated calls from stacking orbs. The loop adds eight orbs at
        /// angles (π/4)·i, which is 0°, 45°, … 315°.
        /// </summary>
        public void MakeOrbShield()
        {
            shieldOrbs.Clear();
            Game1.playSoundCue("blank186");
            Game1.makeParticleExplosion_Circle(Position, Color.White, 20, 4, 0.5f);
            Game1.makeLightOrb(Position, 10, 0.5f);
            Game1.makeRadialLight(Position, Color.White, 7, 1f, 0f, 0.1f);
            for (int i = 0; i < 8; i++)
                shieldOrbs.Add(new B_PlayerOrb(Position, Vector3.Zero, true, ((float)Math.PI / 4f) * i));
        }

        /// <summary>
        /// Restarts the bubble from zero scale and alpha. Two tweens then run together: alpha
        /// reaches 1 in 0.2 s, and scale reaches 4 in 0.2 s. When the scale tween completes, it
        /// starts a reflected, repeating pulse toward 4.2 over 0.5 s, and this method never stops
        /// that pulse.
        /// </summary>
        public void MakeBubbleShield()
        {
            bubbleShieldTimer = 1;
            bubbleShieldCount = 0;
            shieldScale = 0f;
            shieldAlpha = 0f;
            Game1.playSoundCue("blank182");
            Game1.makeParticleExplosion_Circle(Position, Color.White, 20, 4, 0.5f);

            Game1.makeLightOrb(Position, 10, 0.5f);
            Game1.makeRadialLight(Position, Color.White, 7, 1f, 0f, 0.1f);
            shieldTweener.Tween(this, new { shieldScale = 4 }, 0.2f)
                .Ease((float arg) => { return Ease.SineInOut(arg); })
                .OnComplete(() =>
                {
                    shieldTweener.Tween(this, new { shieldScale = 4.2f }, 0.5f)
                    .Ease((float arg) => { return Ease.SineInOut(arg); })
                    .Reflect().Repeat(-1);
                });
            shieldTweener.Tween(this, new { shieldAlpha = 1 }, 0.2f)
                .Ease((float arg) => { return Ease.SineInOut(arg); });
        }

        public void MakeDragonheart()
        {
            DragonheartTimer = 30000;
            Game1.playSoundCue("blank134");
            Game1.makeLightOrb(Position, 10, 0.3f, 0f, 4);
            Game1.makeParticleExplosion_Circle(Position + new Vector3(0, 16, 0), Color.Yellow, 8, 5, 0.1f);
        }

        /// <summary>
        /// The timer is assigned, not added to, so calling again refills SpeedsterTimer to 40000;
        /// MakeDragonheart does the same with DragonheartTimer and 30000.
        /// </summary>
        public void MakeSpeedster()
        {
            Game1.playSoundCue("blank144");
            Game1.makeRadialLight(Position, Color.White, 7, 0.2f, 0f, 0.1f);
            Game1.makeLightOrb(Position, 10, 0.1f, 0f, 4);
            SpeedsterTimer = 40000;
        }
    }
}
