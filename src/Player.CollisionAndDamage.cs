/*
 * Draws the player's glow and beam overlays, nudges the player around wall tiles, applies hits and
 * electrocution, and keeps energy and gold totals. Hits come in through DamageMe or Electrocute,
 * which decide from timers and the current animation whether health is lost. Both can call
 * ClearPlayer, which drops any carried object and resets the action state. Knockback direction
 * comes from VectorToAngle and AngleToVector, which treat angle 0 as negative Z. Draw_Lights reads
 * the ElectrocuteTimer, TorchLightAlpha and laser fields that the damage and ability code set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace BlossomTales2
{
    public partial class Player : Entity
    {
        #region
        /// <summary>
        /// Draws additive-style overlays on top of the player sprite. Screen Y is Position.Z minus
        /// Position.Y, so height lifts a sprite upward. Each block depends only on its own state
        /// field, so several overlays can show at once.
        /// </summary>
        internal void Draw_Lights(SpriteBatch spriteBatch)
        {
            // While electrocuted, the player sprite is overlaid with an alpha from NextDouble
            // times 0.5, so the flicker stays in [0, 0.5) and changes every frame.
            if (this.ElectrocuteTimer > 0 )
            {
                spriteBatch.Draw(Game1.playersprite, 
                    new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), 
                    new Rectangle(896, 288, 32, 32), 
                    Color.White * (float)Game1.RandomNumber.NextDouble()*0.5f, 
                    0.0f, new Vector2(16f, 23f), Scale, Se, 0);

                // A purple glow sits a fixed 32 pixels above Position.Z and ignores height. Both
                // its alpha and its scale are randomised each frame to give a crackling look.
                spriteBatch.Draw(Game1.masterTileset,
                    new Vector2((int)Position.X, (int)Position.Z - 32),
                    new Rectangle(960, 144, 64, 63), 
                    Color.MediumPurple*Game1.RandomFloat(20, 50, 300), 
                    0.0f, new Vector2(32f, 32f), Scale+Game1.RandomFloat(-50, 50, 100), 
                    SpriteEffects.None, 0.0f);
            }
            // The torch glow alpha is clamped to 1, then multiplied by an extra factor that
            // depends on how dark the level is.
            if (this.TorchLightAlpha > 0)
            {
                float a = this.TorchLightAlpha;
                if (a > 1) { a = 1; }

                // With Dark_Level 0 the factor stays 0.3. Otherwise it rises with Darkness_Alpha:
                // below 0.4 gives 0.6, below 0.6 gives 0.8, below 1 gives 1. At 1 or above it
                // falls back to 0.3. Example: TorchLightAlpha 1.5 and Darkness_Alpha 0.5 give
                // alpha 1 × 0.8 = 0.8.
                float extra = 0.3f;
                if (Game1.Dark_Level > 0)
                {
                    if (Game1.Darkness_Alpha < 0.4f)
                        extra = 0.6f;
                    else if (Game1.Darkness_Alpha < 0.6f)
                        extra = 0.8f;
                    else if (Game1.Darkness_Alpha < 1.0f)
                        extra = 1f;
                }

                // The 158-pixel glow sprite is drawn centred on itself at scale 5, 16 pixels above
                // the player's raised position.
                spriteBatch.Draw(Game1.playersprite,
                    new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y - 16),
                    new Rectangle(1889, 865, 158, 158),
                    Color.White *(a)* extra,
                    0.0f, new Vector2(158/2f, 158/2f), 5f,
                    Se, 0.0f);
            }
            // The ghost form reuses the torch glow sprite at a fixed half alpha and a smaller
            // scale of 4.
            if(this.CurrentAnimation == Animations.Ghost)
            {
                spriteBatch.Draw(Game1.playersprite,
                    new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y-16),
                    new Rectangle(1889, 865, 158, 158),
                    Color.White * (0.5f),
                    0.0f, new Vector2(158 / 2f, 158 / 2f), 4f,
                    Se, 0.0f);
            }
            // The beam source is 1 pixel tall with its origin at (9,1). Scaling Y by laserLength
            // therefore stretches it laserLength pixels along laserRotation. The beam starts at
            // Position minus laserOffset and does not subtract height.
            if (this.doLaserTimer > 0)
            {
                // beam
                spriteBatch.Draw(Game1.masterTileset,
                   new Vector2((int)this.Position.X-this.laserOffset.X, (int)this.Position.Z-this.laserOffset.Y),
                   new Rectangle(886,270,18,1),
                   Color.White*0.4f, 
                   this.laserRotation,
                   new Vector2(9, 1), new Vector2(3 + this.laserWidth, this.laserLength), SpriteEffects.None, 1f);
                // The 8-pixel cap is drawn at the same start point, rotated a further half turn so
                // it points back behind the beam start.
                spriteBatch.Draw(Game1.masterTileset,
                new Vector2((int)this.Position.X - this.laserOffset.X, 
                    (int)this.Position.Z - this.laserOffset.Y),
                new Rectangle(886, 262, 18, 8),
                Color.White * 0.4f, 
                this.laserRotation + MathHelper.Pi,
                new Vector2(9,8), new Vector2(3 + this.laserWidth, 4), SpriteEffects.None, 1f);
                // The impact flare at laserEnd appears only once the beam has grown to its target
                // length desLL. Its scale is 3 plus twice laserWidth.
                if (this.laserLength >= this.desLL)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)this.laserEnd.X,
                        (int)this.laserEnd.Y), 
                        new Rectangle(858, 262, 16, 16),
                        Color.White * 0.3f, 0
                        , new Vector2(8, 8), 3 + this.laserWidth * 2, SpriteEffects.None, 1f);
                }
            }
        }

        /// <summary>
        /// Moves each horizontal velocity component one step of size speed toward zero. Any
        /// component left inside (-speed, speed) is then snapped to exactly zero so it cannot flip
        /// sign back and forth. Example with speed 0.4: X = 1.0 becomes 0.6, then 0.2, which snaps
        /// to 0. X = -0.3 becomes 0.1 and snaps to 0 in the same call. Velocity.Y is untouched.
        /// </summary>
        void VelocityToZero(float speed=0.4f)
        {
            if (Velocity.X > 0) { this.Velocity.X -= speed; }
            if (Velocity.X < 0) { this.Velocity.X += speed; }
            if (Velocity.Z > 0) { this.Velocity.Z -= speed; }
            if (Velocity.Z < 0) { this.Velocity.Z += speed; }
            if (Velocity.Z > -speed && Velocity.Z < speed) { Velocity.Z = 0; }
            if (Velocity.X > -speed && Velocity.X < speed) { Velocity.X = 0; }
        }
        /// <summary>
        /// Same stepping and snapping as VelocityToZero, applied to the knockback vector that
        /// DamageMe sets.
        /// </summary>
        void DamageVelocityToZero(float speed=0.4f)
        {
            if (DamageVelocity.X > 0) { this.DamageVelocity.X -= speed; }
            if (DamageVelocity.X < 0) { this.DamageVelocity.X += speed; }
            if (DamageVelocity.Z > 0) { this.DamageVelocity.Z -= speed; }
            if (DamageVelocity.Z < 0) { this.DamageVelocity.Z += speed; }
            if (DamageVelocity.Z > -speed && DamageVelocity.Z < speed) { DamageVelocity.Z = 0; }
            if (DamageVelocity.X > -speed && DamageVelocity.X < speed) { DamageVelocity.X = 0; }
        }
        /// <summary>
        /// Starts from SwordLevel and doubles only that base while DoubleDamageTimer runs. The
        /// roundhouse (+1) and charged (+2) bonuses are added after the doubling, so they are never
        /// doubled. Example: level 2 with all three active gives 2×2+1+2 = 7.
        /// </summary>
        int SwordDamage()
        {
            int swordDam = this.SwordLevel;
            if(this.DoubleDamageTimer>0)
            {
                swordDam *= 2;
            }
            if(this.IsRoundHouse)
            {
                swordDam++;
            }
            if(this.ChargingSword)
            {
                swordDam += 2;
            }
            return swordDam;
        }
        /// <summary>
        /// Builds a box centred on (X, Z), 4×Size wide and tall, so Size acts as a quarter of the
        /// box side. Size is truncated to int before scaling. Example: Size.X 4 at X 100 gives left
        /// 92 and width 16.
        /// </summary>
        public Rectangle GetRectangle()
        {
            return new Rectangle((int)Position.X - ((int)Size.X * 2), (int)Position.Z - ((int)Size.Z * 2), (int)Size.X * 4, (int)Size.Z * 4);
        }
        /// <summary>
        /// Angle 0 maps to (0,-1), toward negative Z, and a quarter turn maps to (1,0). The result
        /// is a unit vector.
        /// </summary>
        Vector2 AngleToVector(float angle)
        {
            return new Vector2((float)Math.Sin(angle), -(float)Math.Cos(angle));
        }
        /// <summary>
        /// Inverse of AngleToVector: Atan2(x, -y) gives 0 for (0,-1) and π/2 for (1,0), in the
        /// range (-π, π]. Any non-zero length is accepted.
        /// </summary>
        float VectorToAngle(Vector2 vector)
        {
            return (float)Math.Atan2(vector.X, -vector.Y);
        }
        /// <summary>
        /// Corner sliding: when the player pushes into a wall cell on one axis, this sets a 1.5
        /// speed on the other axis toward an open neighbour cell. That lets the player slip around
        /// corners. p selects the blocked axis ("x" or "z"). i is the grid row (Z, 64 per cell) and
        /// j is the column (X). Cell codes 0 or above 14 count as open neighbours.
        /// </summary>
        private void WallCollisionHelper(string p, int i, int j)
        {
            // Climbing uses its own movement, so no sliding is applied.
            if (this.CurrentAnimation != Animations.Climbing)
            {
                if (p == "x")
                {
                    // Sliding happens only when the player is not steering on Z. A "z" slide
                    // earlier in the frame may also have set SkipWallX.
                    if (!Input.PressingUp() && !Input.PressingDown() && !SkipWallX) 
                    {
                        // Row bounds exclude the edge rows so that i+1 and i-1 stay inside the
                        // grid.
                        if (i < Game1.CurrentLevel.Height-1 && i>0)
                        {
                            // Each code group has a split point inside the cell. Players past it
                            // are pushed toward the next row, and players before it toward the
                            // previous row. A position exactly on the split point gets no push.
                            // Codes 1 and 40 split at the cell's middle, row*64+32.
                            if (Game1.CurrentLevel.Grid_Collision[i, j] == 1 || Game1.CurrentLevel.Grid_Collision[i, j] == 40)
                            {
                                if (Position.Z > (i * 64) + 32)
                                {
                                    if (Game1.CurrentLevel.Grid_Collision[i + 1, j] == 0 || Game1.CurrentLevel.Grid_Collision[i + 1, j] > 14)
                                    {
                                        Velocity.Z = 1.5f;
                                        return;
                                    }
                                }
                                if (Position.Z < (i * 64) + 32)
                                {
                                    if (Game1.CurrentLevel.Grid_Collision[i - 1, j] == 0 || Game1.CurrentLevel.Grid_Collision[i - 1, j] > 14)
                                    {
                                        Velocity.Z = -1.5f;
                                        return;
                                    }
                                }
                            }
                            else if (Game1.CurrentLevel.Grid_Collision[i, j] == 2 || Game1.CurrentLevel.Grid_Collision[i, j] == 6 || Game1.CurrentLevel.Grid_Collision[i, j] == 7)
                            {
                                // Codes 2, 6 and 7 split near the top of the cell: 8 pixels for
                                // code 2, 16 for 6 and 7. Example: row 3 with code 2 splits at
                                // 200, so Z 210 pushes down if row 4 is open.
                                int whichMove = 8;
                                if (Game1.CurrentLevel.Grid_Collision[i, j] == 6 || Game1.CurrentLevel.Grid_Collision[i, j] == 7) { whichMove = 16; }

                                if (Position.Z > (i * 64) + whichMove)
                                {
                                    // Moving down from this group, neighbour codes 4, 8 and 9 also
                                    // count as open, on top of 0 and codes above 14.
                                    if (Game1.CurrentLevel.Grid_Collision[i + 1, j] == 0 
                                        || Game1.CurrentLevel.Grid_Collision[i + 1, j] > 14
                                        || Game1.CurrentLevel.Grid_Collision[i + 1, j] == 4
                                        || Game1.CurrentLevel.Grid_Collision[i + 1, j] == 8
                                        || Game1.CurrentLevel.Grid_Collision[i + 1, j] == 9)
                                    {
                                        Velocity.Z = 1.5f;
                                        return;
                                    }
                                }
                                if (Position.Z < (i * 64) + whichMove)
                                {
                                    if (Game1.CurrentLevel.Grid_Collision[i - 1, j] == 0 || Game1.CurrentLevel.Grid_Collision[i - 1, j] > 14)
                                    {
                                        Velocity.Z = -1.5f;
                                        return;
                                    }
                                }
                            }
                            else if (Game1.CurrentLevel.Grid_Collision[i, j] == 3)
                            {
                                // Code 3 on the "x" axis uses the plain cell-middle split.
                                if (Position.Z > (i * 64) + 32)
                                {
                                    if (Game1.CurrentLevel.Grid_Collision[i + 1, j] == 0 || Game1.CurrentLevel.Grid_Collision[i + 1, j] > 14)
                                    {
                                        Velocity.Z = 1.5f;
                                        return;
                                    }
                                }
                                if (Position.Z < (i * 64) + 32)
                                {
                                    if (Game1.CurrentLevel.Grid_Collision[i - 1, j] == 0 || Game1.CurrentLevel.Grid_Collision[i - 1, j] > 14)
                                    {
                                        Velocity.Z = -1.5f;
                                        return;
                                    }
                                }
                            }
                            else if (Game1.CurrentLevel.Grid_Collision[i, j] == 4 || Game1.CurrentLevel.Grid_Collision[i, j] == 8 || Game1.CurrentLevel.Grid_Collision[i, j] == 9)
                            {
                                // Codes 4, 8 and 9 split near the bottom of the cell: 56 pixels
                                // for code 4, 48 for 8 and 9.
                                int whichMove = 56;
                                if (Game1.CurrentLevel.Grid_Collision[i, j] == 8 || Game1.CurrentLevel.Grid_Collision[i, j] == 9) { whichMove = 48; }

                                if (Position.Z > (i * 64) +  whichMove)
                                {
                                    if (Game1.CurrentLevel.Grid_Collision[i + 1, j] == 0 || Game1.CurrentLevel.Grid_Collision[i + 1, j] > 14)
                                    {
                                        Velocity.Z = 1.5f;
                                        return;
                                    }
                                }
                                if (Position.Z < (i * 64) +  whichMove)
                                {
                                    // Moving up from this group, neighbour codes 2, 6 and 7 also
                                    // count as open.
                                    if (Game1.CurrentLevel.Grid_Collision[i - 1, j] == 0 
                                        || Game1.CurrentLevel.Grid_Collision[i - 1, j] > 14
                                        || Game1.CurrentLevel.Grid_Collision[i - 1, j] == 2
                                        || Game1.CurrentLevel.Grid_Collision[i - 1, j] == 6
                                        || Game1.CurrentLevel.Grid_Collision[i - 1, j] == 7)
                                    {
                                        Velocity.Z = -1.5f;
                                        return;
                                    }
                                }
                            }
                            else if (Game1.CurrentLevel.Grid_Collision[i, j] == 5)
                            {
                                // Code 5 on the "x" axis also uses the plain cell-middle split.
                                if (Position.Z > (i * 64) + 32)
                                {
                                    if (Game1.CurrentLevel.Grid_Collision[i + 1, j] == 0 || Game1.CurrentLevel.Grid_Collision[i + 1, j] > 14)
                                    {
                                        Velocity.Z = 1.5f;
                                        return;
                                    }
                                }
                                if (Position.Z < (i * 64) + 32)
                                {
                                    if (Game1.CurrentLevel.Grid_Collision[i - 1, j] == 0 || Game1.CurrentLevel.Grid_Collision[i - 1, j] > 14)
                                    {
                                        Velocity.Z = -1.5f;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (p == "z")
                {
                    // The "z" case needs no left/right input. It raises SkipWallX so that the "x"
                    // case skips sliding while it is set.
                    if (!Input.PressingRight() && !Input.PressingLeft() )
                    {
                        SkipWallX = true;

                        // Column bounds exclude the edge columns so that j+1 and j-1 stay in
                        // range.
                        if (j < Game1.CurrentLevel.Width-1 && j >0)
                        {
                            // The three code groups below do not overlap, so only one block runs
                            // even though they are separate ifs. Codes 1, 2, 4 and 40 split at the
                            // column middle, j*64+32.
                            if (Game1.CurrentLevel.Grid_Collision[i, j] == 1 || Game1.CurrentLevel.Grid_Collision[i, j] == 2 || Game1.CurrentLevel.Grid_Collision[i, j] == 4 || Game1.CurrentLevel.Grid_Collision[i, j] == 40)
                            {
                                if (Position.X > (j * 64) + 32)
                                {
                                    if (Game1.CurrentLevel.Grid_Collision[i, j + 1] == 0 || Game1.CurrentLevel.Grid_Collision[i, j + 1] > 14)
                                    {
                                        Velocity.X = 1.5f;
                                    }
                                }
                                if (Position.X < (j * 64) + 32)
                                {
                                    if (Game1.CurrentLevel.Grid_Collision[i, j - 1] == 0 || Game1.CurrentLevel.Grid_Collision[i, j - 1] > 14)
                                    {
                                        Velocity.X = -1.5f;
                                    }
                                }
                            }
                            // Codes 3, 7 and 8 split near the right of the cell: 56 pixels for
                            // code 3, 48 for 7 and 8. Moving left, neighbour codes 5, 6 and 9 also
                            // count as open.
                            if (Game1.CurrentLevel.Grid_Collision[i, j] == 3 || Game1.CurrentLevel.Grid_Collision[i, j] == 7 || Game1.CurrentLevel.Grid_Collision[i, j] == 8)
                            {
                                int whichMove = 56;
                                if (Game1.CurrentLevel.Grid_Collision[i, j] == 7 || Game1.CurrentLevel.Grid_Collision[i, j] == 8) { whichMove = 48; }

                                if (Position.X > (j * 64) + whichMove)
                                {
                                    if (Game1.CurrentLevel.Grid_Collision[i, j + 1] == 0 || Game1.CurrentLevel.Grid_Collision[i, j + 1] > 14)
                                    {
                                        Velocity.X = 1.5f;
                                    }
                                }
                                if (Position.X < (j * 64) + whichMove)
                                {
                                    if (Game1.CurrentLevel.Grid_Collision[i, j - 1] == 0 
                                        || Game1.CurrentLevel.Grid_Collision[i, j - 1] > 14
                                        || Game1.CurrentLevel.Grid_Collision[i, j - 1] == 6
                                        || Game1.CurrentLevel.Grid_Collision[i, j - 1] == 9
                                        || Game1.CurrentLevel.Grid_Collision[i, j - 1] == 5)
                                    {
                                        Velocity.X = -1.5f;
                                    }
                                }
                            }
                            // Codes 5, 6 and 9 split near the left of the cell: 8 pixels for code
                            // 5, 16 for 6 and 9. Moving right, neighbour codes 3, 7 and 8 also
                            // count as open.
                            if (Game1.CurrentLevel.Grid_Collision[i, j] == 5 || Game1.CurrentLevel.Grid_Collision[i, j] == 6 || Game1.CurrentLevel.Grid_Collision[i, j] == 9)
                            {
                                int whichMove = 8;
                                if (Game1.CurrentLevel.Grid_Collision[i, j] == 6 || Game1.CurrentLevel.Grid_Collision[i, j] == 9) { whichMove = 16; }

                                if (Position.X > (j * 64) + whichMove)
                                {
                                    if (Game1.CurrentLevel.Grid_Collision[i, j + 1] == 0 
                                        || Game1.CurrentLevel.Grid_Collision[i, j + 1] > 14
                                        || Game1.CurrentLevel.Grid_Collision[i, j + 1] == 3
                                        || Game1.CurrentLevel.Grid_Collision[i, j + 1] == 7
                                        || Game1.CurrentLevel.Grid_Collision[i, j + 1] == 8)
                                    {
                                        Velocity.X = 1.5f;
                                        return;
                                    }
                                }
                                if (Position.X < (j * 64) + whichMove)
                                {
                                    if (Game1.CurrentLevel.Grid_Collision[i, j - 1] == 0 || Game1.CurrentLevel.Grid_Collision[i, j - 1] > 14)
                                    {
                                        Velocity.X = -1.5f;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sets OnWall in every case. When dragging, it snaps the dragged object flush against the
        /// player on the facing side, with Y set to 0. Each offset is the sum of both half-extents
        /// (Size×2, half the GetRectangle side), so the boxes touch. Example: facing 1 with player
        /// Size.Z 4 and object Size.Z 8 places the object at Z − 24.
        /// </summary>
        void AdjustDraggedObject()
        {
            OnWall = true;

            if (DraggingObject)
            {
                // Directions 1 and 3 move the object along Z (1 toward smaller Z) and keep its X.
                // Directions 2 and 4 move it along X (2 toward larger X) and keep its Z.
                if (Direction == 1)
                    DraggedObject.Position = new Vector3(DraggedObject.Position.X, 0, Position.Z - (Size.Z * 2) - (DraggedObject.Size.Z * 2));
                if (Direction == 3)
                    DraggedObject.Position = new Vector3(DraggedObject.Position.X, 0, Position.Z + (Size.Z * 2) + (DraggedObject.Size.Z * 2));
                if (Direction == 2)
                    DraggedObject.Position = new Vector3(Position.X + (Size.X * 2) + (DraggedObject.Size.X * 2), 0, DraggedObject.Position.Z);
                if (Direction == 4)
                    DraggedObject.Position = new Vector3(Position.X - (Size.X * 2) - (DraggedObject.Size.X * 2), 0, DraggedObject.Position.Z);
            }
        }
        #endregion
        /// <summary>
        /// Resets the player to a plain idle state: idle animation counters, carried object, laser,
        /// dash, rolls, electrocution, charge, frame queues, locks and animation. DamageMe and
        /// Electrocute call it before applying their own state, so anything set here is overwritten
        /// afterwards.
        /// </summary>
        public void ClearPlayer()
        {
            this.idleCount = 0;
            this.idleFrame = 0;
            this.idleTimer = 0;
            this.idleCount = 0;
            this.idleRow = 0;
            this.idleWait = 0;

            // A carried object is thrown off with a random upward speed and a random heading at
            // speed 4. It is made collidable again, and the reference is cleared so nothing else
            // can throw it twice.
            if (PickedUpObject && PickedObject != null)
            {
                Timer = 0;
                HoldingBomb = false;
                PickedUpObject = false;
                PickedObject.Collidable = true;
                ((PickUpableGeneric)PickedObject).PickedUp = false;
                ((PickUpableGeneric)PickedObject).Stopped = false;
                PickedObject.Velocity.Y = Game1.RandomFloat(500,700,100);
                float heading = Game1.RandomFloat(-314, 314, 100);
                Vector2 V = AngleToVector(heading) * 2 * 2;
                PickedObject.Velocity = new Vector3(V.X, PickedObject.Velocity.Y, V.Y);
                PickedObject = null;
            }

            // Clearing velocity and knockback here stops any in-progress movement. Callers that
            // want knockback must set it after this call.
            this.laserLength = 0;
            this.LaserDelayTimer = 0;
            this.TorchOut = 0;
            this.DashTimer = 0;
            PullingSword = false;
            Velocity = Vector3.Zero;
            DamageVelocity = Vector3.Zero; 

            this.ElectrocuteTimer = 0;
            this.ChargingSword = false;
            FrameOrder.Clear();
            ShadowOrder.Clear();
            this.Rolling = false;
            this.WaterRolling = false;
            this.Frame = 0;
            this.Timer = 0;
            this.LockDirection = false;
            this.LockPosition = false;
            this.SlowPlayer = false;
            this.CurrentAnimation = Animations.Idle;
            this.HoldingBomb = false;

            // A HoldDownTimer of -1 marks both ability buttons and the sword button as not held.
            // The shield check in DamageMe reads this through HoldDownTimer < 80.
            Ability[0].HoldDownTimer = -1;
            Ability[1].HoldDownTimer = -1;
            HoldDownSwordTimer = -1;
             
        }
        /// <summary>
        /// Applies a hit from otherPosition. Blocking, knockback and heart loss only happen when no
        /// invulnerability state is active. force scales the knockback; cantBlock skips the
        /// shield-facing test. showblood sprays blood drops when health is lost.
        /// </summary>
        public void DamageMe(Vector3 otherPosition, int damage = 1, float force = 8.0f, bool cantBlock=false, bool showblood=false)
        {
            // While the bubble shield is up, each hit raises bubbleShieldCount and sets
            // bubbleShieldDamage to 500, but only while that value is below 400 and the count is
            // below 37. An active shield also fails the bubbleShieldTimer < 1 test below, so no
            // health is lost.
            if (this.bubbleShieldTimer > 0 && this.bubbleShieldDamage < 400 && this.bubbleShieldCount < 37)
            {
                this.bubbleShieldCount += 1;
                this.bubbleShieldDamage = 500;
            }

            // Rolling and fishing are cancelled by any hit, even one that ends up ignored.
            // WaterRolling is always cleared.
            if(this.Rolling)
            {
                this.Rolling = false;
                ClearPlayer();
            }
            this.WaterRolling = false;

            if (this.CurrentAnimation == Animations.Fishing)
            {
                ClearPlayer();
            }

            // The ghost, potion and normal cases are exclusive. A hit on a ghost only runs
            // DeGhostMe. While drinking a potion, health drops only when DamageTimer is under 200,
            // with no knockback, blocking or sound.
            if (this.CurrentAnimation == Animations.Ghost)
            {
                DeGhostMe();
            }
            else if (this.CurrentAnimation == Animations.DrinkPotion)
            {
                // Setting DamageTimer to 800 gives the same grace value as a normal hit.
                if (this.Health > 0 && this.DamageTimer<200)
                {
                    this.Health -= damage;
                    this.DamageTimer = 800;
                }
            }
            else if (this.Health > 0 && this.DashTimer == 0 && this.ElectrocuteTimer == 0 && this.DamageTimer < 1 && this.MineCartPre == 0 && this.bubbleShieldTimer < 1 && this.SongTimer < 1 && !DEBUG_INVINCIBLE && !EnteringDoor
                && this.CurrentAnimation != Animations.OverHeadSlash && this.CurrentAnimation != Animations.Teleport && this.CurrentAnimation != Animations.Teleporting && this.CurrentAnimation != Animations.Fall && this.CurrentAnimation != Animations.GetItem && this.CurrentAnimation != Animations.Drowning && !this.RemovePlayerControls)
            {
                // Full hit path: it applies only when every invulnerability source is off,
                // including dash, electrocution, recent damage, mine cart, bubble shield, song and
                // door entry. Protected animations such as the overhead slash, teleports, falling,
                // getting an item and drowning also block it.
                this.idleCount = 0;
                this.idleFrame = 0;
                this.idleTimer = 0;
                this.idleCount = 0;
                this.idleRow = 0;
                this.idleWait = 0;

                this.laserLength = 0;

                // Digging and instrument animations are cancelled outright. Combo tracking is
                // dropped on any accepted hit.
                if (this.CurrentAnimation == Animations.Shoveling || this.CurrentAnimation == Animations.Guitar || this.CurrentAnimation == Animations.Accordian)
                {
                    this.ClearPlayer();
                }

                this.Combo_Times.Clear();
                this.Combo_Timer = 0;

                // A carried object is knocked away from the attacker at speed 4 rather than at a
                // random heading. ClearPlayer then resets the rest of the state before knockback
                // is applied.
                if (PickedUpObject && PickedObject != null)
                {
                    Timer = 0;
                    HoldingBomb = false;
                    PickedUpObject = false;
                    PickedObject.Collidable = false;
                    ((PickUpableGeneric)PickedObject).PickedUp = false;
                    ((PickUpableGeneric)PickedObject).Stopped = false;
                    PickedObject.Velocity.Y = Game1.RandomFloat(500, 700, 100);
                    float heading2 = VectorToAngle(new Vector2(Position.X - otherPosition.X, Position.Z - otherPosition.Z));
                    Vector2 V2 = AngleToVector(heading2) * 4;
                    PickedObject.Velocity = new Vector3(V2.X, PickedObject.Velocity.Y, V2.Y);
                    PickedObject = null;
                    ClearPlayer();
                }

                // Knockback is applied before the block test, so even a blocked hit pushes the
                // player. The push points away from otherPosition and is scaled by force, with Z
                // reduced to 80%, and a vertical hop of force×0.6. Example: an attacker straight
                // toward smaller Z with force 8 gives heading π, DamageVelocity (0,0,6.4) and
                // Velocity.Y 4.8.
                Timer = 0;
                float heading = VectorToAngle(new Vector2(Position.X - otherPosition.X, Position.Z - otherPosition.Z));
                Vector2 V = AngleToVector(heading)*force;
                DamageVelocity = new Vector3(V.X, 0, V.Y*0.8f);
                Velocity.Y = force * 0.6f;
                
                // Zero damage still knocks back but skips blocking, sounds and health loss.
                if (damage > 0)
                {
                    bool makeBounce = false;
                    // Any animation whose name contains "Shield" can block unless cantBlock is
                    // set.
                    if (!cantBlock && this.CurrentAnimation.ToString().Contains("Shield"))
                    {
                        // Adding π turns the heading so it points from the player toward the
                        // attacker, in degrees within 0 to 360. Each facing covers a 140-degree
                        // arc and neighbouring arcs overlap by 50 degrees, so a diagonal hit can
                        // be blocked by either adjacent facing. Example: the attacker toward
                        // smaller Z gives 360, which lies in Direction 1's arc.
                        float angleDegrees = MathHelper.ToDegrees(heading + MathHelper.Pi);
                        if (angleDegrees < 0) { angleDegrees += 360; }
                        if (angleDegrees > 290 || angleDegrees < 70)
                        {
                            if (Direction == 1) {makeBounce = true; }
                        }
                        if (angleDegrees > 20 && angleDegrees < 160)
                        {
                            if (Direction == 2) { makeBounce = true; }
                        }
                        if (angleDegrees > 110 && angleDegrees < 250)
                        {
                            if (Direction == 3) { makeBounce = true; }
                        }
                        if (angleDegrees > 200 && angleDegrees < 340)
                        {
                            if (Direction == 4) { makeBounce = true; }
                        }

                    }
                    // A block needs more than 5 energy. It cuts knockback to 60% and removes the
                    // hop.
                    if (makeBounce && Energy>5)
                    {
                        this.DamageVelocity *= 0.6f;
                        this.Velocity.Y = 0; 
                        
                        // If the shield ability has been held for under 80, the block costs no
                        // energy and plays a different sound. Slot 0 is checked first. With no
                        // shield in either slot, the block costs 5 energy through RemoveEnergy,
                        // which may halve it.
                        bool yesEnergy = true;
                        if(Ability[0] is E_Shield)
                        {
                            if(Ability[0].HoldDownTimer<80)
                                yesEnergy = false;
                        }
                        else if(Ability[1] is E_Shield)
                        {
                            if (Ability[1].HoldDownTimer < 80)
                                yesEnergy = false;
                        }
                        if (!yesEnergy)
                        {
                            Game1.playSoundCue("ding_4");
                            Game1.ControllerShaker.Shake(0.8f, 1000, 0.02f);
                        }
                        else
                        {
                            Game1.playSoundCue("ding");
                            Game1.ControllerShaker.Shake(0.8f, 1000, 0.02f);
                        }
                               
                        if(yesEnergy)
                            RemoveEnergy(5);
                    }
                    else
                    {
                        // Unblocked hit: the shake plays, and song playback timers are cleared so
                        // a hit interrupts an instrument song.
                        Game1.playSoundCue("blank040");
                        Game1.ControllerShaker.Shake(0.8f, 1000, 0.02f);
                        this.SongTimer = 0;
                        this.MusicWait = 0;
                        this.SongStartWait = 0;

                        // When the hit leaves exactly 2 health, the GUI flashes the hearts with a
                        // triple warning sound instead of queuing the per-heart effects. Example:
                        // health 4 and damage 2 takes this branch.
                        if (Health - damage == 2)
                        {
                            Game1.Gui.FlashHeartsStart = 2;
                            Game1.Gui.FlashHeartsTimer = 100;
                            Game1.SControl.playSounds(new List<string>() {"blank044","blank044","blank044" }, new List<int>() {600,600,600 } );
                        }
                        else
                        {
                            // Queues one GUI entry per lost heart index that stays at 0 or above.
                            // Example: health 5 and damage 2 queue 4 and 3. Health 1 and damage 3
                            // queue only 0.
                            for(int i=0;i<damage;i++)
                            {
                                if(Health-(i+1)>-1)
                                {
                                    Game1.Gui.whNumber.Add(Health - (i + 1));
                                    Game1.Gui.whFlashTime.Add(0);
                                }
                            }
                        }

                        // DamageTimer 800 opens the grace window. The main path requires it below
                        // 1, and the re-knockback branch further down reacts while it is between
                        // 100 and 300.
                        Health -= damage;
                        DamageTimer = 800;
                        if (showblood)
                        {
                            for (int i = 0; i < 10; i++)
                                Game1.Particles.Add(new P_Blood(Position, Game1.GetRandomVelocity(2f, 5f, 1f, 4f), new Vector3(2, 0, 2), Color.DarkRed));
                        }
                        // Next(10) returns 0–9, so values 6–9 give a 40% chance of the
                        // knocked-back animation.
                        if (Game1.RandomNumber.Next(10) > 5)
                        {
                            CurrentAnimation = Animations.KnockedBack;
                            Frame = 0;
                            // The starting frame depends on facing: 2 uses frame 2 unflipped, 4
                            // uses frame 2 mirrored, 3 uses frame 4, and any other facing uses
                            // frame 0.
                            if (Direction == 2)
                            {
                                Frame = 2;
                                Se = SpriteEffects.None;
                            }
                            else if (Direction == 4)
                            {
                                Frame = 2;
                                Se = SpriteEffects.FlipHorizontally;
                            }
                            else if (Direction == 3)
                            {
                                Frame = 4;
                            }
                        }
                    }
                }
            }
            else if (this.DamageTimer > 100 && DamageTimer < 300)
            {
                // During the middle of the grace window a new hit does no damage but knocks the
                // player back again. It drops DamageTimer to 100, so this cannot repeat until the
                // main path applies.
                this.Timer = 0;
                DamageTimer = 100;
                float heading = VectorToAngle(new Vector2(Position.X - otherPosition.X, Position.Z - otherPosition.Z));
                Vector2 V = AngleToVector(heading) * force;
                DamageVelocity = new Vector3(V.X, 0, V.Y * 0.8f);
                Velocity.Y = force * 0.6f;
            }

            // Climbing cancels any knockback this call set, so the player stays on the wall.
            if (this.CurrentAnimation == Animations.Climbing)
            {
                DamageVelocity = Vector3.Zero; 
            }

            // Before MainQuestObjective 5 the player cannot drop below 1 health. Later, health is
            // clamped at 0.
            if (Health < 1 && (int)Game1.Globals.MainQuestObjective < 5) { Health = 1; }

            if (Health < 0) { Health = 0; }
            
        }

        /// <summary>
        /// Stuns the player with an electric shock. Its guard is stricter than DamageMe's:
        /// DamageTimer must be below -400, so the 800 value set by a hit keeps it out, and a roll
        /// also prevents it. Unlike DamageMe there is no shield or block test.
        /// </summary>
        internal void Electrocute(int damage = 1)
        {
            // The idle reset, laser reset, instrument cancel and combo reset match DamageMe's hit
            // path.
            if (this.Health > 0 && this.ElectrocuteTimer == 0 && DamageTimer < -400  && !DEBUG_INVINCIBLE && bubbleShieldTimer < 1 && !Rolling && this.CurrentAnimation != Animations.Teleport && this.CurrentAnimation != Animations.Teleporting && this.CurrentAnimation != Animations.Fall && this.CurrentAnimation != Animations.GetItem && this.CurrentAnimation != Animations.Drowning && !this.RemovePlayerControls)
            {
                this.idleCount = 0;
                this.idleFrame = 0;
                this.idleTimer = 0;
                this.idleCount = 0;
                this.idleRow = 0;
                this.idleWait = 0;

                this.laserLength = 0;

                if (this.CurrentAnimation == Animations.Shoveling || this.CurrentAnimation == Animations.Guitar || this.CurrentAnimation == Animations.Accordian)
                {
                    this.ClearPlayer();
                }
                this.Combo_Times.Clear();
                this.Combo_Timer = 0;

                if (PickedUpObject && PickedObject != null)
                {
                    Timer = 0;
                    HoldingBomb = false;
                    PickedUpObject = false;
                    PickedObject.Collidable = true;
                    ((PickUpableGeneric)PickedObject).PickedUp = false;
                    ((PickUpableGeneric)PickedObject).Stopped = false;
                    PickedObject.Velocity.Y = Game1.RandomFloat(500, 700, 100);
                    float heading = Game1.RandomFloat(-314, 314, 100);
                    Vector2 V = AngleToVector(heading) * 2 * 2;
                    PickedObject.Velocity = new Vector3(V.X, PickedObject.Velocity.Y, V.Y);
                    PickedObject = null;
                    ClearPlayer();
                }

                // The hop, four light orbs and four timed sounds play together with a tween. The
                // tween fires a white particle burst four times at 0.2 intervals.
                this.bounce(4.1f, 0.1f, 9); 
                Game1.makeLightOrb(new Vector3(Position.X, Position.Y+12, Position.Z), 10, 0.2f);
                Game1.makeLightOrb(new Vector3(Position.X, Position.Y+12, Position.Z), 10, 0.2f,0.2f);
                Game1.makeLightOrb(new Vector3(Position.X, Position.Y + 12, Position.Z), 10, 0.2f,0.4f);
                Game1.makeLightOrb(new Vector3(Position.X, Position.Y + 12, Position.Z), 10, 0.2f, 0.6f);
                
                Game1.SControl.playSounds(new List<string>() {"blank123","blank123","blank123","blank123" }, new List<int>() { 0,200,200,200 } );
                this.tweener.Timer(0.2f, 0).OnBegin(
                    delegate { Game1.makeParticleExplosion(new Vector3(Position.X, Position.Y + 12, Position.Z), Color.White, 10, 10, 0.25f); }).Repeat(4);

                // ClearPlayer must run before the animation and timer are set, because it resets
                // ElectrocuteTimer to 0 and the animation to idle. Once set to 800,
                // ElectrocuteTimer blocks DamageMe's hit path and drives the flicker in
                // Draw_Lights.
                ClearPlayer();
                this.CurrentAnimation = Animations.Electrocute;
                ElectrocuteTimer = 800;
                DamageVelocity = Vector3.Zero;
                Velocity = Vector3.Zero;
                Health -= damage; 
            }
        }
        
        /// <summary>
        /// The cost is halved while ReduceMagicCostTimer runs, and EnergyWait is set to 500 on
        /// every call. EnergySubtraction takes the truncated cost only when it is at least 1.
        /// Example: a cost of 5 halved gives Energy −2.5 and EnergySubtraction 2, while a cost of 1
        /// halved (0.5) leaves EnergySubtraction unchanged.
        /// </summary>
        internal void RemoveEnergy(float p)
        {
            if(this.ReduceMagicCostTimer>0)
            {
                p /= 2;
            }
            this.EnergyWait = 500;
            this.Energy -= p;
            if (p >= 1.0f)
            {
                this.EnergySubtraction = (int)p;
            }
        }

        /// <summary>
        /// Applies a signed gold change, updates the spending stat, and shows a GUI ticker with the
        /// new total.
        /// </summary>
        internal void ChangeGoldAmount(int p)
        {
            this.Gold += p;
            // Gold never goes negative, and any excess loss is discarded.
            if (Gold < 0) { Gold = 0; }

            // Spending adds the full amount of p to the running total, capped at 3000, which is
            // reported as a stat.
            if (p < 0)
            {
                Game1.Globals.achieve_totalGoldSpent += (p*-1);
                if (Game1.Globals.achieve_totalGoldSpent > 3000) { Game1.Globals.achieve_totalGoldSpent = 3000; }
                Game1.Achievementer.AchieveStat("STAT_GOLD_SPENT", Game1.Globals.achieve_totalGoldSpent);
            }
            // Changes of 2 or less in size skip the coin sound and count-down display. Above 100
            // in size, the display steps by 5 instead of 1. Example: p −150 steps by 5, and p 2
            // only updates the ticker.
            if (p > 2 || p < -2)
            {
                Game1.playSoundCue("coin");
                Game1.Gui.SubtractGold = p;
                Game1.Gui.SubtractGoldAmount = 1;
                if (Game1.Gui.SubtractGold > 100 || Game1.Gui.SubtractGold < -100)
                {
                    Game1.Gui.SubtractGoldAmount = 5;
                }
            }
            Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.GoldCoin, Gold);
        }
    }
}
