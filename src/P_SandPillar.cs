/*
 * A sand pillar that erupts once and plays a six-frame animation. The constructor picks the sprite
 * row by level and then calls doonce. Doonce adds the sound, a shockwave and dust particles,
 * starts a fade-and-grow tween, and damages the player if they overlap at that moment. Update
 * advances the tween and the frame timer, both scaled by Game1.TimeDelta, and ends the pillar
 * after frame 5.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GlideUtils;

namespace BlossomTales2
{
    public class P_SandPillar : Particle
    {
        public P_SandPillar(Vector3 position)
        {
            Position = position;
            Size = new Vector3(10, 10, 8);

            // Row must be set before doonce too, because the damage check reads it.
            Row = 432;
            if (Game1.LevelName == "castle-minotaurThrone.tmx")
                Row = 732;
            doonce();

            Alpha = 2f;
        }

        void doonce()
        {
            Game1.playSoundCue("blank146", Position);
            Game1.Particles.Add(new T_Shockwave(Position + new Vector3(2, 0, 0), shockOpacityTop: 10, shockOpacityBottom: 5, scaleTarget: 6, delay: 0));
            // Ten dust particles spawn at random spots around the base, each with a sideways sine
            // wobble and its own fade.
            for (int i = 0; i < 10; i++)
            {
                P_RobParticle p = new P_RobParticle(Position + new Vector3(Game1.RandomNumber.Next(-16, 16), 0, Game1.RandomNumber.Next(4, 8)), new Vector3(1, 0, 1), 
                    new Color(212, 166, 101), Game1.RandomNumber.Next(3, 6), 0, speed: 1f, myVelocity: new Vector3(Game1.RandomNumber.Next(-3,3), Game1.RandomNumber.Next(2,5), 0));
                p.sineX();
                p.fadeOut(Game1.RandomFloat(20, 50, 100), 0);
                Game1.Particles.Add(p);
            }

            tweener.Tween(this, new { Alpha = 0f, Scale = Game1.RandomFloat(500, 700, 100) }, Game1.RandomFloat(70, 100, 100));
            // The overlap test runs only once, at spawn, so a player who walks into the pillar
            // later takes no damage.
            Rectangle rect = GetRectangle();
            if (rect.Intersects(Game1.player.GetRectangle()))
            {
                // Row 432 deals 1 damage and the throne level's Row 732 deals 2; the value 500
                // only separates the two rows.
                if (Row < 500)
                {
                    Game1.player.DamageMe(Position, 1, 8f, false);
                }
                else
                {
                    Game1.player.DamageMe(Position, 2, 8f, false);
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            // The int cast truncates the scaled milliseconds. For example, 16 ms at a TimeDelta of
            // 0.5 adds 8. At a TimeDelta of 1, the six frames take about 360 ms in all.
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 60)
            {
                Timer = 0;
                Frame++;
                if (Frame > 5)
                    Alive = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Unlike most particles here, the height Y is not subtracted, and the origin (6, 29)
            // is near the bottom of the 13x32 cell, so the pillar stands up from its base point.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(848 + Frame * 13, Row, 13, 32), Color.White * Alpha, 0f, new Vector2(6, 29), 
                Scale, SpriteEffects.None, Position.Z + Zdepth);
        }
    }
}
