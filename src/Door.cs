/*
 * Turns an invisible rectangular trigger into a level exit. Velocity is reused as data: Velocity.X
 * (1 to 4) names the side the player leaves through, and the integer part of Velocity.Y is a
 * door-type code. onCollision first screens out cases that must not transition. Once the player is
 * fully inside, it sets the transition style, freezes and animates the player, starts the fade,
 * and writes the destination into Game1's Fade* fields for the level change. Update tracks whether
 * the player has left the door area, which types 7 and 4 depend on, and the Draw methods show the
 * area only in debug or editor views.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class Door : LevelObject
    {
        /// <summary>
        /// Copied to Game1.FadeNewLevelName when the door triggers.
        /// </summary>
        public string nextLevelName = "";
        /// <summary>
        /// Stays false until the player first leaves the surrounding area. Type 7 cannot trigger
        /// before then, so a player who arrives standing on it is not sent straight back.
        /// </summary>
        private bool steppedOut = false;
        /// <summary>
        /// Millisecond countdown; while positive, the door only does base collision. This class
        /// only ever decreases it.
        /// </summary>
        private int blockExit = 0;

        /// <summary>
        /// Defaults are side 1 and type code 0. Size is later multiplied by 4, so 16 by 16 covers
        /// 64 by 64 world pixels.
        /// </summary>
        public Door(Vector3 position)
        {
            Name = "Door";
            Position = position;
            Velocity.X = 1f;
            Velocity.Y = 0f;
            Size = new Vector3(16f, 0f, 16f);
            TwoDimentional = true;
            Collidable = true;
            Enemy_Collidable = true;
        }

        public override void onCollision(string xz, Player entity)
        {
            // A dead player, or an active blockExit, gets plain base collision and no transition.
            if (Game1.player.Health < 1 || blockExit > 0)
            {
                base.onCollision(xz, entity);
            }
            else if ((int)Velocity.Y != 4 && ((int)Velocity.Y != 7 || steppedOut) && ((int)Velocity.Y != 0 || !Game1.player.InWater))
            {
                // Carrying, dragging or riding blocks the exit; type 7 then does not even collide.
                if (Game1.player.PickedUpObject || Game1.player.DraggingObject || Game1.player.RidingHorse)
                {
                    if ((int)Velocity.Y != 7)
                        base.onCollision(xz, entity);
                }
                else if (!Game1.FadeOut && Game1.FadeAlpha < 1 && Game1.player.Position.X - 19f > Position.X && Game1.player.Position.X + 19.0 < Position.X + Size.X * 4.0 && Game1.player.Position.Z - 7f > Position.Z &&
                    Game1.player.Position.Z + 7.0 < Position.Z + Size.Z * 4.0)
                {
                    // Reached only when no fade is running and the player is well inside the area:
                    // at least 19 px from each X edge and 7 px from each Z edge. With the default
                    // size, X must lie strictly between Position.X + 19 and Position.X + 45.
                    if ((int)Velocity.Y == 1)
                    {
                        Game1.TransitionType = Game1.Transitions.FadeBlack;
                    }
                    else
                    {
                        // The rectangle transition centres on the door; Size * 2 is half of the 64
                        // px width.
                        Game1.TransitionType = Game1.Transitions.Rectangle;
                        Game1.TransRectPosition = new Point((int)Position.X + (int)Size.X * 2, (int)Position.Z + (int)Size.Z * 2);
                        // Distance is half the screen plus the offset from the camera centre,
                        // taking the larger of X and Y. For example, width 1280, camera X 640 and
                        // door centre X 400 give 880.
                        if (Game1.TransRectPosition.X < Game1.Camera.Center.X)
                            Game1.TransRectDistance = Game1.ScreenWidth / 2 + (int)Game1.Camera.Center.X - Game1.TransRectPosition.X;
                        else
                            Game1.TransRectDistance = Game1.ScreenWidth / 2 + Game1.TransRectPosition.X - (int)Game1.Camera.Center.X;
                        int distanceY = 0;
                        if (Game1.TransRectPosition.Y < Game1.Camera.Center.Y)
                            distanceY = Game1.ScreenHeight / 2 + (int)Game1.Camera.Center.Y - Game1.TransRectPosition.Y;
                        else
                            distanceY = Game1.ScreenHeight / 2 + Game1.TransRectPosition.Y - (int)Game1.Camera.Center.Y;
                        if (distanceY > Game1.TransRectDistance)
                            Game1.TransRectDistance = distanceY;
                    }
                    // Movement is stopped for every type. The player is cleared unless the door is
                    // type 8 or the player is a ghost.
                    Game1.player.DamageVelocity = Vector3.Zero;
                    Game1.player.Velocity = Vector3.Zero;
                    if ((int)Velocity.Y != 8 && Game1.player.ghostTimer < 1)
                        Game1.player.ClearPlayer();
                    // Charge particles are killed so they do not carry over into the transition.
                    foreach (Particle particle in Game1.Particles)
                    {
                        if (particle is P_ChargeSquare || particle is P_ChargeSquare2)
                            particle.Alive = false;
                    }
                    if ((int)Velocity.Y == 2)
                    {
                        // Type 2 runs the player upward, flipped unless the side is 1 or 3.
                        if (Velocity.X == 1.0 || Velocity.X == 3.0)
                            Game1.player.Se = SpriteEffects.None;
                        else
                            Game1.player.Se = SpriteEffects.FlipHorizontally;
                        Game1.player.Direction = 1;
                        Game1.player.CurrentAnimation = Player.Animations.Run_Up;
                    }
                    else if ((int)Velocity.Y == 7)
                    {
                        // Type 7 plays a teleport instead; the fade block below skips this type.
                        Game1.player.FakeTeleport = true;
                        Game1.player.TeleportOut = true;
                        Game1.player.Se = SpriteEffects.None;
                        Game1.player.CurrentAnimation = Player.Animations.Teleport;
                        Game1.playSoundCue("blank044");
                    }
                    else if ((int)Velocity.Y != 8)
                    {
                        // FadeNewDoorSidePosition records how far along the door the player stood:
                        // X offset for sides 1 and 3, Z offset for sides 2 and 4.
                        if (Velocity.X == 1.0)
                        {
                            Game1.FadeNewDoorSidePosition = (int)Game1.player.Position.X - (int)Position.X;
                            Game1.player.Direction = 3;
                            Game1.player.CurrentAnimation = Player.Animations.Run_Down;
                        }
                        else if (Velocity.X == 3.0)
                        {
                            Game1.FadeNewDoorSidePosition = (int)Game1.player.Position.X - (int)Position.X;
                            Game1.player.Direction = 1;
                            Game1.player.CurrentAnimation = Player.Animations.Run_Up;
                        }
                        else if (Velocity.X == 2.0)
                        {
                            Game1.FadeNewDoorSidePosition = (int)Game1.player.Position.Z - (int)Position.Z;
                            Game1.player.Direction = 4;
                            Game1.player.CurrentAnimation = Player.Animations.Run_Side;
                            Game1.player.Se = SpriteEffects.FlipHorizontally;
                        }
                        else if (Velocity.X == 4.0)
                        {
                            Game1.FadeNewDoorSidePosition = (int)Game1.player.Position.Z - (int)Position.Z;
                            Game1.player.Direction = 2;
                            Game1.player.CurrentAnimation = Player.Animations.Run_Side;
                            Game1.player.Se = SpriteEffects.None;
                        }
                        // A ghost player keeps the ghost animation whatever the side.
                        if (Game1.player.ghostTimer > 0)
                            Game1.player.CurrentAnimation = Player.Animations.Ghost;
                    }
                    if ((int)Velocity.Y != 7)
                    {
                        // Every type except 7 starts the fade here, with a 64-unit door-entry
                        // walk.
                        Game1.FadeOut = true;
                        Game1.FadeAlpha = 1;
                        Game1.player.EnteringDoorAmount = 64;
                        Game1.player.EnteringDoor = true;
                    }
                    if ((int)Velocity.Y == 0)
                    {
                        Game1.player.EnteringDoorAmount = 64;
                        // The side is shifted by 2 and wrapped into 1 to 4: 1→3, 2→4, 3→1, 4→2. So
                        // only sides 2 and 4 set DoorZ, to the door's centre Z plus 16.
                        int oppositeSide = (int)Velocity.X + 2;
                        if (oppositeSide > 4)
                            oppositeSide -= 4;
                        if (oppositeSide == 2 || oppositeSide == 4)
                            Game1.player.DoorZ = (int)Position.Z + (int)Size.Z * 2 + 16;
                    }
                    // Destination handed to the level change: target level, this door's IDNumber
                    // and its type code.
                    Game1.FadeNewLevelName = nextLevelName;
                    Game1.FadeNewDoorNumber = IDNumber;
                    Game1.FadeNewDoorType = (int)Velocity.Y;
                    // Same 1→3, 2→4, 3→1, 4→2 wrap. Assigning it to Direction overrides the
                    // directions set in the branches above; only their animation and Se remain.
                    Game1.player.EnteringDoorDirection = (int)Velocity.X + 2;
                    if (Game1.player.EnteringDoorDirection > 4)
                        Game1.player.EnteringDoorDirection -= 4;
                    Game1.player.Direction = Game1.player.EnteringDoorDirection;
                    // Out of water the method ends here; in water the run animations are swapped
                    // for swim ones matching Direction.
                    if (!Game1.player.InWater)
                        return;
                    Game1.player.Se = SpriteEffects.None;
                    if (Game1.player.Direction == 1)
                        Game1.player.CurrentAnimation = Player.Animations.Swim_Up;
                    else if (Game1.player.Direction == 3)
                        Game1.player.CurrentAnimation = Player.Animations.Swim_Down;
                    else if (Game1.player.Direction == 2)
                    {
                        Game1.player.CurrentAnimation = Player.Animations.Swim_Side;
                    }
                    else
                    {
                        if (Game1.player.Direction != 4)
                            return;
                        Game1.player.CurrentAnimation = Player.Animations.Swim_Side;
                        Game1.player.Se = SpriteEffects.FlipHorizontally;
                    }
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Counts down in unscaled milliseconds and can end below zero.
            if (blockExit > 0)
                blockExit -= gameTime.ElapsedGameTime.Milliseconds;
            if ((int)Velocity.Y == 7 && !steppedOut)
            {
                // Type 7 uses the door rectangle widened by 16 px on every side; leaving it allows
                // the teleport.
                Rectangle teleportArea = new Rectangle((int)Position.X - 16, (int)Position.Z - 16, (int)Size.X * 4 + 32, (int)Size.Z * 4 + 32);
                if (!teleportArea.Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z))
                    steppedOut = true;
            }
            // The rest applies only to type 4 before the player has left.
            if ((int)Velocity.Y != 4 || steppedOut)
                return;
            // The 4 px margin is tighter than type 7's. On leaving, the grid cell under the door
            // is set to 27. The grid is indexed [Z / 64, X / 64], so Position (320, 192) is cell
            // [3, 5].
            Rectangle trapDoorArea = new Rectangle((int)Position.X - 4, (int)Position.Z - 4, (int)Size.X * 4 + 8, (int)Size.Z * 4 + 8);
            if (!trapDoorArea.Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z))
            {
                steppedOut = true;
                Game1.CurrentLevel.Grid_Collision[(int)Position.Z / 64, (int)Position.X / 64] = 27;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // In play the door is drawn only while debugging: a half-transparent box with a "Door"
            // label at high depth.
            if (Game1.objectEditor.debugging)
            {
                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.White * 0.5f, 0f, Vector2.Zero, 4f, SpriteEffects.None, 5999f);
                spriteBatch.DrawString(Game1.font0b, "Door", new Vector2((int)Position.X, (int)Position.Z) + new Vector2(Size.X * 2f, Size.Z * 2f), Color.Black, 0f, Game1.font0b.MeasureString("Door") / 2f, 2f, SpriteEffects.None, 5999.1f);
            }
        }
        /// <summary>
        /// Editor preview of the same box and label, drawn opaque at the given position.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            spriteBatch.Draw(Game1.square, new Vector2((int)position.X, (int)position.Y), new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.White, 0f, Vector2.Zero, 4f, SpriteEffects.None, 5999f);
            spriteBatch.DrawString(Game1.font0b, "Door", new Vector2((int)position.X, (int)position.Y) + new Vector2(Size.X * 2f, Size.Z * 2f), Color.Black, 0f, Game1.font0b.MeasureString("Door") / 2f, 2f, SpriteEffects.None, 5999.1f);
        }
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // Only type 7 draws light sprites, centred 32 px into the door area, which is the
            // centre for the default size.
            if ((int)Velocity.Y != 7)
                return;
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z) + new Vector2(32f), new Rectangle(1024, 696, 32, 141), Color.White * 0.8f, 0.0f, new Vector2(16f, 105f), 4f, SpriteEffects.None, 0.0f);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z) + new Vector2(32f), new Rectangle(1024, 840, 32, 15), Color.White * 0.8f, 0.0f, new Vector2(16f, 7f), 4f, SpriteEffects.None, 0.0f);
        }

        /// <summary>
        /// Code in this class compares Velocity.Y against integer literals and does not refer to
        /// this enum.
        /// </summary>
        public enum DoorTypes
        {
            Door,
            SideOfLevel,
            Stairs,
            TrapDoor,
            Pit,
            WalkLevelSide,
            Teleport,
            LightHole,
            Swimming,
            RailGate,
        }
    }
}
