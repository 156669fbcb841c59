/*
 * A pulsing orb that flies straight at a fixed step per update, shedding pink dust, and can be
 * sent back by the player's shield. While unreflected, it hurts the player on contact and collides
 * with walls after a short grace period. Once reflected, it ignores walls and the player and
 * instead destroys the first WasteSkull it overlaps. Die plays the burst and, for a reflected orb,
 * makes one more sweep for a nearby WasteSkull; leaving the level removes the orb without that
 * burst.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class Skull_Orb : Projectile
    {
        /// <summary>
        /// Set once the shield sends the orb back. It turns off wall and player collision and turns
        /// on the WasteSkull search.
        /// </summary>
        bool playerRicd = false;
        Color colour = new Color(255, 165, 250);
        /// <summary>
        /// Updates left before wall collision starts, so an orb spawned inside or against a wall is
        /// not stopped at once.
        /// </summary>
        int ignoreCollision = 50;

        public Skull_Orb(Vector3 position, Vector3 velocity)
        {
            Size = new Point(6, 6);
            Position = position;
            Velocity = velocity;
            // Scale swings back and forth between its start value and 4.5 every 0.1 s, without
            // end.
            tweener.Tween(this, new { Scale = 4.5f }, 0.1f).Repeat().Reflect();
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            if (Stopped)
            {
                Die();
            }
            else
            {
                // The orb sinks one unit per update until it reaches height 48.
                if (Position.Y > 48)
                    Position.Y--;
                for (int i = 0; i < 2; i++)
                {
                    int XX = Game1.RandomNumber.Next((int)Position.X - 28, (int)Position.X + 28);
                    int ZZ = Game1.RandomNumber.Next((int)Position.Z - 16, (int)Position.Z + 16);

                    // Dust size is 1 or 2, because the upper bound of Next is exclusive.
                    int diff = Game1.RandomNumber.Next(1, 3);
                    Game1.Particles.Add(new P_Dust(new Vector3(XX, 32, ZZ + 12), new Vector3(Game1.RandomFloat(-200, 200, 100f), Game1.RandomFloat(20, 200, 100f), Game1.RandomFloat(-100, 100, 100f)), new Vector3(diff, 0, diff), colour, 1, 0));
                }
                if (ignoreCollision > 0)
                    ignoreCollision--;
                Position.X += Velocity.X;
                // Walls only stop the orb once the grace count reaches 0, and never after a
                // reflection, so a returned orb passes through walls.
                if (ignoreCollision < 1 && playerRicd == false)
                    CollisionX();
                if (Stopped == false)
                {
                    Position.Z += Velocity.Z;
                    if (ignoreCollision < 1 && playerRicd == false)
                        CollisionZ();
                }
                // A 48 by 48 box centred on the orb in the ground plane, used against both the
                // player and WasteSkull objects.
                Rectangle GetRect = new Rectangle((int)Position.X - 24, (int)Position.Z - 24, 48, 48);
                if (playerRicd)
                {
                    // Only the first overlapping WasteSkull is destroyed, because the loop breaks
                    // after Die.
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i] is WasteSkull)
                        {
                            Rectangle r3 = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                            if (r3.Intersects(GetRect))
                            {
                                Game1.Particles.Add(new SmokePuff(Game1.CurrentLevel.LevelObjects[i].Position, 4, 4));
                                Game1.CurrentLevel.LevelObjects[i].Alive = false;
                                // A skull whose Size.Y is 0 also gets an entry in
                                // Game1.Perma_Objects, keyed by level name, object name and
                                // position.
                                if (Game1.CurrentLevel.LevelObjects[i].Size.Y == 0f)
                                {
                                    Game1.Perma_Objects.Add(new PermaListItem(Game1.CurrentLevel.Name, Game1.CurrentLevel.LevelObjects[i].Name, Game1.CurrentLevel.LevelObjects[i].Position, 0));
                                }
                                Die();
                                break;
                            }
                        }
                    }
                }
                if (playerRicd == false)
                {
                    Rectangle r2 = Game1.player.GetRectangle();
                    if (r2.Intersects(GetRect))
                    {
                        // A hit only counts as blocked when the current animation's name contains
                        // Shield and the facing test passes; any other contact deals 1 damage with
                        // knockback 8. An orb no faster than 3 on either axis is therefore never
                        // blocked.
                        if (Game1.player.CurrentAnimation.ToString().Contains("Shield"))
                        {
                            // The shield only counts when the player faces the incoming orb; e.g.
                            // an orb moving right at X speed 5 is blocked only while Direction is
                            // 4. The Z tests use the same thresholds as the X tests.
                            if (Velocity.X > 3 && Game1.player.Direction == 4 ||
                                Velocity.X < -3 && Game1.player.Direction == 2 ||
                                Velocity.Z > 3 && Game1.player.Direction == 1 ||
                                Velocity.Z < -3 && Game1.player.Direction == 3)
                            {
                                // Reflection reverses and slows the orb, so Velocity (5, 0, 0)
                                // becomes (-4.5, 0, 0). The player is pushed 4 units along the
                                // orb's original travel; for example, facing 4 blocks an orb
                                // moving +X and is pushed +X.
                                playerRicd = true;
                                Velocity *= -0.9f;
                                if (Game1.player.Direction == 1)
                                {
                                    Game1.player.DamageVelocity = (new Vector3(0, 0, 4));
                                }
                                else if (Game1.player.Direction == 2)
                                {
                                    Game1.player.DamageVelocity = (new Vector3(-4, 0, 0));
                                }
                                else if (Game1.player.Direction == 3)
                                {
                                    Game1.player.DamageVelocity = (new Vector3(0, 0, -4));
                                }
                                else if (Game1.player.Direction == 4)
                                {
                                    Game1.player.DamageVelocity = (new Vector3(4, 0, 0));
                                }

                            }
                            else
                            {
                                Die();
                                Game1.player.DamageMe(Position - Velocity, 1, 8f);
                            }
                        }
                        else
                        {
                            Die();
                            Game1.player.DamageMe(Position - Velocity, 1, 8f);
                        }
                    }
                }
            }
            // Leaving the level (64 units per tile) removes the orb without the Die effects.
            if (Position.X > Game1.CurrentLevel.Width * 64 || Position.X < 0 || Position.Z > Game1.CurrentLevel.Height * 64 || Position.Z < 0 || Alpha < 0)
            {
                Alive = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(909, 304, 19, 19), Color.White * Alpha, Rotation, new Vector2(10), Scale, Se, Position.Z + (int)Position.Y + 1.62f);
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // Two glows are drawn: one at the orb's raised screen position and one at its ground
            // point, slightly dimmer.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(909, 304, 19, 19), Color.White * 0.4f, Rotation, new Vector2(10), Scale, Se, 0);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(909, 304, 19, 19), Color.White * 0.3f, Rotation, new Vector2(10), Scale, Se, 0);
        }


        public override void Die()
        {
            // The Alive guard keeps the burst from playing twice if Die is reached again.
            if (Alive)
            {
                LightOrb lo = new LightOrb(Position);
                // The light orb's scale is a random whole number from 4 to 7.
                lo.scaleThis(Game1.RandomNumber.Next(4, 8), 0.5f);
                Game1.Particles.Add(lo);
                Alive = false;
                // Twenty dust specks scatter in all directions from heights 20 to 39, just behind
                // the orb's ground point.
                for (int i = 0; i < 20; i++)
                {
                    int XX = Game1.RandomNumber.Next((int)Position.X - 20, (int)Position.X + 20);
                    int ZZ = Game1.RandomNumber.Next((int)Position.Z + 2, (int)Position.Z + 8);
                    int diff = Game1.RandomNumber.Next(1, 3);
                    Game1.Particles.Add(new P_Dust(new Vector3(XX, Game1.RandomNumber.Next(20, 40), ZZ), new Vector3(Game1.RandomFloat(-600, 600, 100f), Game1.RandomFloat(-600, 600, 100f), Game1.RandomFloat(-600, 600, 100f)), new Vector3(diff, 0, diff), colour, 1, 0));
                }
                Game1.Particles.Add(new LightCircle_Expanding(Position));
                // A reflected orb sweeps a wider 64 by 64 area and marks the first WasteSkull in
                // it dead, with a puff at the orb's position. Unlike the in-flight hit, this sweep
                // adds no Perma_Objects entry.
                if (playerRicd)
                {
                    Rectangle GetRect = new Rectangle((int)Position.X - 32, (int)Position.Z - 32, 64, 64);
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i] is WasteSkull)
                        {
                            Rectangle r3 = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                            if (r3.Intersects(GetRect))
                            {
                                Game1.Particles.Add(new SmokePuff(Position, 4, 4));
                                Game1.CurrentLevel.LevelObjects[i].Alive = false;
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
