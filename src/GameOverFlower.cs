/*
 * Flower burst that stays invisible (Alpha and Scale start at 0) until RunAnimation is called.
 * RunAnimation stops pending tweens and sets fakePortal, which makes Update stream glowing
 * particles. It then grows the flower over 1.1 s. When that finishes it flashes the screen and
 * shrinks the flower over 0.8 s. The start of the shrink fires camera shake, lights and a one-off
 * burst of 100 particles, about one in ten of them butterflies made through makeB. When the shrink
 * completes the flower is removed and the stream stops. Draw tilts the sprite only while Scale
 * exceeds 4.5.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class GameOverFlower : Particle
    {
        /// <summary>
        /// Lift subtracted from screen Y in Draw; tweened from 0 to 1 during the growth phase.
        /// </summary>
        public float offsety;
        /// <summary>
        /// While true, Update spawns a glowing particle on its 40 ms tick.
        /// </summary>
        private bool fakePortal;

        public GameOverFlower(Vector3 position)
        {
            Position = position;
            Zdepth = Game1.RandomFloat(500, 1000, 10f);
            Alpha = 0;
            Scale = 0;
        }

        /// <summary>
        /// Builds one butterfly with a random colour and hands it to Game1.Particles, which then
        /// updates and removes it.
        /// </summary>
        private void makeB(Vector3 pos)
        {
            var p = new GameOverButterfly(pos, new Vector3(Game1.RandomNumber.Next(1, 4)),
                new Color(Game1.RandomNumber.Next(255), Game1.RandomNumber.Next(255), Game1.RandomNumber.Next(255)),
                4f, Game1.RandomFloat(70, 80, 10f), Game1.RandomFloat(10, 40, 100f));
            Game1.Particles.Add(p);
        }

        public void RunAnimation()
        {
            // Stops any tweens already queued on this particle before the new sequence is started.
            tweener.Cancel();
            fakePortal = true;
            Game1.playSoundCue("blank045");
            Game1.Camera.Shake(20f, 0.98f);
            Game1.fadeController.flashScreen(Color.White, null, delayin: 0.0f, fadeTime: 1.0f, sustain: 0.2f, reverse: true,
                repeatTimes: 1);
            // Growth phase: over 1.1 s with a SineOut ease, Scale reaches 4 and Alpha 80.
            // Everything after this is chained from its OnComplete.
            tweener.Tween(this, new
                {
                    Alpha = 80,
                    Scale = 4,
                    offsety = 1
                }, 1.1f, 0f).Ease(Ease.SineOut)
                .OnComplete(() =>
                {
                    Game1.fadeController.flashScreen(Color.White, null, delayin: 0.0f, fadeTime: 1.0f, sustain: 0.2f, reverse: true,
                        repeatTimes: 1);
                    Game1.playSoundCue("blank021");
                    Game1.fadeController.flashScreen(Color.White, null, delayin: 0.0f, fadeTime: 1.0f, sustain: 0.2f, reverse: true,
                        repeatTimes: 1);
                    // Shrink phase: Scale returns to 0 over 0.8 s with a BackOut ease. The OnBegin
                    // callback fires the burst once, as this tween starts.
                    tweener.Tween(this, new
                    {
                        Alpha = 60,
                        Scale = 0,
                    }, 0.8f, 0f).Ease(Ease.BackOut)
                        .OnBegin(() =>
                        {
                            Game1.Camera.Shake(20f, 0.98f);
                            Game1.makeParticleExplosion(Position, Color.White, 50, 15, 0.5f);
                            Game1.makeRadialLight(Position, Color.White, 12, 1f, 0, 1f);
                            Game1.makeLightOrb(Position, 30, 1f, 0, 4);
                            Game1.fadeController.flashScreen_Lights(Color.White, null, delayin: 0.0f, fadeTime: 1.0f,
                                sustain: 0.4f, reverse: true, repeatTimes: 1);
                            Game1.player.Timer = 0;
                            // Each of the 100 points lies within -48..47 on X and Z at the
                            // flower's height. Next(10) > 8 holds only for 9, so roughly one in
                            // ten becomes a butterfly and the rest become glow particles.
                            for (int i = 0; i < 100; i++)
                            {
                                var pos = Position +
                                          new Vector3(Game1.RandomNumber.Next(-48, 48), 0,
                                              Game1.RandomNumber.Next(-48, 48));
                                Console.WriteLine("making parts 1");
                                if (Game1.RandomNumber.Next(10) > 8)
                                {
                                    makeB(pos);
                                }
                                else
                                {
                                    // Same glow particle setup as the Update stream: sine sway,
                                    // glow, wobbling scale, full alpha, a fade, and a random
                                    // upward Y velocity.
                                    var p = new P_RobParticle(pos, new Vector3(Game1.RandomNumber.Next(1, 4)),
                                        new Color(Game1.RandomNumber.Next(255), Game1.RandomNumber.Next(255),
                                            Game1.RandomNumber.Next(255)),
                                        Game1.RandomFloat(40, 60, 10f), Game1.RandomFloat(70, 80, 10f),
                                        Game1.RandomFloat(10, 40, 100f), "Default", new Vector3());
                                    p.sineX();
                                    p.glow = true;
                                    p.scaleWobble();
                                    p.Alpha = 1f;
                                    p.fadeOut(Game1.RandomNumber.Next(3, 4), 0f);
                                    p.Velocity.Y = Game1.RandomFloat(10, 30, 10f);
                                    Game1.Particles.Add(p);
                                }
                            }
                        }).OnComplete(() =>
                        {
                            // Clearing fakePortal in the same callback ends the particle stream
                            // exactly when the flower is removed.
                            Alive = false;
                            fakePortal = false;
                        });
                });
        }

        public override void Update(GameTime gameTime)
        {
            // Every phase and callback of RunAnimation depends on this call advancing the tweener
            // each frame.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            if (fakePortal)
            {
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                // 40 ms throttle; with 16 ms frames, Timer reaches 48 on the third frame, so a
                // particle is considered every third frame.
                if (Timer > 40f)
                {
                    Timer = 0f;
                    var pos = Position + new Vector3(Game1.RandomNumber.Next(-48, 48), 0,
                              Game1.RandomNumber.Next(-48, 48));
                    // Next(10) <= 8 holds for 0..8, so nine ticks in ten spawn a particle and the
                    // tenth spawns nothing.
                    if (Game1.RandomNumber.Next(10) <= 8)
                    {
                        var p = new P_RobParticle(pos, new Vector3(Game1.RandomNumber.Next(1, 4)),
                            new Color(Game1.RandomNumber.Next(255), Game1.RandomNumber.Next(255),
                                Game1.RandomNumber.Next(255)),
                            Game1.RandomFloat(40, 60, 10f), Game1.RandomFloat(70, 80, 10f),
                            Game1.RandomFloat(10, 40, 100f), "Default", new Vector3());
                        p.sineX();
                        p.glow = true;
                        p.scaleWobble();
                        p.Alpha = 1f;
                        p.fadeOut(Game1.RandomNumber.Next(3, 4), 0f);
                        p.Velocity.Y = Game1.RandomFloat(10, 30, 10f);
                        Game1.Particles.Add(p);
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Above 4.5, rotation grows by 0.1 radian per unit of extra scale; for example, Scale
            // 6 tilts by 0.15 radians. At or below 4.5 the sprite is drawn unrotated.
            if (Scale > 4.5f)
            {
                spriteBatch.Draw(Game1.masterTileset,
                    new Vector2((int) Position.X, (int)Position.Z - offsety), new Rectangle(1088, 592, 32, 32),
                    Colour * Alpha, 0f+((Scale-4.5f)*0.1f), new Vector2(16, 16), Scale, SpriteEffects.None,
                    (int) Position.Z + Zdepth);
            }
            else
            {
                spriteBatch.Draw(Game1.masterTileset,
                    new Vector2((int) Position.X, (int)Position.Z - offsety), new Rectangle(1088, 592, 32, 32),
                    Colour * Alpha, 0, new Vector2(16, 16), Scale, SpriteEffects.None,
                    (int) Position.Z + Zdepth);
            }
        }
    }
}
