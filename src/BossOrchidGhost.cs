/*
 * Runs a floating boss that hovers at height myY, swaps between an Idle phase and a Shoot phase,
 * and can only touch or be hurt by the player while that height is low. Position is pinned to Y 0
 * and myY is kept apart from it. Draw lifts the sprite by myY and scales a ground shadow from it.
 * MakeVulnerable puts the boss into the Vulnerable state and counts a drop. When that state times
 * out, Update summons Ghost enemies, more of them after later drops. WeaponCollision refills a
 * fatal hit to 3 until three drops have happened, and reaching zero health ends the fight through
 * the CS_OrchidGhost cutscene controller.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class BossOrchidGhost: Enemy
    {

        /// <summary>
        /// The constructor never sets this, so it starts at Idle, the enum's first value.
        /// </summary>
        Animations Animation;
        /// <summary>
        /// Hover height. The constructor copies the starting Position.Y here and then zeroes
        /// Position.Y, so the rest of Position stays on the ground plane.
        /// </summary>
        float myY;
        /// <summary>
        /// Centre of the orbit. The zero vector marks it as not yet chosen, and it is set only
        /// once.
        /// </summary>
        Vector2 pCenter = Vector2.Zero;
        /// <summary>
        /// pRotation is the current orbit angle, and pRotVel is how far it advances on each update.
        /// </summary>
        float pRotation;
        float pRotVel;

        /// <summary>
        /// Vertical offset of the glow sprite in Draw_Lights, driven by tweens in Update and
        /// MakeVulnerable.
        /// </summary>
        public int lightYOffset;

        /// <summary>
        /// Z the boss glides toward before it starts orbiting.
        /// </summary>
        int movetoZ;

        /// <summary>
        /// Counts MakeVulnerable calls. It sets the number of extra volleys, the ghost count and
        /// whether a fatal hit is refilled.
        /// </summary>
        int dropCount;

        /// <summary>
        /// Extra volleys still to fire in the current Shoot phase.
        /// </summary>
        int shootCount;

        float lightAlpha = 0.55f;

        public BossOrchidGhost(Vector3 position)
        {

            Name = "BossOrchidGhost";
            Position = position;
            StartPosition = position;
            // For example, a start Z of 400 gives a target of 500.
            movetoZ = (int)position.Z + 100;

            Size = new Vector3(22, 20, 8);
            Health = 10;
            // A negative start means 350 ms pass before the first Idle tick.
            Timer = -150;
            Row = 1;
            DamageOffset = 48 * 1;
            // Starting at 6, three Idle ticks (7, 8, 9) reach the threshold, so the first Shoot
            // comes about 600 ms after that delay.
            SecondTimer = 6;
            myY = Position.Y;
            Position.Y = 0;
            if (Game1.USE_TAOS == true)
            {
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/Bosses/" + Name);
            }

            // Bobs myY 10 units down and back every 1.5 s, forever. If myY starts at 12 it swings
            // between 12 and 2, and CanAttack holds only on the part below 4.
            tweener.Tween(this, new { myY = myY - 10 }, 1.5f).Reflect().Repeat(-1);


        }
        /// <summary>
        /// This gate controls both body collision and weapon damage.
        /// </summary>
        public override bool CanAttack()
        {
            if (myY < 4)
                return true;
            return false;
        }
        /// <summary>
        /// Only while low does the boss block the player. The player is pushed out along the
        /// collided axis to twice the sum of both sizes on that axis, and its velocity on that axis
        /// is zeroed.
        /// </summary>
        public override void PlayerCollision(string xz, int damage = 1)
        {
            if (CanAttack() == true)
            {
                if (xz == "z")
                {
                    if (Game1.player.Position.Z > Position.Z)
                    {
                        Game1.player.Position.Z = Position.Z + (Size.Z * 2) + (Game1.player.Size.Z * 2);
                    }
                    else
                    {
                        Game1.player.Position.Z = Position.Z - (Size.Z * 2) - (Game1.player.Size.Z * 2);
                    }
                    Game1.player.Velocity.Z = 0;
                }
                else if (xz == "x")
                {
                    if (Game1.player.Position.X > Position.X)
                    {
                        Game1.player.Position.X = Position.X + (Size.X * 2) + (Game1.player.Size.X * 2);
                    }
                    else
                    {
                        Game1.player.Position.X = Position.X - (Size.X * 2) - (Game1.player.Size.X * 2);
                    }
                    Game1.player.Velocity.X = 0;
                }
            }
        }

        /// <summary>
        /// Hits only do damage while the boss is low, but the refill check below runs on every
        /// call.
        /// </summary>
        public override void WeaponCollision(Vector3 otherPosition, int damage, float force)
        {
            if (CanAttack() == true)
            {
                base.WeaponCollision(otherPosition, damage, force);
            }

            // Until the third drop, a hit that leaves Health below 1 is turned back to 3, so this
            // path can't trigger the death branch in Update.
            if (dropCount < 3)
            {
                if (Health < 1)
                {
                    Health = 3;
                }
            }
        }
        public override void CollisionPlayer()
        {
            
        }
        public override void Update(GameTime gameTime)
        { 
            // Tweens are advanced first, so myY, lightYOffset and Position are current for the
            // rest of this update.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);


            if (Animation == Animations.Idle)
            {
                // Keeps DamageTimer at 0 while in this state.
                DamageTimer = 0;
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                // One animation tick every 200 ms, cycling frames 0 to 7.
                if (Timer > 200)
                {
                    Timer = 0;
                    Frame += 1;
                    if (Frame > 7)
                    {
                        Frame = 0;
                    }

                    SecondTimer += 1;
                    // Switching to Shoot resets SecondTimer to 0, which Shoot then uses as its
                    // loop counter.
                    if (SecondTimer > 8)
                    {
                        Frame = 0;
                        Row = 0;
                        Animation = Animations.Shoot;
                        SecondTimer = 0;

                        // Both light orbs appear at the shot origin, 32 units up and offset by the
                        // hover height.
                        Game1.makeLightOrb(Position + new Vector3(0, 32, -myY + 32), 0, 1.5f, 0, 30);

                        Game1.makeLightOrb(Position + new Vector3(0, 32, -myY + 32), 0, 1.5f, 0, 30);

                        // Capped at 2, so each Shoot phase fires 1, 2 or 3 orbs for dropCount 0,
                        // 1, or 2 and above.
                        shootCount = dropCount;
                        if (shootCount > 2)
                        {
                            shootCount = 2;
                        }
                    }
                }

                // Movement only happens while hovering above 109.
                if (myY > 109)
                {
                    // Approaches movetoZ at 2 units per update, then switches to orbiting.
                    if (Position.Z < movetoZ)
                    {
                        Position.Z += 2;
                    }
                    else
                    {
                        //orbit
                        if (pCenter == Vector2.Zero)
                        {
                            // The centre sits 112 units further along Z, the same as the orbit
                            // radius.
                            pCenter = new Vector2((int)Position.X, (int)Position.Z + 112);
                            pRotVel = 0.02f;

                            // The orbit direction flips when the player is to the left when the
                            // centre is picked.
                            if (Game1.player.Position.X < Position.X)
                            {
                                pRotVel *= -1;
                            }
                        }

                        // A negative Timer, such as the -500 set when Vulnerable ends, pauses the
                        // orbit.
                        if (Timer >= 0)
                        {
                            pRotation += pRotVel;
                            Vector2 newPos = pCenter + (AngleToVector(pRotation) * 112);

                            Position.X = newPos.X;
                            Position.Z = newPos.Y;
                        }

                    }
                }
            }
            else if (Animation == Animations.Shoot)
            {
                DamageTimer = 0;
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                // One frame every 100 ms.
                if (Timer > 100)
                {
                    Timer = 0;
                    Frame += 1;
                    // The orb fires only when Frame rises from 0. The hold loop below resets to
                    // Frame 1 after this check, so the next tick moves to 2 without firing.
                    if (Frame == 1)
                    {
                        Game1.playSoundCue("charge_up_3");
                        OrbOrchid projectile = new OrbOrchid(Position + new Vector3(0, 32, -myY + 32), 0, 3);
                        // The lambda reads Position and myY when it runs 0.6 s later, so the burst
                        // follows the boss.
                        tweener.Timer(0.6f).OnComplete(() =>
                        {
                            Game1.playSoundCue("blank156");
                            Game1.makeParticleExplosion_Circle(Position + new Vector3(0, 32, -myY + 32), Color.White, 40, 10, 0.5f);
                            Game1.makeLightOrb(Position + new Vector3(0, 32, -myY + 32), 30, 0.5f, 0, 4);
                            bounce(5, 0.12f, 1);
                        });



                        Game1.Projectiles.Add(projectile);
                    }
                    
                    // Frames 1 to 3 repeat four times, with SecondTimer counting 0 to 3, before
                    // the volley can go on.
                    if (Frame == 3 && SecondTimer < 4)
                    {
                        SecondTimer += 1;
                        Frame = 1;
                    }
                    // Another volley: Timer is set to 100 so the very next update ticks Frame to 1
                    // and fires again. With dropCount 1, shootCount 1 gives two orbs in total.
                    if (Frame == 3 && SecondTimer > 3 && shootCount > 0)
                    {

                        shootCount -= 1;

                        Frame = 0;
                        Timer = 100;
                        SecondTimer = 0;
                    }

                    // After frames 4 to 7 play through, the boss goes back to the Idle row.
                    if (Frame > 7)
                    {
                        Frame = 0;
                        Row = 1;
                        Animation = Animations.Idle;
                        SecondTimer = 0;
                    }
                }
            }
            if (Animation == Animations.Vulnerable)
            {
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                // The Vulnerable state lasts 4000 ms.
                if (Timer > 4000)
                {
                    Frame = 0;
                    Row = 1;
                    Animation = Animations.Idle;
                    SecondTimer = 0;
                    DamageTimer = 0;
                    // A -500 start delays the next Idle tick and holds the orbit still for half a
                    // second.
                    Timer = -500;

                    // The glow rises to offset 120 in 0.2 s. The summon below waits for that, then
                    // bobs the glow between 120 and 110.
                    tweener.Tween(this, new { lightYOffset = 120 }, 0.2f).Ease(Ease.SineInOut).OnComplete(() =>
                    {

                        tweener.Tween(this, new { lightYOffset = 110 }, 1.5f).Reflect().Repeat(-1);

                        // Two ghosts by default, 4 when dropCount is 2, 6 when it is 3.
                        int enemyNumbers = 2;
                        if (dropCount == 2)
                        {
                            enemyNumbers = 4;
                        }
                        else if (dropCount == 3)
                        {
                            enemyNumbers = 6;
                        }


                        List<Vector3> places = new List<Vector3>();
                        places.Add(new Vector3(352, 0, 424));
                        places.Add(new Vector3(864, 0, 424));

                        for (int i = 0; i < enemyNumbers; i++)
                        {
                            // Each ghost spawns at one of two fixed points plus a random offset of
                            // -100 to 99 on X and Z.
                            Vector3 pos = places[Game1.RandomNumber.Next(2)] + new Vector3(Game1.RandomNumber.Next(-100, 100), 0, Game1.RandomNumber.Next(-100, 100));
                            for (int r = 0; r < 64; r++)
                            {
                                // Each ghost gets 64 dust particles, rising from 16 to 59 units
                                // above the spawn point.
                                Game1.Particles.Add(new P_Dust(pos + new Vector3(Game1.RandomNumber.Next(-28, 28), Game1.RandomNumber.Next(16, 60), 8), new Vector3(0, 1, 0), new Vector3(Game1.RandomNumber.Next(1, 3)), Color.White, 1, 0));
                            }

                            Game1.CurrentLevel.Enemies.Add(new Ghost(pos));
                        }


                        foreach (LevelObject i in Game1.CurrentLevel.LevelObjects)
                        {
                            if (i is FirePot)
                            {
                                // Every FirePot in the level is set back to Frame 0 and gets a
                                // light orb.
                                i.Frame = 0;
                                Game1.makeLightOrb(i.Position, 10, 0.3f, 0, 4);
                            }
                        }


                        Game1.makeWind(10);
                        Game1.playSoundCue("blank135");
                        Game1.Camera.Shake(8, 0.95f);
                        Game1.Darkness_Alpha = 0.5f;
                        Game1.makeParticleExplosion_Circle(new Vector3(Position.X, myY, Position.Z), new Color(173, 231, 255), 20, 8, 0.5f);
                        Game1.makeRadialLight(new Vector3(Position.X, myY, Position.Z), Color.White, 20, 0.5f, 0, 0.1f);
                        Game1.makeRadialLight(new Vector3(Position.X, myY, Position.Z), Color.White, 20, 0.5f, 0, 0.1f);

                    });


                }

                // The glow fades by 0.05 per update in this state. From 0.55 it reaches about zero
                // after 11 updates, then refills the same way afterwards.
                if (lightAlpha > 0f)
                {
                    lightAlpha -= 0.05f;
                }
            }
            else
            {
                if (lightAlpha < 0.55f)
                {
                    lightAlpha += 0.05f;
                }
            }

            // BaseUpdate runs after the state logic.
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);

            if (Health < 1)
            {
                // On death, player controls are removed and Alive is cleared. The cutscene's
                // SwitchBack gets the position with myY as its Y.
                Game1.makeLightOrb(new Vector3(Position.X, myY, Position.Z), 20, 0.7f, 0, 4);

                Game1.player.RemovePlayerControls = true;
                Alive = false;

                if (Game1.CutSceneController != null)
                {
                    if (Game1.CutSceneController is CS_OrchidGhost)
                    {
                        (Game1.CutSceneController as CS_OrchidGhost).SwitchBack(new Vector3((int)Position.X, myY, (int)Position.Z));
                    }
                }
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Draws the body raised by myY. Cells are 48x48, with Frame picking the column, Row
            // the row, and DamageHeight shifting to the flash rows.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - myY),
                new Rectangle(TextureOffset.X + (Frame * 48), TextureOffset.Y + DamageHeight + Row * 48 * 1, 48, 48),
                Color.White, 0, new Vector2(24, 48 - 19), Scale, Se, Position.Z + Zdepth);

            //Shadow
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(TextureOffset.X + (432), TextureOffset.Y + DamageHeight, 48, 48),//1 frame
                Color.White * 0.05f, 0, new Vector2(24, 48 - 19), Scale + ((110 - myY) / 100), Se, 5 + Zdepth);
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // Draws the same cell as the body, shifted down by lightYOffset and faded by
            // lightAlpha.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - myY + lightYOffset),
                new Rectangle(TextureOffset.X + (Frame * 48), TextureOffset.Y + DamageHeight + Row * 48 * 1, 48, 48),
                Color.White * lightAlpha, 0, new Vector2(24, 48 - 19), Scale, Se, 1);
        }

        public void MakeVulnerable()
        {
            // Clearing the tweens also stops the myY bob, so the hover height stays where it was.
            tweener.Cancel();
            tweener.Tween(this, new { lightYOffset = 0 }, 0.7f).Ease(Ease.BounceOut);
            // Shakes the boss 16 units along X and back once.
            GlideUtils.GlideVector3.TweenVector3(tweener, this, "Position", new Vector3(Position.X + 16, Position.Y, Position.Z), 0.3f)
            .Repeat(1).Reflect();
            Game1.Camera.Shake(8, 0.95f);
            Game1.makeParticleExplosion_Circle(Position + new Vector3(0, 32, -myY + 32), Color.White, 40, 10, 0.5f);
            Game1.playSoundCue("blank147");

            Game1.fadeController.flashScreen_Lights(Color.White, null, 0, 0.8f, 0.4f);
            Animation = Animations.Vulnerable;
            Row = 0;
            // Frame 8.
            Frame = (3 - 1) * 4;
            Game1.makeLightOrb(new Vector3(Position.X, myY, Position.Z), 10, 0.3f, 0, 4);

            // Every projectile in the game list is removed, not only this boss's orbs.
            foreach (Projectile i in Game1.Projectiles)
            {
                i.Die();
            }

            Timer = 0;
            SecondTimer = 0;

            dropCount += 1;

            // Health of exactly 1 is raised to 2.
            if (Health == 1)
            {
                Health = 2;
            }

        }

        enum Animations
        {
            Idle,
            Charge,
            Shoot,
            Vulnerable,
        }
    }
}
