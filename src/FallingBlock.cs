/*
 * A block dropped from a height of 700 that accelerates downward and shatters on reaching the
 * ground. On impact it shakes the camera and damages the player if they stand within its impact
 * area. The fall only runs while no item pickup animation or dialogue is active. Die spawns the
 * smoke and debris and clears Alive. Draw renders the block lifted by its height, plus a ground
 * shadow scaled by that height.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace BlossomTales2
{
    public class FallingBlock : LevelObject
    {
        public float maxSpeed = 11;
        public float speedTo = 0.2f;
        public FallingBlock(Vector3 position, bool playSound = true)
        {
            Name = "FallingBlock";
            Position = position;
            Position.Y = 700;
            Size = new Vector3(16, 16, 10);
            Frame = 0;
			if (playSound)
				Game1.playSoundCue("blank082");
            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>(@"Sprites/LevelObjects/" + Name);
        }

        public override void Update(GameTime gameTime)
        {
            if (Game1.player.CurrentAnimation != Player.Animations.GetItem && Game1.Narrator.DLines.Count < 1 && Game1.Dialoger.DLines.Count < 1)
            {
                if (Position.Y > 0)
                {
                    // Speed is checked before the step, so it can pass maxSpeed by up to one step;
                    // for example, -10.9 becomes -11.1.
                    if (Velocity.Y > -maxSpeed)
                        Velocity.Y -= speedTo * Game1.TimeDelta;
                    Position.Y += Velocity.Y * Game1.TimeDelta;
                }
                else
                {
                    Position.Y = 0;
                    Die();
					// On this level, the impact also leaves a TempPit and writes 27 into the
					// collision grid cell, indexed by row as Z over 64 and by column as X over 64.
					if (Game1.LevelName == "temple-vultureBoss.tmx")
					{
						Game1.CurrentLevel.LevelObjects.Add(new TempPit(Position, 0));
						Game1.CurrentLevel.Grid_Collision[(int)Position.Z / 64, (int)Position.X / 64] = 27;
					}
                    Rectangle player = Game1.player.GetRectangle();
                    // The hit box is 128 by 120 around the landing point.
                    Rectangle rec = new Rectangle((int)(Position.X) - 64, (int)(Position.Z) - 60, 128, 120);
                    if (player.Intersects(rec))
                    {
                        Game1.player.DamageMe(Position, 1, 8, true);
                    }
                }
            }
        }

        void Die()
        {
            Game1.playSoundCue("blank059");
            Game1.Camera.Shake(8, 0.95f);
            Game1.Particles.Add(new SmokePuff(Position, 4, 4, false));
            for (int i = 0; i < 4; i++)
            {
                Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(3, 7, 5, 9), Game1.RandomNumber.Next(300, 305), true, true, 1f));
            }
            Alive = false;
        }

        /// <summary>
        /// Shadow alpha is 0.7 minus Y/1000 and its scale is 4 plus Y/100. At Y 700 the shadow is
        /// invisible at scale 11, and on the ground it has alpha 0.7 at scale 4. The shadow frame
        /// sits 64 pixels into the sheet.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            //sprite
            spriteBatch.Draw(
                Sprite,
                new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y + Row * 32, 32, 32),
                Color.White, 0, new Vector2(16, 25), 4,
                SpriteEffects.None, Position.Z + Zdepth);
            //shadow
            spriteBatch.Draw(
                Sprite,
                new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(TextureOffset.X + 64, TextureOffset.Y + Row * 32, 32, 32),
                Color.White * (0.7f - Position.Y/1000), 0, new Vector2(16, 25), 4 + Position.Y/100,
                SpriteEffects.None, 5 + Zdepth);
        }
    }
}
