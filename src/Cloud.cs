/*
 * Moves large decorative clouds across the level, high in the draw order, in two modes set by the
 * constructor's reg flag. Regular clouds drift diagonally, cast a faint offset shadow, and fade
 * toward 0.3 opacity near the camera center or the player. When a regular cloud passes the left
 * edge, it wraps back beyond the right edge with a new frame and height. Other clouds drift slowly
 * left and jump 2300 pixels back once past -300.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace BlossomTales2
{
    public class Cloud : LevelObject
    {

        bool regular = true;
        bool showShadow = true;

        public Cloud(Vector3 position, bool reg = true, float zdep = 0, int fram = -1) //Constructor
        {
            Name = "Cloud";
            Position = position;
            Size = new Vector3(64, 0, 64);



            // The same negative speed on X and Z, so regular clouds move up and to the left by 10
            // to 15 per axis on each Update, with no TimeDelta scaling.
            float speed = Game1.RandomFloat(-15, -10, 100);
            Velocity = new Vector3(speed, 0, speed);


            Row = 0;
            if (fram == -1)
            {
                Frame = Game1.RandomNumber.Next(3);
            }
            else
            {
                Frame = fram;
            }
            regular = reg;

            // A zdep of 0 means a random depth. Any other depth also replaces the speed with a
            // slow -0.12 on X only.
            if (zdep == 0)
            {
                Zdepth = Game1.RandomFloat(0, 1000, 1000);
            }
            else
            {
                Zdepth = zdep;
                Velocity = new Vector3(-0.12f, 0, 0);
            }

            if (Game1.LevelName.Contains("castle-"))
            {
                showShadow = false;
            }

            SaveToMap = false;
            Collidable = false;

            if (Game1.USE_TAOS) { TextureOffset = Game1.TextureOffsets["" + Name + ".png"]; }
            else { Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name); }

        }

        /// <summary>
        /// Empty override: touching the player does nothing.
        /// </summary>
        public override void onCollision(string xy, Player entity)
        {
        }

        public override void Update(GameTime gameTime)
        {

            if (regular)
            {
                Position += Velocity;


                if (Position.X < -700)
                {
                    Frame = Game1.RandomNumber.Next(3);
                    Position.X = Game1.CurrentLevel.Width * 64 + 200;
                    Position.Z = Game1.RandomNumber.Next(500, Game1.CurrentLevel.Height * 64);
                }

                // The fade uses whichever is nearer, the camera center or the player. At 250 away
                // Alpha is 0.5; at 100 it would be 0.2 but is raised to the 0.3 floor.
                float dist = Vector2.Distance(Game1.Camera.Center, new Vector2(Position.X, Position.Z));
                float dist2 = Vector2.Distance(new Vector2(Game1.player.Position.X, Game1.player.Position.Z), new Vector2(Position.X, Position.Z));
                if (dist2 < dist)
                {
                    dist = dist2;
                }

                if (dist < 500)
                {
                    Alpha = dist / 500;
                }
                else
                    Alpha = 1.0f;

                if (Alpha < 0.3f)
                {
                    Alpha = 0.3f;

                }
            }
            else
            {
                Position += Velocity;
                if (Position.X < -300)
                {
                    Position.X += 2300;
                }
            }
        }


        public override void Draw(SpriteBatch spriteBatch)
        {
            if (regular)
            {
                // Regular clouds are hidden while any of the four editors is debugging.
                if (!Game1.animEditor.debugging && !Game1.enemyEditor.debugging && !Game1.lightEditor.debugging && !Game1.objectEditor.debugging)
                {
                    spriteBatch.Draw(Sprite, new Vector2((int)(Position.X), (int)(Position.Z)),
                    new Rectangle(TextureOffset.X + (Frame * 146), TextureOffset.Y + (Row * 110), 146, 110),
                    Color.White * Alpha, 0.0f, new Vector2(73, 55), 4, SpriteEffects.None, 5999.0f + Zdepth);

                    if (showShadow)
                    {
                        // The shadow is offset by (126, 536), always taken from row 0, and drawn
                        // on layer 5998 + Zdepth, one below its cloud at 5999 + Zdepth.
                        spriteBatch.Draw(Sprite, new Vector2((int)(Position.X) + 126, (int)(Position.Z) + 536),
                        new Rectangle(TextureOffset.X + (Frame * 146), TextureOffset.Y + ( 0), 146, 110),
                        Color.Black * 0.1f, 0.0f, new Vector2(73, 55), 4, SpriteEffects.None, 5998.0f + Zdepth);
                    }
                }
            }
            else
            {
                // The layer is Zdepth minus X/50000, so overlapping clouds that share a Zdepth are
                // ordered by X.
                spriteBatch.Draw(Sprite, new Vector2((int)(Position.X), (int)(Position.Z)),
                new Rectangle(TextureOffset.X + (Frame * 146), TextureOffset.Y + (Row * 110), 146, 110),
                Color.White * Alpha, 0.0f, new Vector2(73, 55), 4, Se, Zdepth - Position.X / 50000);

            }
        }

    }
}
