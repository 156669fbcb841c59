/*
 * Drives a pirate enemy that idles, wanders and, when the player is near and its cooldown has run
 * out, throws an anchor on a chain. The anchor flies, falls, rests and is then hauled back. Update
 * runs a three-state animation machine gated by DamageTimer, then simulates the anchor separately
 * through anchorStage, anchorPosition and anchorVelocity, so the anchor keeps moving even while
 * the state machine is paused. Draw reads the same fields to render the body, a water overlay and,
 * while anchorStage is above zero, the chain, the anchor and their shadows. CollisionPlayer and
 * DamageMe cut a live anchor short by jumping anchorStage to the recall point.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class PirateAnchor : Enemy
    {
        enum Animations
        {
            Idle,
            Walk,
            Attack,
        }
        /// <summary>
        /// Current state; Update compares it to choose which branch runs each frame, and the hit
        /// handlers force it back to Idle.
        /// </summary>
        Animations animation;


        /// <summary>
        /// Zero means no anchor is out. The throw sets it to 1 and Update then adds elapsed
        /// milliseconds, so it doubles as the anchor's age: recalled after 2000, cleared after
        /// 2400.
        /// </summary>
        int anchorStage;
        Vector3 anchorPosition = Vector3.Zero;
        Vector3 anchorVelocity = Vector3.Zero;
        /// <summary>
        /// Return velocity captured at the throw: the outbound horizontal velocity times -1.3, with
        /// an upward Y of 3, so the anchor lifts and travels back faster than it left.
        /// </summary>
        Vector3 pullBackVel = Vector3.Zero;

        /// <summary>
        /// Keeps the recall sound and the velocity swap to a single frame, since anchorStage stays
        /// above 2000 for several frames.
        /// </summary>
        bool doonce;
        /// <summary>
        /// Number of quarter turns applied to the anchor sprite in Draw, fixed at throw time.
        /// </summary>
        int rotInt;
        float anchorRot;




        bool inwater;

        /// <summary>
        /// Health is 10. AttackTimer starts at a random 800 to 1999 ms (the upper bound of Next is
        /// exclusive), so a freshly spawned pirate cannot throw at once. With USE_TAOS the sprite
        /// is found in a shared atlas under the "PirateAnchor.png" key; otherwise its own texture
        /// is loaded.
        /// </summary>
        public PirateAnchor(Vector3 position) 
        {
            Name = "PirateAnchor";
            Health = 10;
            Position = position;
            StartPosition = position;
            Size = new Vector3(12, 17, 6);
            FrameSize = new Point(32,28);
            Center = new Vector2(16, 22);
            DamageOffset = FrameSize.Y;
            puffOffset = 16;
            AttackTimer = Game1.RandomNumber.Next(800, 2000);

            CollisionInts = new int[] {(int)ObjectManager.Objects.CuttersGrass,
                (int)ObjectManager.Objects.Box,(int)ObjectManager.Objects.Urn,(int)ObjectManager.Objects.TreeRound,
                (int)ObjectManager.Objects.Stump,(int)ObjectManager.Objects.MiniTree,(int)ObjectManager.Objects.MiniTree_Snow,
                (int)ObjectManager.Objects.MiniTree_Autumn,(int)ObjectManager.Objects.Sunflower,(int)ObjectManager.Objects.Cutters_Wood,
                (int)ObjectManager.Objects.Crate};

            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
            }


        }


        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);


            // Converts the position to a 64-pixel tile. The bounds check keeps negative or off-map
            // positions from indexing Grid_Collision, which is addressed as [Z tile, X tile]. For
            // example, X 130 and Z 70 give column 2, row 1.
            inwater = false;
            int xx = (int)Position.X / 64;
            int zz = (int)Position.Z / 64;
            if (xx > -1 && zz > -1 && xx < Game1.CurrentLevel.Width && zz < Game1.CurrentLevel.Height)
            {
                if (Game1.CurrentLevel.Grid_Collision[zz, xx] == (int)Tiles.BarrierWater)
                    inwater = true;
            }
            

            // The AI states only advance while DamageTimer is below 100; the anchor simulation
            // further down runs either way.
            if (DamageTimer < 100)
            {
                // Cooldown counts down in scaled milliseconds and stops once it reaches zero or
                // below; an attack needs it below 1.
                if (AttackTimer > 0)
                    AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

                if (animation == (int)Animations.Idle)
                {
                    VelocityToZero(.3f);
                    SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    // When the idle wait expires, the pirate starts walking on frame 5 with a
                    // fresh velocity from GetNewVelocity(2) and a walk time of 1500 to 2499 ms.
                    if (SecondTimer < 1)
                    {
                        Timer = 0;
                        animation = Animations.Walk;
                        Frame = 5;
                        Velocity = GetNewVelocity(2);

                        SecondTimer = Game1.RandomNumber.Next(1500, 2500);
                    }
                }

                else if (animation == Animations.Walk)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    // Walk frames run 5 through 12, one step per 100 ms, wrapping back to 5.
                    if (Timer > 100)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame > 12)
                        {
                            Frame = 5;
                        }

                    }

                    SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (SecondTimer < 1)
                    {
                        Timer = 0;
                        Frame = 0;
                        animation = Animations.Idle;
                        SecondTimer = Game1.RandomNumber.Next(500, 1000);
                    }

                    // Checked after the walk-timeout test, so if both hold in one frame the attack
                    // wins over returning to Idle. Facing is locked toward the player here and
                    // stays so until the attack ends, because the Velocity-based flip below skips
                    // the Attack state.
                    if (GetDistanceToPlayer() < 350 && AttackTimer < 1) 
                    {
                        animation = Animations.Attack;
                        Frame = 0;
                        Timer = 0;
                        SecondTimer = 0;

                        if (Game1.player.Position.X < Position.X)
                            Se = SpriteEffects.FlipHorizontally;
                        else
                            Se = SpriteEffects.None;


                    }

                }

                else if (animation == Animations.Attack)
                {
                    VelocityToZero(.2f);
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    // Attack frames step every 80 ms. Setting Timer to -300 on frame 1 makes that
                    // frame last about 380 ms as a wind-up.
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;

                        if (Frame == 1)
                            Timer = -300;
                        // Frame 3 releases the anchor 32 units above the pirate, heading toward
                        // the player at speed 7 with an upward Y of 3.
                        if (Frame == 3)
                        {
                            Game1.playSoundCue("blank137");

                            //make anchor
                            anchorStage = 1;
                            anchorPosition = Position + new Vector3(0,32,0);

                            anchorVelocity = GetVelocityToPlayer(7, 0, 0);
                            anchorVelocity.Y = 3;
                            pullBackVel = anchorVelocity * -1.3f;
                            pullBackVel.Y = 3;
                            doonce = false;
                            anchorRot = GetRotationToPlayer();

                           float rot = GetRotationToPlayer() + MathHelper.ToRadians(135);
                           // Picks a quarter-turn count from the aim angle offset by 135 degrees.
                           // An angle of 0 gives 0.75π / 0.5π = 1.5, truncated to 1, minus 1 = 0
                           // turns. An angle of π/2 gives 2.5, then 2, then 1 turn.
                           rotInt = (int)(rot / MathHelper.PiOver2) - 1;
                        }

                        //if anchor exists, freeze frames
                        if (Frame > 3 && anchorStage > 0)
                            Frame = 3;
                            

                        // Ends the attack once frame 4 has passed with no live anchor, setting a
                        // 1500 ms cooldown.
                        if (Frame > 4)
                        {
                            AttackTimer = 1500;
                            Timer = 0;
                            Frame = 0;
                            animation = Animations.Idle;
                            SecondTimer = Game1.RandomNumber.Next(500, 1000);
                        }
                    }

                    // From frame 3 on, a 40 by 40 box centred on the anchor's X and Z hurts the
                    // player for 2 with force 8. The anchor's height plays no part in this test.
                    if (Frame > 2)
                    {
                        Rectangle r = new Rectangle((int)anchorPosition.X - 20, (int)anchorPosition.Z - 20, 40, 40);
                        if (r.Intersects(Game1.player.GetRectangle()))
                        {
                            Game1.player.DamageMe(anchorPosition, 2, 8, false);
                        }
                    }
                }



            }

            if (anchorStage > 0)
            {
                // Age is accumulated from raw elapsed milliseconds, while the movement below is
                // scaled by TimeDelta.
                anchorStage += gameTime.ElapsedGameTime.Milliseconds;

                anchorPosition += anchorVelocity * Game1.TimeDelta;

                // Horizontal drag moves each axis 0.02 per scaled frame toward zero, then snaps it
                // to zero once inside ±0.02 so it cannot flip sign. An X of 7 reaches zero after
                // about 350 frames.
                float decrement = .02f;
                if (anchorVelocity.X > 0)
                    anchorVelocity.X -= decrement * Game1.TimeDelta;

                if (anchorVelocity.X < 0)
                    anchorVelocity.X += decrement * Game1.TimeDelta;

                if (anchorVelocity.Z > 0)
                    anchorVelocity.Z -= decrement * Game1.TimeDelta;

                if (anchorVelocity.Z < 0)
                    anchorVelocity.Z += decrement * Game1.TimeDelta;

                if (anchorVelocity.Z > -decrement && anchorVelocity.Z < decrement)
                    anchorVelocity.Z = 0;
                if (anchorVelocity.X > -decrement && anchorVelocity.X < decrement)
                    anchorVelocity.X = 0;

                // Vertical arc: height gains the Y velocity, and gravity of 0.2 per scaled frame
                // lowers the Y velocity until it reaches -8. Starting from 3, the anchor peaks
                // after about 15 frames.
                anchorPosition.Y += anchorVelocity.Y * Game1.TimeDelta;
                if (anchorVelocity.Y > -8)
                    anchorVelocity.Y -= (.2f) * Game1.TimeDelta;

                // Ground contact clamps the height to zero and stops all motion, so the anchor
                // lies still until the recall. The landing sound and dust only play when it was
                // falling faster than 4.
                if (anchorPosition.Y < 0)
                {
                    anchorPosition.Y = 0;
                    if (anchorVelocity.Y < -4) //have a little leeway for less sound spam
                    {
                        Game1.playSoundCue("blank146");
                        Game1.makeLandDust(anchorPosition, 1);
                    }
                    anchorVelocity = Vector3.Zero;
                }

                // At 2000 ms the stored return velocity replaces the current one, which also lifts
                // a grounded anchor.
                if (anchorStage > 2000 && !doonce)
                {
                    doonce = true;
                    Game1.playSoundCue("blank050");
                    anchorVelocity = pullBackVel;
                }

                // At 2400 ms the anchor is cleared and the pirate returns to Idle with a 1500 ms
                // cooldown and a 500 to 999 ms wait.
                if (anchorStage > 2400)
                {
                    AttackTimer = 1500;
                    anchorStage = 0;
                    Timer = 0;
                    Frame = 0;
                    animation = Animations.Idle;
                    SecondTimer = Game1.RandomNumber.Next(500, 1000);
                }
            }




            // Outside attacks, facing follows the sign of the horizontal velocity; zero velocity
            // keeps the previous facing.
            if (animation != Animations.Attack)
            {
                if (Velocity.X < 0)
                    Se = SpriteEffects.FlipHorizontally;
                else if (Velocity.X > 0)
                    Se = SpriteEffects.None;
            }

            PositionPlusVelocities(.4f);
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);
        }




        public override void Draw(SpriteBatch spriteBatch)
        {
            {
                // The source rectangle picks its column by Frame and its row by Row, offset by
                // DamageHeight. Screen Y is Z minus height, so raised objects draw higher.
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + Row * FrameSize.Y, FrameSize.X, FrameSize.Y),
                    Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);

                if (inwater)
                {
                    // The water ripple comes from the player sheet and alternates between two 16
                    // by 5 cells on odd and even frames, drawn at ground level.
                    spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(1296 + (Frame % 2) * 16, 155, 16, 5), 
                        Color.White, 0, new Vector2(8, 0), Scale, Se, Position.Z + Zdepth + .19f);
                }




                
                if (anchorStage > 0)
                {
                    // Chain length is the screen distance from the pirate to the anchor's raised
                    // screen position. One link is drawn every 16 pixels along that direction,
                    // with layer depth rising slightly per link.
                    int dis = (int)Vector2.Distance(PositionV2(), new Vector2(anchorPosition.X, anchorPosition.Z - anchorPosition.Y));
                    float rot = VectorToAngle(new Vector2(anchorPosition.X - Position.X, (anchorPosition.Z - anchorPosition.Y) - Position.Z));
                    Vector2 rotV = AngleToVector(rot) * 1;
                    Vector3 moveV = new Vector3(rotV.X, 0, rotV.Y);

                    for (int i = 0; i < dis; i += 16)
                    {
                        Vector2 drawAt = new Vector2((int)Position.X + (int)(moveV.X * i), (int)Position.Z + (int)(moveV.Z * i));
                        spriteBatch.Draw(Sprite, drawAt, new Rectangle(TextureOffset.X + 416, TextureOffset.Y + 16, 8, 7),
                            Color.White, 0, new Vector2(4, 4), Scale, Se, Position.Z + Zdepth + 1 + (i / 1000f));
                    }


                    // The anchor head is a 16 by 16 cell turned rotInt quarter turns around
                    // (8,12).
                    spriteBatch.Draw(Sprite, new Vector2((int)anchorPosition.X, (int)anchorPosition.Z - (int)anchorPosition.Y), new Rectangle(TextureOffset.X + 416, TextureOffset.Y, 16, 16),
                        Color.White, rotInt * MathHelper.PiOver2, new Vector2(8, 12), Scale, Se, anchorPosition.Z + Zdepth + .1f);




                    // Shadow pass: the same chain and head, aimed at the anchor's ground position,
                    // tinted 30 percent black and drawn at a fixed depth base of 5 instead of the
                    // pirate's Z.
                    rot = VectorToAngle(new Vector2(anchorPosition.X - Position.X, (anchorPosition.Z) - Position.Z));
                    rotV = AngleToVector(rot) * 1;
                    moveV = new Vector3(rotV.X, 0, rotV.Y);

                    for (int i = 0; i < dis; i += 16)
                    {
                        Vector2 drawAt = new Vector2((int)Position.X + (int)(moveV.X * i), (int)Position.Z + (int)(moveV.Z * i));
                        spriteBatch.Draw(Sprite, drawAt, new Rectangle(TextureOffset.X + 416, TextureOffset.Y + 16, 8, 7),
                            Color.Black*.3f, 0, new Vector2(4, 3), Scale, Se, 5 + Zdepth + 1 + (i / 1000f));
                    }

                    spriteBatch.Draw(Sprite, new Vector2((int)anchorPosition.X, (int)anchorPosition.Z), new Rectangle(TextureOffset.X + 416, TextureOffset.Y, 16, 16),
                        Color.Black*.3f, rotInt * MathHelper.PiOver2, new Vector2(8, 12), Scale, Se, 5 + Zdepth + .1f);
                    
                }
            }
        }

        /// <summary>
        /// Touching the player recalls an anchor still on its outbound phase by jumping anchorStage
        /// to 2000. It also resets the pirate to Idle for 1000 to 1499 ms, leaving the Attack state
        /// even while the anchor is still out.
        /// </summary>
        public override void CollisionPlayer()
        {
            if (anchorStage > 0 && anchorStage < 2000)
                anchorStage = 2000;

            Frame = 0;
            Row = 0;
            Timer = 0;
            animation = Animations.Idle;
            SecondTimer = Game1.RandomNumber.Next(1000, 1500);
            base.CollisionPlayer();
        }

        /// <summary>
        /// Applies the same recall as CollisionPlayer. If the pirate is not attacking, damage
        /// clears the cooldown and sets a short 200 to 599 ms idle, so it can strike as soon as it
        /// next walks within range. A pirate in the middle of a throw keeps its attack state.
        /// </summary>
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            if (anchorStage > 0 && anchorStage < 2000)
                anchorStage = 2000;

            if (animation != Animations.Attack)
            {
                Frame = 0;
                Row = 0;
                AttackTimer = 0;
                animation = Animations.Idle;
                SecondTimer = Game1.RandomNumber.Next(200, 600);
            }
            base.DamageMe(otherPosition, damage, force);
        }

        /// <summary>
        /// Routed through DamageMe so that unavoidable hits also recall the anchor.
        /// </summary>
        public override void UnavoidableDamage(Vector3 otherPosition, int damage, float force)
        {
            DamageMe(otherPosition, damage, force);
        }

        /// <summary>
        /// Caps whatever idle or walk time remains at 2000 ms, which shortens the longer walks.
        /// </summary>
        public override void HitSomething()
        {
            if (SecondTimer > 2000)
                SecondTimer = 2000;
        }
    }
}
