/*
 * Spawns a collectible that appears high above its drop point, grows in with a springy scale
 * tween, then glides down to hover just above the ground. Two shockwaves and two light orbs fire
 * on creation. Each update advances the tweens, ramps a beam light up, sheds colored sparks and
 * recomputes a ground glow from the current height. When it is low enough and the player's
 * footprint overlaps its own, it removes itself and takes away the player's controls.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class Ingredient : Particle
    {
        /// <summary>
        /// 0 while the item is live; set to 1 on pickup. Draw only renders at 0, and only a nonzero
        /// stage makes the beam fade.
        /// </summary>
        int stage;
        float pAlpha;
        /// <summary>
        /// Beam light opacity: starts at 0.1 and climbs to 0.5 while stage is 0.
        /// </summary>
        float lightAlpha = 0.1f;
        /// <summary>
        /// Width and height of the ground glow in Draw_Lights, derived from height in each Update.
        /// </summary>
        float pScale = 4;

        public Ingredient(Vector3 position, int number)
        {
            Position = position;
            Velocity = new Vector3(0);
            Size = new Vector3(8);
            Zdepth = Game1.RandomFloat(0, 1000, 1000f);

            Row = number;

            Scale = 0;

            // Y is forced to 800 whatever the passed position held, so the item and the effects
            // created below all start 800 units above the ground.
            Position.Y = 800;

            // Grows from Scale 0 to 4 over one second, then plays a sound cue and tweens Position
            // down to Y = 32 over three seconds, keeping X and Z.
            tweener.Tween(this, new { Scale = 4 }, 1, 0).Ease(Ease.BackOut).OnComplete(() =>
                {
                    Game1.playSoundCue("blank021");
                    GlideUtils.GlideVector3.TweenVector3(tweener, this, "Position", new Vector3(Position.X, 32, Position.Z), 3, 0).Ease(Ease.BackOut);
                });

            Game1.Particles.Add(new Shockwave(new Vector3(Position.X, Position.Y, Position.Z), 0, 8, 0));
            LightOrb l1 = new LightOrb(new Vector3(Position.X, Position.Y, Position.Z));
            l1.scaleThis(25, 2, true, 0, 0);
            Game1.Particles.Add(l1);

            Game1.Particles.Add(new Shockwave(new Vector3(Position.X, Position.Y, Position.Z), 0, 8, 0));
            LightOrb l2 = new LightOrb(new Vector3(Position.X, Position.Y, Position.Z));
            // Same burst as the first orb but starting 0.2 seconds later, so the two flashes
            // overlap rather than coincide. Both orbs remove themselves when their fade-out tween
            // completes.
            l2.scaleThis(25, 2, true, 0, 0.2f);
            Game1.Particles.Add(l2);
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            // Rises 0.005 per update, so going from 0.1 to just past 0.5 takes about 80 updates.
            if (stage == 0)
            {
                if (lightAlpha < 0.5f)
                { 
                lightAlpha += 0.005f;
                }
            }
            else
            {
                if (lightAlpha > 0.01f)
                { 
                    lightAlpha -= 0.005f;
                }
                else
                {
                    Alive = false;
                }
            }


            // The descent ends at Y = 32, so pickup is possible only near the end of the
            // three-second glide, and the test uses only the X/Z footprint.
            if (Position.Y < 40)
            {
                Rectangle p = Game1.player.GetRectangle();

                if (GetRectangle().Intersects(p))
                {
                    stage = 1;
                    Alive = false;
                    // The player keeps no control after pickup; whatever handles the item next has
                    // to give it back.
                    Game1.player.RemovePlayerControls = true;
                }
            }

            Timer += gameTime.ElapsedGameTime.Milliseconds;

            // One spark about every 80 ms, up to 20 units left or right of the item. It is green
            // by default and recolored for Row 1 and Row 2.
            if (Timer > 80)
            {
                Timer = 0;
                P_RobParticle spark = new P_RobParticle(Position + new Vector3(Game1.RandomNumber.Next(-20, 20),0,0), new Vector3(Game1.RandomNumber.Next(1, 3)), new Color(106, 219, 59), 4, 5, Game1.RandomFloat(10, 40, 100f), "Default", Vector3.Zero);
                if (Row == 1) { spark.Colour = new Color(250, 165, 1); }
                if (Row == 2) { spark.Colour = new Color(161, 220, 245); }
                spark.sineX();
                spark.glow = true;
                spark.Alpha = 1;
                spark.fadeOut(Game1.RandomNumber.Next(3, 4), 0);
                spark.Velocity.Y = Game1.RandomFloat(3, 12, 10);
                Game1.Particles.Add(spark);
            }

            // Glow follows height: at Y = 800, pAlpha = 0.5 - 0.4 = 0.1 and pScale = 4 - 1.6 =
            // 2.4; at Y = 32, pAlpha = 0.484 and pScale = 3.936.
            pAlpha = 0.5f - (Position.Y / 2000);
            pScale = 4 - (Position.Y / 500);

            
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Row picks one of three sprites with their own pivots; any other Row value draws
            // nothing.
            if (stage == 0)
            {
                if (Row == 0)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, ((int)Position.Z - (int)Position.Y)),
                        new Rectangle(800, 341, 23, 24), Color.White * 1.0f, 0, new Vector2(12, 20), Scale, SpriteEffects.None, (int)Position.Z + Zdepth);
                }
                else if (Row == 1)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, ((int)Position.Z - (int)Position.Y)),
                        new Rectangle(800, 365, 29, 29), Color.White * 1.0f, 0, new Vector2(15, 25), Scale, SpriteEffects.None, (int)Position.Z + Zdepth);
                }
                else if (Row == 2)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, ((int)Position.Z - (int)Position.Y)),
                        new Rectangle(800, 394, 35, 28), Color.White * 1.0f, 0, new Vector2(17, 24), Scale, SpriteEffects.None, (int)Position.Z + Zdepth);
                }
            }
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // Both lights sit at ground level (Z alone, no height offset), so the beam stays put
            // while the item descends. The second sprite is stretched twice as wide as tall.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, ((int)Position.Z)),
                     new Rectangle(293, 802, 72, 222), Color.White * lightAlpha, 0, new Vector2(36, 188), Scale, SpriteEffects.None, 0);

            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, ((int)Position.Z)),
                    new Rectangle(496, 496, 48, 48), Color.White * pAlpha, Rotation, new Vector2(24, 26), new Vector2(pScale * 2, pScale), Se, 0);
        }
    }
}
