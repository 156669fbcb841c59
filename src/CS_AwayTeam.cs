/*
 * Plays a scripted scene in which three puppets fade in amid dust and glowing particles at fixed
 * spots, trade dialogue lines and animations, then fade out again before the player gets control
 * back. Each step is a method that schedules the next one, through a tweener timer's OnComplete or
 * a dialogue line's callback, so the scene advances as a single chain from Init to goPlayer.
 * Player controls are switched off at the start of the chain and back on at its end. The camera's
 * starting center is saved at the start of the chain and restored at its end.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace BlossomTales2
{
    /// <summary>
    /// Holds the three puppets and the spawn points shared by the scene's steps, which have to run
    /// in the chained order so that ogcampos is saved before endScene reads it.
    /// </summary>
    public class CS_AwayTeam : CutScene
    {
        /// <summary>
        /// Created in Init and animated by every later step, so no step may run before Init.
        /// </summary>
        Puppet rex, rexanna, borg;
        /// <summary>
        /// The 2D form of the first spawn point, used only as the camera target; pos3 is the same
        /// spot with X kept, Y set to 0 and the 2D Y moved into Z.
        /// </summary>
        Vector2 pos = new Vector2(1536, 1248);
        Vector3 pos3 = new Vector3(1536, 0, 1248);

        /// <summary>
        /// Camera center saved in sceneTriggered and returned to in endScene; it stays at zero
        /// until the scene is triggered.
        /// </summary>
        Vector2 ogcampos = Vector2.Zero;

        /// <summary>
        /// Second and third spawn points, 64 units to the left and right of the first and 16 units
        /// lower in 2D Y (1232 against 1248), with the same 2D-to-3D mapping as pos and pos3.
        /// </summary>
        Vector2 posb = new Vector2(1472, 1232);
        Vector3 pos3b = new Vector3(1472, 0, 1232);
        Vector2 posc = new Vector2(1600, 1232);
        Vector3 pos3c = new Vector3(1600, 0, 1232);

        public CS_AwayTeam()
        {

            Init();
        }

        /// <summary>
        /// Registers all three puppets fully transparent, so they exist but can't be seen until
        /// startParticles fades them in, then starts the chain after a two-second timer.
        /// </summary>
        public override void Init()
        {
            rex = new Puppet("rex", pos3 + new Vector3(0, 0, 0));
            rex.play("idle");
            rex.Alpha = 0;            
            puppets.Add(rex);

            rexanna = new Puppet("rexanna", pos3b + new Vector3(0, 0, 0));
            rexanna.play("idle");
            rexanna.Alpha = 0;
            puppets.Add(rexanna);

            borg = new Puppet("borg", pos3c + new Vector3(0, 0, 0));
            borg.play("idle");
            borg.Alpha = 0;
            puppets.Add(borg);

            // Everything after this point is driven by callbacks, so sceneTriggered is the only
            // entry into the rest of the scene.
            tweener.Timer(2f, 0f).OnComplete(sceneTriggered);
        }

        /// <summary>
        /// Locks the player and records where the camera was before moving it, so endScene can pan
        /// back to the same spot.
        /// </summary>
        public void sceneTriggered()
        {
            Game1.player.RemovePlayerControls = true;
            ogcampos = Game1.Camera.Center;
            focusCameraOnTarget(pos, 2, startParticles);
        }

        /// <summary>
        /// Spawns particles at all three spawn points while fading the puppets in, then schedules
        /// the first line of action.
        /// </summary>
        public void startParticles()
        {
           
            // The OnBegin body runs once for each of the 100 repeats, adding one particle per
            // spawn point each time, so about 300 particles are added in all.
            tweener.Timer(0.01f, 0f).OnBegin(delegate()
            {
                // If Next(10) returns 0 to 9, as System.Random does, the values 5 to 9 choose dust
                // and 0 to 4 choose a glowing particle, so each kind is picked about half the
                // time.
                if (Game1.RandomNumber.Next(10) > 4)
                    Game1.Particles.Add(new P_Dust(pos3 + new Vector3(Game1.RandomNumber.Next(-28, 28), Game1.RandomNumber.Next(52), Game1.RandomNumber.Next(-24, 24)),
                        new Vector3(Game1.RandomFloat(-100, 100, 100f), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-100, 100, 100)),
                        new Vector3(1, 0, 1),
                        new Color(255, 255, 255), 1, 0));
                else
                {
                // The offset keeps the glow within 24 units left or right of the spawn point and
                // up to 47 units above it. In Z it runs from 4 behind to 19 in front, so most
                // glows sit toward the front.
                P_RobParticle p = new P_RobParticle(pos3 + new Vector3(Game1.RandomNumber.Next(-24, 24), Game1.RandomNumber.Next(0, 48), Game1.RandomNumber.Next(-4, 20)),
                               new Vector3(4, 0, 1),
                               new Color(255, 255, 255), Game1.RandomFloat(40, 60, 10), Game1.RandomFloat(70, 80, 10f), Game1.RandomFloat(10, 40, 100f), "Default", new Vector3(0, 0, 0));
                p.sineX();
                p.glow = true;
                p.scaleWobble();
                p.Alpha = 1;
                p.fadeOut(1, 0);
                // Set after the constructor, so this upward speed replaces whatever vertical speed
                // the particle was built with.
                p.Velocity.Y = Game1.RandomFloat(10, 30, 10f);

                Game1.Particles.Add(
                  p);

                }

                // The same choice between dust and a glow, repeated for the second spawn point.
                if (Game1.RandomNumber.Next(10) > 4)
                    Game1.Particles.Add(new P_Dust(pos3b + new Vector3(Game1.RandomNumber.Next(-28, 28), Game1.RandomNumber.Next(52), Game1.RandomNumber.Next(-24, 24)),
                        new Vector3(Game1.RandomFloat(-100, 100, 100f), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-100, 100, 100)),
                        new Vector3(1, 0, 1),
                        new Color(255, 255, 255), 1, 0));
                else
                {
                    P_RobParticle p = new P_RobParticle(pos3b + new Vector3(Game1.RandomNumber.Next(-24, 24), Game1.RandomNumber.Next(0, 48), Game1.RandomNumber.Next(-4, 20)),
                               new Vector3(4, 0, 1),
                               new Color(255, 255, 255), Game1.RandomFloat(40, 60, 10), Game1.RandomFloat(70, 80, 10f), Game1.RandomFloat(10, 40, 100f), "Default", new Vector3(0, 0, 0));
                    p.sineX();
                    p.glow = true;
                    p.scaleWobble();
                    p.Alpha = 1;
                    p.fadeOut(1, 0);
                    p.Velocity.Y = Game1.RandomFloat(10, 30, 10f);
                    Game1.Particles.Add(p);

                }

                // The same again for the third spawn point, which is where borg stands at this
                // stage.
                if (Game1.RandomNumber.Next(10) > 4)
                    Game1.Particles.Add(new P_Dust(pos3c + new Vector3(Game1.RandomNumber.Next(-28, 28), Game1.RandomNumber.Next(52), Game1.RandomNumber.Next(-24, 24)),
                        new Vector3(Game1.RandomFloat(-100, 100, 100f), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-100, 100, 100)),
                        new Vector3(1, 0, 1),
                        new Color(255, 255, 255), 1, 0));
                else
                {
                    P_RobParticle p = new P_RobParticle(pos3c + new Vector3(Game1.RandomNumber.Next(-24, 24), Game1.RandomNumber.Next(0, 48), Game1.RandomNumber.Next(-4, 20)),
                              new Vector3(4, 0, 1),
                              new Color(255, 255, 255), Game1.RandomFloat(40, 60, 10), Game1.RandomFloat(70, 80, 10f), Game1.RandomFloat(10, 40, 100f), "Default", new Vector3(0, 0, 0));
                    p.sineX();
                    p.glow = true;
                    p.scaleWobble();
                    p.Alpha = 1;
                    p.fadeOut(1, 0);
                    p.Velocity.Y = Game1.RandomFloat(10, 30, 10f);
                    Game1.Particles.Add(p);

                }
        }
        ).Repeat(100);
            // Rex's fade uses a different fourth argument (0.5) from the other two (0.7), so his
            // timing differs slightly from theirs.
            tweener.Tween(rex, new { Alpha = 1 }, 1f, 0.5f).Ease(Ease.SineInOut);
            tweener.Tween(rexanna, new { Alpha = 1 }, 1f, 0.7f).Ease(Ease.SineInOut);
            tweener.Tween(borg, new { Alpha = 1 }, 1f, 0.7f).Ease(Ease.SineInOut);
            // This three-second timer runs alongside the spawner and the fades, not after them.
            tweener.Timer(3f, 0f).OnComplete(rexJump);
        }

        /// <summary>
        /// Two jumps half a second apart, then the dialogue starts at 1.4 seconds, once both jumps
        /// have had time to finish.
        /// </summary>
        public void rexJump()
        {
            rex.jump(32, 0.3f);
            tweener.Timer(0.5f, 0f).OnComplete(delegate()
            {
                rex.jump(32, 0.3f);
            });
            tweener.Timer(1.4f, 0f).OnComplete(rexTalk1);
        }

        public void rexTalk1()
        {
            Game1.Dialoger.AddLine("Rex: Terrain seems... pretty stable.");
            // Only the second line carries a callback, so rexScan runs after this line is
            // finished, not after the first one.
            Game1.Dialoger.AddLine("Rex: And the air is... breathable.",rexScan);            
        }

        public void rexScan()
        {
            // Plays "pullOut" and then "scanning"; the scan lasts for the two-second timer before
            // rexTalk2 runs.
            rex.play("pullOut", "scanning");
            tweener.Timer(2f, 0f).OnComplete(rexTalk2);
        }

        public void rexTalk2()
        {
            // Rexanna's foot tapping starts together with this line and goes on until putAway
            // replaces it.
            rexanna.play("footTapPre", "footTap");
            Game1.Dialoger.AddLine("Rex: But there seems to be, no sign, of intelligent life, anywhere.", putAway);
        }

        /// <summary>
        /// Switches both puppets to their next animations at the same moment, then waits one second
        /// before Rex speaks again.
        /// </summary>
        public void putAway()
        {
            rex.play("putAway", "idle");
            rexanna.play("untap", "lookLLookR");
            tweener.Timer(1f, 0f).OnComplete(rexTalk3);
        }

        public void rexTalk3()
        {
            rex.play("lookR");
            Game1.Dialoger.AddLine("Rex: What do you think, John Luke?", borgMove);
        }

        /// <summary>
        /// Walks borg 128 units to the right over one second. For example, if borg's X is 1600, end
        /// is 1728.
        /// </summary>
        public void borgMove()
        {
            borg.play("walk");
            // The cast truncates the float X before 128 is added, so a fractional position becomes
            // a whole number.
            Int32 end = (int)borg.getPosition().X+128;
            // borgScan waits for this tween to finish, so borg is at rest before he scans.
            tweener.Tween(borg, new { myX = end }, 1f).OnComplete(borgScan);
        }

        public void borgScan()
        {
            borg.play("scanning");
            tweener.Timer(2f, 0f).OnComplete(borgTalk);
        }

        public void borgTalk()
        {
            borg.play("idle");
            // Each time borg is flipped to FlipHorizontally, his Center.X goes up by 4, and each
            // time he is flipped back, it goes down by 4. Changing one without the other would let
            // him drift away from where he should be.
            borg.Se = SpriteEffects.FlipHorizontally;
            borg.Center.X += 4;
            Game1.Dialoger.AddLine("John Luke: Bleep bloop bleep.", rexTurn);
        }

        /// <summary>
        /// Rex turns left toward Rexanna, undoing the "lookR" set in rexTalk3.
        /// </summary>
        public void rexTurn()
        {
            rex.play("lookL");
            Game1.Dialoger.AddLine("Rex: Ugh, Rexanna, why did we even bring this thing?", rexannaTurn);
        }

        public void rexannaTurn()
        {
            rexanna.play("lookR");
            Game1.Dialoger.AddLine("Rexanna: That thing is your brother, Captain! He's actually doing a lot better since we disconnected him.", bothTurn);
        }

        /// <summary>
        /// Runs a timed run of borg jumps and facing flips. The alarm line is queued at 1.8
        /// seconds, and its callback starts notAgain.
        /// </summary>
        public void bothTurn()
        {
            rex.play("lookR");
            borg.jump(32, 0.3f);            
            tweener.Timer(0.7f, 0f).OnComplete(delegate()
            {
                borg.jump(32, 0.3f);
            });
            // Turns borg back unflipped and moves him 4 units left, cancelling the shift made in
            // borgTalk.
            tweener.Timer(1.4f, 0f).OnComplete(delegate()
            {
                borg.Se = SpriteEffects.None;
                borg.jump(32, 0.3f);                
                borg.Center.X -= 4;
            });
            // These timers don't wait for the dialogue. If the line is finished quickly, the jumps
            // still due at 2.1, 2.8 and 3.5 seconds can overlap with the ones that notAgain
            // schedules.
            tweener.Timer(1.8f, 0f).OnComplete(delegate()
            {
                Game1.Dialoger.AddLine("John Luke: ERROR! ERROR! Intruder alert! Self destruct sequence activated!",notAgain);
            });
            tweener.Timer(2.1f, 0f).OnComplete(delegate()
            {
                borg.jump(32, 0.3f);
            });
            tweener.Timer(2.8f, 0f).OnComplete(delegate()
            {
                borg.Se = SpriteEffects.FlipHorizontally;
                borg.jump(32, 0.3f);
                borg.Center.X += 4;
            });
            tweener.Timer(3.5f, 0f).OnComplete(delegate()
            {
                borg.jump(32, 0.3f);
            });
        }

        /// <summary>
        /// Keeps borg bouncing and turning while Rex's line is on screen. Its two flips balance
        /// each other, so borg ends up flipped and 4 units to the right, as he was before.
        /// </summary>
        public void notAgain()
        {
            // beamMeUp runs only when this line is finished, which is independent of the jump
            // timers below.
            Game1.Dialoger.AddLine("Rex: Not again.",beamMeUp);
            tweener.Timer(0.7f, 0f).OnComplete(delegate()
            {
                borg.jump(32, 0.3f);
            });
            tweener.Timer(1.4f, 0f).OnComplete(delegate()
            {
                borg.jump(32, 0.3f);
            });
            tweener.Timer(2.1f, 0f).OnComplete(delegate()
            {
                borg.Se = SpriteEffects.None;
                borg.jump(32, 0.3f);
                borg.Center.X -= 4;
            });
            tweener.Timer(2.8f, 0f).OnComplete(delegate()
            {
                borg.jump(32, 0.3f);
            });
            tweener.Timer(3.5f, 0f).OnComplete(delegate()
            {
                borg.Se = SpriteEffects.FlipHorizontally;
                borg.jump(32, 0.3f);
                borg.Center.X += 4;
            });
            tweener.Timer(4.2f, 0f).OnComplete(delegate()
            {
                borg.jump(32, 0.3f);
            });
        }

        /// <summary>
        /// Plays Rex's "scottie" animation, and his line's callback starts the exit.
        /// </summary>
        public void beamMeUp()
        {
            rex.play("scottie");
            Game1.Dialoger.AddLine("Rex: Scottie, get us out of here, quickly!",beamOut);
        }

        /// <summary>
        /// Reverses startParticles: the same 100-repeat spawner runs while all three puppets fade
        /// to zero, then endScene follows after three seconds.
        /// </summary>
        public void beamOut()
        {
            tweener.Timer(0.01f, 0f).OnBegin(delegate()
            {
                if (Game1.RandomNumber.Next(10) > 4)
                    Game1.Particles.Add(new P_Dust(pos3 + new Vector3(Game1.RandomNumber.Next(-28, 28), Game1.RandomNumber.Next(52), Game1.RandomNumber.Next(-24, 24)),
                        new Vector3(Game1.RandomFloat(-100, 100, 100f), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-100, 100, 100)),
                        new Vector3(1, 0, 1),
                        new Color(255, 255, 255), 1, 0));
                else
                {
                    P_RobParticle p = new P_RobParticle(pos3 + new Vector3(Game1.RandomNumber.Next(-24, 24), Game1.RandomNumber.Next(0, 48), Game1.RandomNumber.Next(-4, 20)),
                               new Vector3(4, 0, 1),
                               new Color(255, 255, 255), Game1.RandomFloat(40, 60, 10), Game1.RandomFloat(70, 80, 10f), Game1.RandomFloat(10, 40, 100f), "Default", new Vector3(0, 0, 0));
                    p.sineX();
                    p.glow = true;
                    p.scaleWobble();
                    p.Alpha = 1;
                    p.fadeOut(1, 0);
                    p.Velocity.Y = Game1.RandomFloat(10, 30, 10f);

                    Game1.Particles.Add(
                        p);
                }

                if (Game1.RandomNumber.Next(10) > 4)
                    Game1.Particles.Add(new P_Dust(pos3b + new Vector3(Game1.RandomNumber.Next(-28, 28), Game1.RandomNumber.Next(52), Game1.RandomNumber.Next(-24, 24)),
                        new Vector3(Game1.RandomFloat(-100, 100, 100f), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-100, 100, 100)),
                        new Vector3(1, 0, 1),
                        new Color(255, 255, 255), 1, 0));
                else
                {
                    P_RobParticle p = new P_RobParticle(pos3b + new Vector3(Game1.RandomNumber.Next(-24, 24), Game1.RandomNumber.Next(0, 48), Game1.RandomNumber.Next(-4, 20)),
                               new Vector3(4, 0, 1),
                               new Color(255, 255, 255), Game1.RandomFloat(40, 60, 10), Game1.RandomFloat(70, 80, 10f), Game1.RandomFloat(10, 40, 100f), "Default", new Vector3(0, 0, 0));
                    p.sineX();
                    p.glow = true;
                    p.scaleWobble();
                    p.Alpha = 1;
                    p.fadeOut(1, 0);
                    p.Velocity.Y = Game1.RandomFloat(10, 30, 10f);
                    Game1.Particles.Add(p);
                }

                // The third spawner reads borg's current position rather than pos3c, because
                // borgMove moved him about 128 units to the right.
                if (Game1.RandomNumber.Next(10) > 4)
                    Game1.Particles.Add(new P_Dust(borg.getPosition() + new Vector3(Game1.RandomNumber.Next(-28, 28), Game1.RandomNumber.Next(52), Game1.RandomNumber.Next(-24, 24)),
                        new Vector3(Game1.RandomFloat(-100, 100, 100f), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-100, 100, 100)),
                        new Vector3(1, 0, 1),
                        new Color(255, 255, 255), 1, 0));
                else
                {
                    P_RobParticle p = new P_RobParticle(borg.getPosition() + new Vector3(Game1.RandomNumber.Next(-24, 24), Game1.RandomNumber.Next(0, 48), Game1.RandomNumber.Next(-4, 20)),
                              new Vector3(4, 0, 1),
                              new Color(255, 255, 255), Game1.RandomFloat(40, 60, 10), Game1.RandomFloat(70, 80, 10f), Game1.RandomFloat(10, 40, 100f), "Default", new Vector3(0, 0, 0));
                    p.sineX();
                    p.glow = true;
                    p.scaleWobble();
                    p.Alpha = 1;
                    p.fadeOut(1, 0);
                    p.Velocity.Y = Game1.RandomFloat(10, 30, 10f);
                    Game1.Particles.Add(p);
                }
            }
            ).Repeat(100);
            // These fades use the same timing as in startParticles, so the exit mirrors the
            // entrance.
            tweener.Tween(rex, new { Alpha = 0 }, 1f, 0.5f).Ease(Ease.SineInOut);
            tweener.Tween(rexanna, new { Alpha = 0 }, 1f, 0.7f).Ease(Ease.SineInOut);
            tweener.Tween(borg, new { Alpha = 0 }, 1f, 0.7f).Ease(Ease.SineInOut);
            tweener.Timer(3f, 0f).OnComplete(endScene);
        }

        /// <summary>
        /// Pans back to the camera center saved in sceneTriggered, and once the pan is done it
        /// calls goPlayer.
        /// </summary>
        public void endScene()
        {
            focusCameraOnTarget(ogcampos, 2,goPlayer);
        }

        public void goPlayer()
        {
            // Turns off the camera focus flag before giving the player control back.
            focusCam = false;
            Game1.player.RemovePlayerControls = false;
        }

        /// <summary>
        /// Adds nothing to the base class, so all timing comes from the tweener callbacks scheduled
        /// above.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
