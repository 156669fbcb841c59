/*
 * An egg that falls from height 700 under gravity and bursts on landing, hurting a player inside
 * the impact box and spawning a BabyVulture enemy. Its ground shadow fades in and shrinks as it
 * drops. All movement pauses while the player plays the get-item animation or narrator or dialogue
 * lines are queued.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class VultureEgg : LevelObject
    {
        float shadowAlpha = 0f;
        float shadowScale = 4f;

        public VultureEgg(Vector3 position)
        {
            Name = "VultureEgg";
            Position = position;
            Position.Y = 700;
            Size = new Vector3(16, 16, 10);
        }

        public override void Update(GameTime gameTime)
        {
            if (Game1.player.CurrentAnimation != Player.Animations.GetItem && Game1.Narrator.DLines.Count < 1 && Game1.Dialoger.DLines.Count < 1)
            {
                if (Position.Y > 0)
                {
                    // Speed grows by 0.2 per update up to 12; from rest it reaches that cap after
                    // 60 updates, having fallen about 366 units, and lands after roughly 88
                    // updates in total.
                    if (Velocity.Y > -12)
                        Velocity.Y -= 0.2f;

                    Position.Y += Velocity.Y;
                }
                else
                {
                    Position.Y = 0;
                    // Die marks the egg dead and spawns the chick, but the damage check below
                    // still runs in this update.
                    Die();

                    Rectangle plrRect = Game1.player.GetRectangle();
                    // The impact box is 150 by 128 and centred on the landing X,Z; any overlap
                    // with the player's rectangle deals damage.
                    Rectangle impactRect = new Rectangle((int)Position.X - 75, (int)Position.Z - 64, 150, 128);

                    if (plrRect.Intersects(impactRect))
                        Game1.player.DamageMe(Position, 1, 8, true);
                }

                // Shadow opacity climbs 0.02 per active update, reaching about 0.4 after 20
                // updates.
                if (shadowAlpha < 0.4f)
                    shadowAlpha += 0.02f;

                // Shadow size follows height: 4 + 700/150 ≈ 8.67 at the start, 4 on the ground.
                shadowScale = 4 + (Position.Y / 150);
            }
        }

        private void Die()
        {
            Game1.playSoundCue("blank059");
            Game1.Camera.Shake(8f, 0.95f);

            Game1.Particles.Add(new SmokePuff(Position, 4, 4));

            Game1.Particles.Add(new Giblet(Position, new Vector3(Game1.RandomFloat(-700, 700, 100), Game1.RandomFloat(500, 900, 100), Game1.RandomFloat(-700, 700, 100)), 57, true));
            Game1.Particles.Add(new Giblet(Position, new Vector3(Game1.RandomFloat(-700, 700, 100), Game1.RandomFloat(500, 900, 100), Game1.RandomFloat(-700, 700, 100)), 58, true));

            Alive = false;
            Game1.CurrentLevel.Enemies.Add(new BabyVulture(Position));
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Egg and shadow come from fixed cells of the shared tileset; the egg is raised by its
            // height, while the shadow stays at ground Z.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(16 * 41, 19 * 16, 16, 18), Color.White, 0, new Vector2(8, 14), 4, SpriteEffects.None, Position.Z + Zdepth);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(16 * 41, 19 * 16 + 19, 16, 11), Color.White * shadowAlpha, 0, new Vector2(8, 5), shadowScale, SpriteEffects.None, 5 + Zdepth);
        }
    }
}
