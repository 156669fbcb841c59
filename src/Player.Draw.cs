/*
 * Draws the player each frame by picking one body sprite from the player sheet through a chain of
 * states, then layering extra sprites around it. First it works out a shared sort depth, which is
 * held just under Game1.BAD_Z while entering some door types. It also picks a sword-sheet row and
 * column. Shield orbs, the laser and the bubble shield come next, whatever the body state. Puppet
 * mode, mine cart, sword pulling, dying and riding each replace the normal path; otherwise timers
 * and CurrentAnimation pick the body frame, followed by teleport, ripple, grass and shadow
 * overlays. Screen position is (X, Z − Y), so Y lifts sprites while shadows stay at (X, Z); some
 * branches also write Se, Frame and Row back onto the player.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Steamworks;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
namespace BlossomTales2
{
    public partial class Player:Entity
    {
        /// <summary>
        /// Every sprite passes an explicit layer depth built from Position.Z, and the pieces that
        /// belong together (sword, shadow, torch, ripple, shield) are kept in a set order by small
        /// offsets from the body's depth.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Body alpha; the mount, potion, climbing and sword overlays draw with plain
            // Color.White and so ignore it.
            float a = Alpha;
            // Base body depth: the ground coordinate Z plus 7; most overlays below sit at small
            // offsets from this value.
            float depth = Position.Z + 7f;
            // While going through a door and not in water, fade types 0 and 2 swap the Z-based
            // depth for a fixed value, so the body stops sorting by position during the
            // transition.
            if (EnteringDoor && !InWater)
            {
                if (Game1.FadeNewDoorType == 0 || Game1.FadeNewDoorType == 2)
                {
                    // The shadow code later uses BAD_Z − 0.046 for doors and clamps at BAD_Z −
                    // 0.047, so body, door shadow and clamped shadow keep the order −0.045 >
                    // −0.046 > −0.047.
                    depth = Game1.BAD_Z - 0.045f;
                }
            }

            // Row of 64-pixel sword blocks used by the sword overlays: level 1 gives row 4 (y =
            // 256), level 3 gives row 6 (y = 384), and any other level gives row 0.
            int swordChargeFrame = 0;
            if (SwordLevel == 1)
                swordChargeFrame = 4;
            if (SwordLevel == 3)
                swordChargeFrame = 6;
            // Depth offset for the held sword: +0.21 normally and −0.21 for Direction 1, which
            // moves the sword to the other side of the body in sort order.
            float swordOffset = 0.21f;
            if (Direction == 1)
                swordOffset = -0.21f;

            // Sword column for the charging pose: Direction 2 gives 1, 3 gives 7, 4 gives 5, and 1
            // or any other value keeps 3; the column times 64 is added to x = 1536, so Direction 3
            // reads x = 1984.
            int sc = 3;
            if (Direction == 2)
                sc = 1;
            else if (Direction == 3)
            {
                sc = 7;
            }
            if (Direction == 4)
                sc = 5;
            // Shield orbs draw themselves on every frame, before and apart from whichever body
            // branch runs below.
            for (int i = 0; i < shieldOrbs.Count; i++)
            {
                shieldOrbs[i].Draw(spriteBatch);
            }
            // The beam is drawn while doLaserTimer is positive, from the player position minus
            // laserOffset and turned by laserRotation.
            if (doLaserTimer > 0)
            {
                // Depth offset 11 normally and 4 for Direction 1; a rotation past ±π/2 adds 500,
                // putting the beam far beyond the body's offset of 7.
                int laserDepth = 11;
                if (Direction == 1)
                    laserDepth = 4;
                if (laserRotation < -Math.PI / 2f || laserRotation > Math.PI / 2f)
                    laserDepth += 500;
                Console.WriteLine(laserRotation.ToString());

                // In this one level the beam source rows move 14 pixels down, so a second set of
                // beam graphics in the tileset is used.
                int optionalstuff = 0;
                if (Game1.LevelName == "castle-minotaurThrone.tmx")
                    optionalstuff = 14;
                // Beam strip: a 12×1 slice scaled vertically by laserLength and horizontally by 3
                // + laserWidth, with origin (6, 1) so it grows away from the player along the
                // rotation; it sits 1 below the cap's depth.
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(874, 266+ optionalstuff, 12, 1), Color.White, laserRotation, new Vector2(6, 1), new Vector2(3f + laserWidth, laserLength), SpriteEffects.None, Position.Z + laserDepth - 1f + Zdepth);

                // Cap: a 12×4 piece turned a further π so it faces the opposite way from the
                // strip, drawn at the same point.
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(874, 262 + optionalstuff, 12, 4), Color.White, laserRotation + (float)Math.PI, new Vector2(6, 4), new Vector2(3f + laserWidth, 4), SpriteEffects.None, Position.Z + laserDepth + Zdepth);


                // Impact sprite at laserEnd only once the beam has reached its target length
                // desLL; its scale is 3 + 2 × laserWidth, so a width of 0.5 gives 4.
                if (laserLength >= desLL)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)laserEnd.X, (int)laserEnd.Y), new Rectangle(858, 262, 16, 16), Color.White, 0, new Vector2(8, 8), 3f + laserWidth * 2f, SpriteEffects.None, Position.Z + laserDepth + Zdepth + 1f);
                }
            }
            // Bubble shield, shown while shieldScale is positive, centred 20 pixels above the
            // lifted body at depth + 4.
            if (shieldScale > 0f)
            {
                // bubbleShieldDamage strictly inside (0,100), (200,300) or (400,500) picks the
                // frame at y = 288; 0, 100–200, 300–400 and 500 or more pick y = 256.
                if ((bubbleShieldDamage > 0 && bubbleShieldDamage < 100) || (bubbleShieldDamage > 200 && bubbleShieldDamage < 300) || (bubbleShieldDamage > 400 && bubbleShieldDamage < 500))
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y - 20), new Rectangle(1440, 288, 32, 32), Color.White * shieldAlpha, 0, new Vector2(16, 16), shieldScale, Se, depth + 4f);
                else
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y - 20), new Rectangle(1440, 256, 32, 32), Color.White * shieldAlpha, 0, new Vector2(16, 16), shieldScale, Se, depth + 4f);
            }
            // Puppet mode draws the frame set directly by PuppetFrame and PuppetRow, skipping all
            // the animation logic below, plus an optional sword and a shadow.
            if (PuppetMode)
            {
                spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z-(int)Position.Y), new Rectangle(PuppetFrame * 32, PuppetRow * 32, 32, 32), Color.White * a, 0, new Vector2(16, 22), Scale, Se, depth);
                // PuppetSwordFrame −1 means no sword; frames 2–4 put the sword 0.2 below the body
                // depth and the rest 0.2 above, the same rule as the RoundHouse branch.
                if (PuppetSwordFrame > -1)
                {
                    float swordDepthOffset = 0.2f;
                    if (PuppetSwordFrame == 3 || PuppetSwordFrame == 2 || PuppetSwordFrame == 4)
                        swordDepthOffset = -0.2f;
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(1536 + PuppetSwordFrame * 64, swordChargeFrame * 64, 64, 64), Color.White, 0, new Vector2(32, 38), Scale, SpriteEffects.None, depth + swordDepthOffset);

                }
                // Shadow depth is 70 below the body, clamped so it never goes under BAD_Z − 0.047,
                // and pinned to BAD_Z − 0.046 while entering a door.
                float shadowDepth = depth - 1f * 70f;
                if (shadowDepth < Game1.BAD_Z - 0.047f)
                    shadowDepth = Game1.BAD_Z - 0.047f;
                if (EnteringDoor)
                    shadowDepth = Game1.BAD_Z - 0.046f;
                // The shadow is drawn at (X, Z) without subtracting Y, so it stays on the ground
                // while the body is lifted; it is black at 30% opacity.
                spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(1008, 0, 16, 16), new Color(0, 0.0f, 0f) * 0.3f, 0f, new Vector2(8f, 8f), Scale, Se, shadowDepth);


            }
            else if (InMineCart)
            {
                
                // Mine cart frames take their column from Direction (x = 768 + 32 × Direction) and
                // their row from Frame (y = 320 + 32 × Frame), so here Frame runs down the sheet;
                // no height offset is applied.
                spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(768 + Direction * 32, 320 + Frame * 32, 32, 32), Color.White * a, 0, new Vector2(16, 25), Scale, Se, depth);
            }
            else if (PullingSword)
            {
                // Sword-pulling pose on row y = 256 with Frame as the column; it also ignores
                // height Y.
                spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(Frame * 32, 256, 32, 32), Color.White * a, 0, new Vector2(16, 22), Scale, Se, depth);
            }
            else if (CurrentAnimation == Player.Animations.Die)
            {
                // Dying is tested before riding, so a player who dies while mounted shows this
                // pose, not the mount; the row is 480 plus DamageHeight.
                spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(160 + Frame * 32, 480 + DamageHeight, 32, 32), Color.White * a, 0, new Vector2(16, 22), Scale, Se, depth);

            }
            else if (RidingHorse)
            {
                // Mount row: 192 by default or 96 with ChosePig, then Horse_Side adds 32,
                // Horse_Down 64 and Horse_Idle 96 (192 with the pig). For example, pig with
                // Horse_Idle gives 96 + 96 + 96 = 288, and the default mount with Horse_Side gives
                // 224.
                int rowY = 3 * 64;
                if (ChosePig)
                    rowY = 96;
                if (CurrentAnimation == Player.Animations.Horse_Side)
                    rowY += 32;
                if (CurrentAnimation == Player.Animations.Horse_Down)
                    rowY += 64;
                if (CurrentAnimation == Player.Animations.Horse_Idle)
                {
                    rowY += 96;
                    if (ChosePig)
                        rowY += 96;
                }
                // The mount frame uses HorseFrame instead of Frame, ignores Alpha and sorts at
                // Position.Z + Zdepth, not the door-adjusted depth; origin y 27 draws it 5 pixels
                // higher than the usual 22.
                spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(1024 + HorseFrame * 32, DamageHeight + rowY, 32, 32), Color.White, 0, new Vector2(16, 27), Scale, Se, Position.Z + Zdepth);
            }
            else
            {
                // Only one body branch below runs, and the first condition that matches wins, so
                // their order matters: fishing beats ButtFallTimer, which beats DashTimer, and so
                // on.
                if (CurrentAnimation == Player.Animations.Fishing)
                {
                    // Fishing uses 40×40 frames from y = 128: Direction 2 or 4 adds 40 to the row,
                    // Direction 3 adds 80, and any other direction adds 0.
                    int rowY = 0;
                    if (Direction == 2 || Direction == 4)
                        rowY += 40;
                    else if (Direction == 3)
                        rowY += 80;
                    int column = Frame;
                    // Frame 7 is drawn from column 11 unless LureBigThrow is set; column 11 reads
                    // x = 544 + 440 = 984.
                    if (column == 7 && !LureBigThrow)
                        column = 11;
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(544 + column * 40, (int)(128f + rowY), 40, 40), Color.White * a, 0, new Vector2(20, 25), Scale, Se, depth);
                    // From frame 7 on, the lure is drawn unless LureState is 3, at its own lifted
                    // point (LurePosition.X, LurePosition.Z − LurePosition.Y).
                    if (Frame > 6 && LureState != 3)
                    {
                        spriteBatch.Draw(Game1.playersprite, new Vector2((int)LurePosition.X, (int)LurePosition.Z - (int)LurePosition.Y), new Rectangle(988 + lureFrame * 9, 65, 9, 8), Color.White, 0, new Vector2(5, 3), Scale, SpriteEffects.None, LurePosition.Z + 8.43f);
                        // The lure gets a shadow only when it is more than 2 above the ground; the
                        // shadow is part of the same lure frame, tinted black at 30%, with a depth
                        // just under the lure.
                        if (LurePosition.Y > 2f)
                            spriteBatch.Draw(Game1.playersprite, new Vector2((int)LurePosition.X, (int)LurePosition.Z), new Rectangle(988 + lureFrame * 9, 67, 9, 5), Color.Black * 0.3f, 0, new Vector2(5, 0), Scale, SpriteEffects.None, LurePosition.Z + 8.42f);
                        // LureState 5 shows the catch picked by fishingIngredient from a 20-pixel
                        // tile column (x = 20 × index) at 4× scale; for Direction 4 it is mirrored
                        // and shifted 50 pixels left.
                        if (LureState == 5)
                        {
                            if (Direction == 4)
                                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)LurePosition.X - 50, (int)LurePosition.Z - (int)LurePosition.Y), new Rectangle((int)fishingIngredient * 20, 624, 20, 20), Color.White, 0, new Vector2(4, 10), 4f, SpriteEffects.FlipHorizontally, LurePosition.Z + 0.45f);
                            else
                                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)LurePosition.X, (int)LurePosition.Z - (int)LurePosition.Y), new Rectangle((int)fishingIngredient * 20, 624, 20, 20), Color.White, 0, new Vector2(4, 10), 4f, SpriteEffects.None, LurePosition.Z + 0.45f);
                        }
                    }
                    // After frame 7 the line is drawn as one 3×4 segment per RopePositions entry,
                    // each turned by the RopeRotations entry at the same index, so RopeRotations
                    // needs at least as many items. The i/1000 term gives each segment its own
                    // depth just under the body.
                    if (Frame > 7)
                    {
                        for (int i = 0; i < RopePositions.Count; i++)
                            spriteBatch.Draw(Game1.square, new Vector2((int)RopePositions[i].X, (int)RopePositions[i].Y), new Rectangle(0, 0, 3, 4), Color.White, RopeRotations[i], new Vector2(2, 0), 1, Se, depth - 1f + i / 1000f);
                    }
                }
                else if (ButtFallTimer > 0)
                {
                    // ButtFallTimer pose: a single fixed frame, column 0 of row 32 plus
                    // DamageHeight.
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(0, DamageHeight + 32, 32, 32), Color.White * a, 0, new Vector2(16, 22), Scale, Se, depth);
                }
                else if (DashTimer > 0)
                {
                    // Dash writes Se, Frame and Row onto the player, so these values remain after
                    // Draw until other code sets them again. Direction 4 reuses Direction 2's row
                    // mirrored, Direction 1 uses row 2, and any other direction uses row 0.
                    Se = SpriteEffects.None;
                    Frame = 0;
                    // SwordLevel 3 selects the second 64-pixel dash column.
                    if (SwordLevel == 3)
                        Frame = 1;
                    Row = 0;
                    if (Direction == 1)
                        Row = 2;
                    if (Direction == 2)
                        Row = 1;
                    if (Direction == 4)
                    {
                        Se = SpriteEffects.FlipHorizontally;
                        Row = 1;
                    }
                    // Dash frames are 64×55, starting at (1888, 699), with Row stepping 55 pixels.
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(1888 + Frame * 64, 699 + Row * 55, 64, 55), Color.White * a, 0, new Vector2(32, 32), Scale, Se, depth);
                    // Three afterimages trail the body at −2, −4 and −6 times DamageVelocity, with
                    // 0.6, 0.4 and 0.2 of the body alpha and depths stepping down by 0.01. A
                    // velocity X of 5 puts them 10, 20 and 30 pixels behind.
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X + (int)(DamageVelocity.X * -2f), (int)Position.Z + (int)(DamageVelocity.Z * -2f)), new Rectangle(1888 + Frame * 64, 699 + Row * 55, 64, 55), Color.White * a * 0.6f, 0, new Vector2(32, 32), Scale, Se, depth - 0.01f);
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X + (int)(DamageVelocity.X * -4f), (int)Position.Z + (int)(DamageVelocity.Z * -4f)), new Rectangle(1888 + Frame * 64, 699 + Row * 55, 64, 55), Color.White * a * 0.4f, 0, new Vector2(32, 32), Scale, Se, depth - 0.02f);
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X + (int)(DamageVelocity.X * -6f), (int)Position.Z + (int)(DamageVelocity.Z * -6f)), new Rectangle(1888 + Frame * 64, 699 + Row * 55, 64, 55), Color.White * a * 0.2f, 0, new Vector2(32, 32), Scale, Se, depth - 0.03f);

                }
                else if (Grappling > 0)
                {
                    // Grappling frame: Direction 1 reads y = 128, Direction 3 y = 64, and any
                    // other direction y = 96, each plus DamageHeight.
                    Rectangle grapplingFrame;
                    if (Direction == 1)
                        grapplingFrame = new Rectangle(0, DamageHeight + 128, 32, 32);
                    else if (Direction == 3)
                        grapplingFrame = new Rectangle(0, DamageHeight + 128 - 64, 32, 32);
                    else
                        grapplingFrame = new Rectangle(0, DamageHeight + 128 - 32, 32, 32);
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), grapplingFrame, Color.White * a, 0, new Vector2(16, 22), Scale, Se, depth);
                }
                else if (stoneTimer > 0)
                {
                    // Stone pose row: Directions 2 and 4 share row 1, Direction 3 uses row 2, and
                    // any other uses row 0; it is drawn at (X, Z), so height Y is ignored.
                    int sheetRow = 0;
                    if (Direction == 2)
                        sheetRow = 1;
                    else if (Direction == 3)
                        sheetRow = 2;
                    else if (Direction == 4)
                        sheetRow = 1;
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(128, 128 + sheetRow * 32, 32, 32), Color.White * a,0, new Vector2(16, 22), Scale, Se, depth);
                }
                else if (CurrentAnimation == Player.Animations.Ghost)
                {
                    // Same direction-to-row mapping as the stone pose, but lifted by ghostY
                    // instead of Position.Y and drawn at 60% opacity.
                    int sheetRow = 0;
                    if (Direction == 1)
                        sheetRow = 0;
                    if (Direction == 2)
                        sheetRow = 1;
                    if (Direction == 3)
                        sheetRow = 2;
                    if (Direction == 4)
                        sheetRow = 1;
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)ghostY), new Rectangle(128, 32 + sheetRow * 32, 32, 32), Color.White * a * 0.6f, 0, new Vector2(16, 22), Scale, Se, depth);
                    // A 10×4 animated strip at the same point, with Frame choosing x = 907 + 10 ×
                    // Frame.
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)ghostY), new Rectangle(907 + Frame * 10, 66, 10, 4), Color.White * a * 0.6f, 0, new Vector2(5, 0), Scale, Se, depth);
                    // The ground mark at (X, Z) uses a fixed depth of 5.517, not the body's depth,
                    // at 20% opacity.
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(1008, 16, 16, 8), Color.White * 0.2f, 0, new Vector2(8, 2), Scale, Se, 5.517f);
                }
                else if (CurrentAnimation == Player.Animations.RoundHouse)
                {
                    // The RoundHouse body is never mirrored and takes its column from Frame on row
                    // 96 plus DamageHeight, starting at x = 160.
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(160 + Frame * 32, DamageHeight + 96, 32, 32), Color.White * a, 0, new Vector2(16, 22), Scale, SpriteEffects.None, depth);
                    // Frames 2–4 sort the sword 0.2 below the body and the rest 0.2 above, so the
                    // blade swaps sides of the body partway through the swing.
                    float swordDepthOffset = 0.2f;
                    if (Frame == 3 || Frame == 2 || Frame == 4)
                        swordDepthOffset = -0.2f;
                    // The sword overlay is 64×64 with origin (32, 38), its column taken from Frame
                    // and its row from swordChargeFrame; Frame 2 at SwordLevel 3 reads (1664,
                    // 384).
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(1536 + Frame * 64, swordChargeFrame * 64, 64, 64), Color.White, 0, new Vector2(32, 38), Scale, SpriteEffects.None, depth + swordDepthOffset);

                    // Charge glow from row y = 128, placed 0.1 beyond the sword's depth, only
                    // while charging with the charge sword.
                    if (ChargingSword && HasChargeSword)
                        spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(1536 + Frame * 64, 128, 64, 64), Color.White, 0, new Vector2(32, 38), Scale, SpriteEffects.None, depth + swordDepthOffset + 0.1f);

                    // ShadowFrame −1 turns off the swing trail; any other value is the trail's
                    // column.
                    if (ShadowFrame > -1)
                    {

                        Color color = Color.White;
                        // While charging, the trail comes from row y = 192 at 80% white, scaled
                        // 0.2 smaller than the body.
                        if (ChargingSword && HasChargeSword)
                            spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(1536 + ShadowFrame * 64, 192, 64, 64), color * 0.8f, 0, new Vector2(32, 38), Scale - 0.2f, SpriteEffects.None, depth + swordDepthOffset - 0.1f);
                        else
                        {
                            // If not charging, the trail is tinted: SwordLevel 1 gives a brown RGB
                            // (94, 60, 27) and FireRageTimer replaces that with red. backswing
                            // moves the trail row from y = 64 to 320, and SwordLevel 3 adds 1.3 to
                            // the scale.
                            if (SwordLevel == 1)
                                color = new Color(94, 60, 27);
                            if (FireRageTimer > 0)
                                color = Color.Red;
                            int trailY = 64;
                            if (backswing)
                                trailY = 320;
                            float add = 0f;
                            if (SwordLevel == 3)
                                add = 1.3f;

                            spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(1536 + ShadowFrame * 64, trailY, 64, 64), color, 0, new Vector2(32, 38), Scale + add, SpriteEffects.None, depth + swordDepthOffset - 0.1f);


                        }
                    }
                }
                else if (CurrentAnimation == Player.Animations.Teleporting)
                {
                    // RexTeleport_State 3 moves the row down 48 pixels; the 32×48 frame is taller
                    // than usual, so the origin y is 29.
                    int yytoo = 0;
                    if (RexTeleport_State == 3)
                        yytoo = 3 * 16;
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(544 + Frame * 32, DamageHeight + yytoo, 32, 48), Color.White * a, 0, new Vector2(16, 29), Scale, SpriteEffects.None, depth);

                }
                else if (CurrentAnimation == Player.Animations.DrinkPotion)
                {
                    // Potion frames ignore Alpha and are never mirrored.
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(704 + Frame * 32, DamageHeight + 448, 32, 32), Color.White, 0, new Vector2(16, 22), Scale, SpriteEffects.None, depth);
                    // For frames 1–5, a potion icon is drawn at an offset of (+32, −40); its
                    // column is Frame − 1 and its row is (PotionType − 13) × 20 from y = 32, so
                    // enum value 14 reads y = 52. Jar_Health gets no icon.
                    if (Frame > 0 && Frame < 6 && PotionType != EquipableItem.ItemList.Jar_Health)
                        spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y) + new Vector2(32, -40), new Rectangle(1456 + (Frame - 1) * 16, 32 + ((int)PotionType - 13) * 20, 16, 20), Color.White, 0, new Vector2(8, 8f), Scale, SpriteEffects.None, depth + 0.01f);

                }
                else if (CurrentAnimation == Player.Animations.Climbing)
                {
                    // Climbing row at y = 96 + DamageHeight from x = 544; it ignores Alpha and
                    // mirroring.
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(544 + Frame * 32, DamageHeight + 96, 32, 32), Color.White, 0, new Vector2(16, 22), Scale, SpriteEffects.None, depth);

                }
                else if (idleTimer > idleWait)
                {
                    // Once idleTimer passes idleWait, the idle animation replaces every animation
                    // tested after this point; idleFrame and idleRow pick from the block at (992,
                    // 320 + DamageHeight).
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(992 + idleFrame * 32, DamageHeight + 320 + idleRow * 32, 32, 32), Color.White * a, 0, new Vector2(16, 22), Scale, SpriteEffects.None, depth);
                }
                else if (CurrentAnimation == 0)
                {

                    // Animation 0 with a torch out: the torch sits at a fixed offset for each
                    // direction, and only Direction 3 puts it above the body's depth.
                    if (TorchOut > 0)
                    {
                        if (Direction == 1)
                        {
                            spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X - 16, (int)Position.Z - (int)Position.Y - 40), new Rectangle(1504, 0, 32, 32), Color.White * a, 0, new Vector2(16, 16), Scale, Se, depth - 0.01f);
                        }
                        else if (Direction == 3)
                        {
                            spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X + 16, (int)Position.Z - (int)Position.Y), new Rectangle(1504, 0, 32, 32), Color.White * a, 0, new Vector2(16, 16), Scale, Se, depth + 0.01f);
                        }
                        else if (Direction == 2)
                        {
                            spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X + 32, (int)Position.Z - (int)Position.Y - 24), new Rectangle(1504, 0, 32, 32), Color.White * a, 0, new Vector2(16, 16), Scale, Se, depth - 0.01f);
                        }
                        else if (Direction == 4)
                        {
                            spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X - 32, (int)Position.Z - (int)Position.Y - 24), new Rectangle(1504, 0, 32, 32), Color.White * a, 0, new Vector2(16, 16), Scale, Se, depth - 0.01f);
                        }
                    }
                    // Standing frame: the column comes from Direction − 1 and the row from
                    // CurrentAnimation × 32, which is 0 in this branch; Direction 3 reads x = 64.
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle((Direction - 1) * 32, DamageHeight + (int)CurrentAnimation * 32, 32, 32), Color.White * a, 0, new Vector2(16, 22), Scale, Se, depth);

                }
                else if (CurrentAnimation == Player.Animations.UseItem)
                {
                    // UseItem has one frame per direction, starting at x = 544 on row 448.
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(544 + (Direction - 1) * 32, DamageHeight + 448, 32, 32), Color.White * a, 0, new Vector2(16, 22), Scale, Se, depth);
                }
                else if (CurrentAnimation == Player.Animations.Fall)
                {
                    // Only Fall frames 0–3 are drawn; from frame 4 on the body disappears, and the
                    // ground shadow below is skipped for Fall as well.
                    if (Frame < 4)
                        spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(544 + Frame * 32, DamageHeight + 416, 32, 32), Color.White * a, 0, new Vector2(16, 22), Scale, Se, depth);
                }
                else if (CurrentAnimation == Player.Animations.Drowning)
                {
                    // The drowning row at y = 480 does not add DamageHeight.
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(352 + Frame * 32, 480, 32, 32), Color.White * a, 0, new Vector2(16, 22), Scale, Se, depth);

                }
                else if (CurrentAnimation == Player.Animations.Shoveling)
                {
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(704 + Frame * 32, DamageHeight + 480, 32, 32), Color.White * a, 0, new Vector2(16, 22), Scale, Se, depth);

                }
                else if (CurrentAnimation == Player.Animations.OverHeadSlash)
                {
                    // OverHeadSlash reads Row, a field the dash branch also writes, for both body
                    // and sword; the sword sits at depth + 1 and comes from row 640 at SwordLevel
                    // 3 or 832 otherwise, plus Row × 64.
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(1024 + Frame * 32, DamageHeight + Row * 32, 32, 32), Color.White * a, 0, new Vector2(16, 23), Scale, Se, depth);


                    if (SwordLevel == 3)
                        spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(1440 + Frame * 64, DamageHeight + 640 + Row * 64, 64, 64), Color.White * a, 0, new Vector2(32, 40), Scale, Se, depth + 1f);
                    else
                        spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(1440 + Frame * 64, DamageHeight + 832 + Row * 64, 64, 64), Color.White * a, 0, new Vector2(32, 40), Scale, Se, depth + 1f);
                }
                else if (CurrentAnimation == Player.Animations.Jump_Down || CurrentAnimation == Player.Animations.Jump_Side || CurrentAnimation == Player.Animations.Jump_Up)
                {
                    // Jump rows: Jump_Side 160, Jump_Down 128, Jump_Up 192; origin y 27 draws the
                    // sprite 5 pixels higher than the usual 22.
                    int rowY = 160;
                    if (CurrentAnimation == Player.Animations.Jump_Down)
                        rowY -= 32;
                    else if (CurrentAnimation == Player.Animations.Jump_Up)
                        rowY += 32;
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(160 + Frame * 32, rowY + DamageHeight, 32, 32), Color.White * a, 0, new Vector2(16, 27), Scale, Se, depth);

                }
                else if (CurrentAnimation == Player.Animations.Jump2_Down || CurrentAnimation == Player.Animations.Jump2_Side || CurrentAnimation == Player.Animations.Jump2_Up)
                {
                    // The second jump set uses the same rows but always column 0, ignoring Frame,
                    // with the standard origin.
                    int rowY = 160;
                    if (CurrentAnimation == Player.Animations.Jump2_Down)
                        rowY -= 32;
                    else if (CurrentAnimation == Player.Animations.Jump2_Up)
                        rowY += 32;
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(160, rowY + DamageHeight, 32, 32), Color.White * a, 0, new Vector2(16, 22), Scale, Se, depth);

                }
                else if (CurrentAnimation == Player.Animations.Guitar)
                {
                    // Guitar and accordion both use row 96 plus DamageHeight, starting at x = 416
                    // and x = 736.
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(416 + Frame * 32, 96+ DamageHeight, 32, 32), Color.White * a, 0, new Vector2(16, 22), Scale, Se, depth);

                }
                else if (CurrentAnimation == Player.Animations.Accordian)
                {
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(736 + Frame * 32, 96 + DamageHeight, 32, 32), Color.White * a, 0, new Vector2(16, 22), Scale, Se, depth);

                }
                else if (CurrentAnimation.ToString().Contains("Swim_"))
                {
                    // Any animation whose enum name contains "Swim_" ends up here; Swim_Down uses
                    // row 0, Swim_Up row 64, and any other swim value row 32.
                    int rowY = 32;
                    if (CurrentAnimation == Player.Animations.Swim_Down)
                        rowY -= 32;
                    if (CurrentAnimation == Player.Animations.Swim_Up)
                        rowY += 32;
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(416+ Frame * 32, rowY + DamageHeight, 32, 32), Color.White * a, 0, new Vector2(16, 22), Scale, Se, depth);

                }else
                if (CurrentAnimation == Player.Animations.PetDog)
                {
                    // PetDog frames run along row 160 from x = 416.
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(416 + Frame * 32, DamageHeight + 160, 32, 32), Color.White * a, 0, new Vector2(16, 22), Scale, Se, depth);
                }
                else if (Rolling)
                {
                    // Rolling uses the general animation-to-block mapping but adds a vertical bob.
                    Point point = new Point(0, (int)CurrentAnimation * 32);
                    // This maps the animation index to a sheet block. Above 38, x is 800 and
                    // y = 256 + (n - 39)*32. From 32 to 38, x is 544 and y =
                    // 256 + (n - 32)*32. From 16 to 31, x is 160 and y = (n - 16)*32. Otherwise x
                    // is 0 and y = n*32. Example: n=20 gives (160,128).
                    if ((int)CurrentAnimation > 38)
                        point = new Point(800, 256 + ((int)CurrentAnimation - 38 - 1) * 32);
                    else if ((int)CurrentAnimation > 31)
                        point = new Point(544, 256 + ((int)CurrentAnimation - 31 - 1) * 32);
                    else if ((int)CurrentAnimation > 15)
                        point = new Point(160, ((int)CurrentAnimation - 15 - 1) * 32);
                    // Screen-y bob: frames 1 and 4 move the sprite down 8, frames 2 and 3 down 16,
                    // and any other frame 0, giving 0, 8, 16, 16, 8 over frames 0–4.
                    int rollBob = 0;
                    if (Frame == 1 || Frame == 4)
                        rollBob = 8;
                    if (Frame == 2 || Frame == 3)
                        rollBob = 16;
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y + rollBob), new Rectangle(point.X + Frame * 32, point.Y + DamageHeight, 32, 32), Color.White * a, 0, new Vector2(16, 22), Scale, Se, depth);
                }
                else
                {
                    // Same index-to-block mapping as the rolling branch; CurrentAnimation 35 gives
                    // (544, 352), since 256 + (35 − 31 − 1) × 32 = 352.
                    Point point = new Point(0, (int)CurrentAnimation * 32);
                    if ((int)CurrentAnimation > 38)
                        point = new Point(800, 256 + ((int)CurrentAnimation - 38 - 1) * 32);
                    else if ((int)CurrentAnimation > 31)
                        point = new Point(544, 256 + ((int)CurrentAnimation - 31 - 1) * 32);
                    else if ((int)CurrentAnimation > 15)
                        point = new Point(160, ((int)CurrentAnimation - 15 - 1) * 32);
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(point.X + Frame * 32, point.Y + DamageHeight, 32, 32), Color.White * a, 0, new Vector2(16, 22), Scale, Se, depth);
                    // Shield row shift: level 1 adds 96, level 3 adds 192, and any other level
                    // adds 0.
                    int yyy = 0;
                    if (ShieldLevel == 1)
                        yyy += 6 * 16;
                    if (ShieldLevel == 3)
                        yyy += 12 * 16;
                    // The shield overlay lies 1294 pixels right of and 160 below the body frame;
                    // Shield_Up draws it 0.1 under the body depth, while Shield_Down and
                    // Shield_Side draw it 0.1 above.
                    if (CurrentAnimation == Player.Animations.Shield_Up)
                    {
                        spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(point.X + Frame * 32 + 1294, point.Y + DamageHeight + 10 * 16 + yyy, 32, 32), Color.White * a, 0, new Vector2(16, 22), Scale, Se, depth - 0.1f);

                    }
                    else if (CurrentAnimation == Player.Animations.Shield_Down || CurrentAnimation == Player.Animations.Shield_Side)
                    {
                        spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(point.X + Frame * 32 + 1294, point.Y + DamageHeight + 10 * 16 + yyy, 32, 32), Color.White * a, 0, new Vector2(16, 22), Scale, Se, depth + 0.1f);

                    }
                    if (TorchOut > 0)
                    {
                        // Torch bob: odd frames 1–7 give 0, frames 2 and 6 give +4, and frames 0,
                        // 4 and any other give −4.
                        int torchBob = -4;
                        if (Frame == 1 || Frame == 3 || Frame == 5 || Frame == 7)
                            torchBob = 0;
                        else if (Frame == 2 || Frame == 6)
                            torchBob = 4;
                        if (Direction == 1)
                        {
                            spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X - 16, (int)Position.Z - (int)Position.Y - 40 + torchBob), new Rectangle(1504, 0, 32, 32), Color.White * a, 0, new Vector2(16, 16), Scale, Se, depth - 0.01f);
                        }
                        else if (Direction == 3)
                        {
                            // Here Direction 3 puts the torch 1.01 above the body depth, compared
                            // with 0.01 in the standing branch.
                            spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X + 16, (int)Position.Z - (int)Position.Y + torchBob), new Rectangle(1504, 0, 32, 32), Color.White * a, 0, new Vector2(16, 16), Scale, Se, depth + 1f + 0.01f);
                        }
                        else if (Direction == 2)
                        {
                            spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X + 32, (int)Position.Z - (int)Position.Y - 24 + torchBob), new Rectangle(1504, 0, 32, 32), Color.White * a, 0, new Vector2(16, 16), Scale, Se, depth - 0.01f);
                        }
                        else if (Direction == 4)
                        {
                            spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X - 32, (int)Position.Z - (int)Position.Y - 24 + torchBob), new Rectangle(1504, 0, 32, 32), Color.White * a, 0, new Vector2(16, 16), Scale, Se, depth - 0.01f);
                        }
                    }



                    // The held sword shows once HoldDownSwordTimer passes 100. Past
                    // ChargeSwordWait, and with the charge sword, a glow from row 128 is added 1
                    // pixel lower and 0.2 beyond the sword's depth, using swordChargeAlpha and
                    // swordChargeScale.
                    if (HoldDownSwordTimer > 100)
                    {
                        int optionalOffset = 0;
                        if (HoldDownSwordTimer > ChargeSwordWait && HasChargeSword)
                            spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y + optionalOffset + 1), new Rectangle(1536 + sc * 64, 128, 64, 64), Color.White *swordChargeAlpha, 0, new Vector2(32, 38), swordChargeScale, SpriteEffects.None, depth + swordOffset + 0.2f);
                        spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y + optionalOffset), new Rectangle(1536 + sc * 64, swordChargeFrame * 64, 64, 64), Color.White, 0, new Vector2(32, 38), Scale, SpriteEffects.None, depth + swordOffset);
                    }
                }
                // Teleport marker for RexTeleport_State 1 or 2, drawn after whichever body branch
                // ran, at RexTeleport_Position with a depth taken from that position's Y.
                if (RexTeleport_State == 1 || RexTeleport_State == 2)
                {
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)RexTeleport_Position.X, (int)RexTeleport_Position.Y), new Rectangle(800 + RexTeleport_Frame * 32, 384, 32, 32), Color.White, 0, new Vector2(16, 22), Scale, SpriteEffects.None, RexTeleport_Position.Y + 1.23f);

                }
                // Ground effects are skipped for animations whose name contains "Flip_" (unless
                // Rolling) and for Die, Drowning and Ghost.
                if (!CurrentAnimation.ToString().Contains("Flip_") || Rolling)
                {
                    if (CurrentAnimation != Player.Animations.Die && CurrentAnimation != Player.Animations.Drowning && CurrentAnimation != Animations.Ghost)
                    {
                        // Ripples appear only in blue water and while less than 8 above the
                        // surface; frames 2, 3, 6 and 7 switch to the second 16-pixel column.
                        if (InWater_Blue && Position.Y < 8f)
                        {
                            int rippleColumn = 0;
                            if (Frame == 2 || Frame == 3 || Frame == 6 || Frame == 7)
                                rippleColumn = 1;
                            // During Teleport, ripples wait until RexTeleport_State reaches 3.
                            if (CurrentAnimation != Animations.Teleport || RexTeleport_State >= 3)
                            {
                                // Directions 1 and 3 use row y = 155 at x = 1296, and other
                                // directions use x = 1328. Direction 3 fishing outside frames 2–6
                                // moves to row y = 171: x = 1296 at frame 0 or above 7, and x =
                                // 1328 at frames 1 and 7.
                                if (Direction == 1 || Direction == 3)
                                {
                                    if (Direction == 3 && CurrentAnimation == Animations.Fishing && (Frame < 2 || Frame > 6))
                                    {
                                        if (Frame == 0 || Frame > 7)
                                        {
                                            spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(1296 + rippleColumn * 16, 171, 16, 5), Color.White, 0, new Vector2(8, 1), Scale, Se, depth + 0.19f);

                                        }
                                        else
                                            spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(1328 + rippleColumn * 16, 171, 16, 5), Color.White, 0, new Vector2(8, 1), Scale, Se, depth + 0.19f);

                                    }
                                    else
                                        spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(1296 + rippleColumn * 16, 155, 16, 5), Color.White, 0, new Vector2(8, 1), Scale, Se, depth + 0.19f);

                                }
                                else
                                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(1328 + rippleColumn * 16, 155, 16, 5), Color.White, 0, new Vector2(8, 1), Scale, Se, depth + 0.19f);

                            }
                        }
                        else if (InGrass > 0)
                        {
                            // grassFrame persists between calls; outside animation 0 it follows
                            // Frame, drops by 4 when above 3 (6 becomes 2) and is clamped to 0–3,
                            // while Teleporting forces 0. InGrass is the sprite's alpha.
                            if (CurrentAnimation != 0)
                                grassFrame = Frame;
                            if (grassFrame > 3)
                                grassFrame -= 4;
                            if (grassFrame > 3)
                                grassFrame = 3;
                            if (grassFrame < 0)
                                grassFrame = 0;
                            if (CurrentAnimation == Animations.Teleporting)
                                grassFrame = 0;
                            spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(1376 + grassFrame * 16, 144 + InGrassRow * 16, 16, 16), Color.White * InGrass, 0, new Vector2(8, 10), Scale, Se, depth + 0.19f);

                        }

                        // No ground shadow in either kind of water, during Fall, or while
                        // bubbleShieldTimer is 1 or more.
                        if (!InWater && !InWater_Blue && CurrentAnimation != Animations.Fall && bubbleShieldTimer < 1)
                        {
                            // The shadow sits 48 below the body depth, with the same clamp and
                            // door rule as the puppet shadow.
                            float shadowDepth = depth - 1f * 48f;
                            if (shadowDepth < Game1.BAD_Z - 0.047f)
                                shadowDepth = Game1.BAD_Z - 0.047f;
                            if (EnteringDoor)
                                shadowDepth = Game1.BAD_Z - 0.046f;
                            // FakeTeleport fades the shadow as the body rises: at Y = 45 alpha is
                            // 0.3 − 0.15 = 0.15, and from Y = 90 it reaches zero.
                            float alpha = 0.3f;
                            if (FakeTeleport)
                                alpha = alpha - Position.Y / 300f;
                            spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(1008, 0, 16, 16), new Color(0, 0.0f, 0f) * alpha, 0f, new Vector2(8f, 8f), Scale, Se, shadowDepth);
                        }
                    }

                }

                // Grapple piece for Direction 3: a 4×3 tile turned by π, 12 pixels below Z, at
                // depth Position.Z + 400.
                if (Grappling > 0 && Direction == 3)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z+12), new Rectangle(757, 370, 4, 3), Color.White, (float)Math.PI, new Vector2(2, 0), 4, Se, Position.Z + 400);

                }
            }

            // When Game1.SHOWCOLL is positive, a collision overlay Size.X by Size.Z is drawn at 4×
            // scale, centred on (X, Z) at a fixed depth of 6003.
            if (Game1.SHOWCOLL > 0)
                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.Aqua * 0.8f, 0, new Vector2((int)Size.X / 2, (int)Size.Z / 2), 4f, Se, 6003f);

            if (Input.IsKeyDown(Keys.A) && Game1.animEditor.debugging)
                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z + 8f), new Rectangle(0, 0, (int)Size.X * 4 + 60, 2), Color.White, 0f, new Vector2((int)Size.X / 2 + 30, 1f), 1f, Se, depth + 1f);

        }
    }
}
