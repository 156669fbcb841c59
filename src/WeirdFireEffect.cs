/*
 * Five explosion particle types that share one pattern. Each constructor places the particle, sets
 * a random Zdepth and starts a scale tween. Update advances Frame on a millisecond timer while
 * running the tween, and Draw reads one cell of a horizontal strip on the shared tileset. The L,
 * M, S and SM variants take a starting scale, and S and SM also add 20 dust and 20 fire particles
 * when built. The variants differ in cell size, strip position, frame count and step time, which
 * together set how long each animation runs.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace BlossomTales2
{
    public class WeirdFireExplosion_L : Particle
    {
        public WeirdFireExplosion_L(Vector3 position, float scale = 4f)
        {
            Position = position;
            Zdepth = Game1.RandomFloat(1600, 1700, 100);
            Scale = scale;
            // Next's upper bound is exclusive, so with the default scale of 4 the tween target is
            // 4 or 5.
            this.scaleThis(Game1.RandomNumber.Next((int)this.Scale, (int)this.Scale + 2), 0.8f);
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            // At 50 ms per step, with death when Frame passes 10, this runs eleven frames, about
            // 550 ms.
            if (Timer > 50)
            {
                Frame++;
                Timer = 0;
                if (Frame > 10)
                {
                    Alive = false;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Subtracting Y raises the sprite on screen for positions above the ground, while
            // depth still uses only Z.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z-(int)Position.Y),
                new Rectangle(0 + Frame * 89, 686, 89, 89),
                Color.White * Alpha, 0, new Vector2(44), Scale, 0, (int)Position.Z + Zdepth);

        }
    }

    public class WeirdFireExplosion_M : Particle
    {
        public WeirdFireExplosion_M(Vector3 position, float scale = 4f)
        {
            Position = position;
            Zdepth = Game1.RandomFloat(1600, 1700, 100);
            Scale = scale;
            this.scaleThis(Game1.RandomNumber.Next((int)this.Scale, (int)this.Scale + 2), 0.8f);
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > 50)
            {
                Frame++;
                Timer = 0;
                if (Frame > 9)
                {
                    Alive = false;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Cells are 57 by 57 on row 629 with origin 28, so Frame 9 reads x 513.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z-(int)Position.Y),
                new Rectangle(0 + Frame * 57, 629, 57, 57),
                Color.White * Alpha, 0, new Vector2(28), Scale, 0, (int)Position.Z + Zdepth);

        }
    }

    public class WeirdFireExplosion_S : Particle
    {
        public WeirdFireExplosion_S(Vector3 position, float scale = 4f)
        {
            Position = position;
            Zdepth = Game1.RandomFloat(1600, 1700, 100);
            Scale = scale;
            // The +4 bound widens the range to Scale through Scale + 3, so the default 4 yields 4
            // to 7.
            this.scaleThis(Game1.RandomNumber.Next((int)this.Scale, (int)this.Scale + 4), 0.8f);
            for (int i = 0; i < 20; i++)
            {
                // Dust starts within -20 to +19 of X and 2 to 7 units past Z, and ran3 gives it a
                // size of 1 or 2 on X and Z.
                int ran = Game1.RandomNumber.Next((int)Position.X - 20, (int)Position.X + 20);
                int ran2 = Game1.RandomNumber.Next((int)Position.Z + 2, (int)Position.Z + 8);
                int ran3 = Game1.RandomNumber.Next(1, 3);
                Game1.Particles.Add(new P_Dust(new Vector3(ran, Game1.RandomNumber.Next(20, 40), ran2),
                    new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(0, 600, 100),Game1.RandomFloat(-100, 100, 100)),
                    new Vector3(ran3, 0, ran3), new Color(255,200, 100), 1, 0));
                Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-28, 28), 
                        Game1.RandomNumber.Next(16, 48), Game1.RandomNumber.Next(-2, 4)), 
                    new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100)), 0));
            }
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            // At 30 ms per step over ten frames, this lasts about 300 ms.
            if (Timer > 30)
            {
                Frame++;
                Timer = 0;
                if (Frame > 9)
                {
                    Alive = false;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Cells are 15 by 15 from x 704 on row 145 with origin 7, so Frame 9 reads x 839.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z-(int)Position.Y),
                new Rectangle(704 + Frame * 15, 145, 15, 15),
                Color.White * Alpha, 0, new Vector2(7), Scale, 0, (int)Position.Z + Zdepth);
        }
    }

    public class WeirdFireExplosion_SM : Particle
    {
        public WeirdFireExplosion_SM(Vector3 position, float scale = 4f)
        {
            Position = position;
            Zdepth = Game1.RandomFloat(1600, 1700, 100);
            Scale = scale;
            this.scaleThis(Game1.RandomNumber.Next((int)this.Scale, (int)this.Scale + 2), 0.8f);
            for (int i = 0; i < 20; i++)
            {
                int ran = Game1.RandomNumber.Next((int)Position.X - 20, (int)Position.X + 20);
                int ran2 = Game1.RandomNumber.Next((int)Position.Z + 2, (int)Position.Z + 8);
                int ran3 = Game1.RandomNumber.Next(1, 3);
                // Velocities here have a zero Y component and a -900 to 900 range on X and Z. S
                // passes -200 to 200 on X and Z and its own range for Y, so SM debris spreads
                // flat.
                Game1.Particles.Add(new P_Dust(new Vector3(ran, Game1.RandomNumber.Next(20, 40), ran2),
                    new Vector3(Game1.RandomFloat(-900, 900, 100), 0,Game1.RandomFloat(-900, 900, 100)),
                    new Vector3(ran3, 0, ran3), 
                    new Color(255,200, 100), 1, 0));
                Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-28, 28), 
                        Game1.RandomNumber.Next(16, 48), Game1.RandomNumber.Next(-2, 4)), 
                    new Vector3(Game1.RandomFloat(-900, 900, 100), 0,Game1.RandomFloat(-900, 900, 100)), 0));
            }
            
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            // At 25 ms per step this is the fastest variant, about 250 ms for ten frames.
            if (Timer > 25)
            {
                Frame++;
                Timer = 0;
                if (Frame > 9)
                {
                    Alive = false;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Cells are 25 by 25 from x 736 on row 208, so Frame 9 reads x 961.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z-(int)Position.Y),
                new Rectangle(736 + Frame * 25, 208, 25, 25),
                Color.White * Alpha, 0, new Vector2(12), Scale, 0, (int)Position.Z + Zdepth);
        }
    }

    public class WhiteCircleExplosion : Particle
    {
        public WhiteCircleExplosion(Vector3 position)
        {
            Position = position;
            Zdepth = Game1.RandomFloat(1600, 1700, 50);
            // Scale is first rolled from RandomFloat(25, 50, 10), then truncated and rolled again
            // to that whole number or one more as the tween target; this variant takes no scale
            // argument.
            Scale = Game1.RandomFloat(25, 50, 10);
            this.scaleThis(Game1.RandomNumber.Next((int)this.Scale, (int)this.Scale + 2), 0.8f);
            
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > 60)
            {
                Frame++;
                Timer = 0;
                if (Frame > 5)
                {
                    Alive = false;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Cells are 32 by 32 from x 512 on row 128 with origin (16, 20); the particle ends
            // after six frames, when Frame passes 5.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z-(int)Position.Y),
                new Rectangle(512 + Frame * 32, 128, 32, 32),
                Color.White * Alpha, 0, new Vector2(16, 20), Scale, 0, (int)Position.Z + Zdepth);

        }
    }
}
