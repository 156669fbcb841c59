/*
 * Runs an orb projectile in one of two modes chosen at construction: circling the player with
 * attack power 8, or flying straight with attack power 1. While circling, Update rebuilds its
 * position from the player each update and, after 60000 scaled milliseconds, switches it to flight
 * with an outward velocity. In flight it moves along X then Z through the base collision checks,
 * sheds blue dust, and is removed when it leaves the level or its alpha drops below zero. Both
 * modes test enemies each update, and a Stopped flag leads to Die on the next update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class B_PlayerOrb : Projectile
    {
        private bool playerOrb;
        private float playerRot;
        private int playerTimer;
        /// <summary>
        /// Orbit radius, tweened from its default of 0 to 90 over 0.9 seconds with sine easing in
        /// orbit mode.
        /// </summary>
        private float distanceAway;
        private int particleTimer;

        public float alphaTo = 1f;
        private Color colour = new Color(255, 125, 0);

        public B_PlayerOrb(Vector3 position, Vector3 velocity, bool playerorb = false, float rot = 0f)
        {
            Size = new Point(16, 14);
            Position = position;
            Position.Y = 32f;
            Velocity = velocity;
            IgnoreCollision = 30;
            // Faces the sprite along the ground-plane velocity, offset by a quarter turn.
            Rotation = VectorToAngle(new Vector2(velocity.X, velocity.Z)) - 1.57079637f;
            playerOrb = playerorb;
            playerRot = rot;
            
            if (playerorb)
            {
                tweener.Tween(this, new {distanceAway = 90 }, 0.9f).Ease(Ease.SineInOut);
                tweener.Tween(this, new { scale = 5 }, 1).Repeat().Reflect();
                AttackPower = 8;
            }
            else
            {
                tweener.Tween(this, new { scale = 5 }, 0.1f).Repeat().Reflect();
                AttackPower = 1; 
            }
        }

        public void MakePlayerOrb()
        {
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            if (Stopped)
            {
                Die();
            }
            else
            {
                if (playerOrb)
                {
                    // The angle advances 0.02 per update scaled by the time factor, and the
                    // position is set from the player's, so the orb follows the player without
                    // using Velocity; height is fixed at 20.
                    playerRot += 0.02f * Game1.TimeDelta;
                    Vector2 vector = AngleToVector(playerRot) * distanceAway;
                    Position = new Vector3(Game1.player.Position.X + vector.X, 20f, Game1.player.Position.Z + vector.Y);
                    playerTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    // Leaves orbit moving outward along its current angle at speed 8, the same
                    // direction as its offset from the player.
                    if (playerTimer > 60000)
                    {
                        playerOrb = false;
                        vector = AngleToVector(playerRot) * 8f;
                        Velocity = new Vector3(vector.X, 0f, vector.Y);
                    }
                }
                else
                {
                    particleTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    // Dust is emitted once more than 8 scaled milliseconds have built up, so at
                    // most once per update.
                    if (particleTimer > 8)
                    {
                        particleTimer = 0;
                        Game1.Particles.Add(new P_Dust(new Vector3((float)Game1.RandomNumber.Next((int)Position.X - 12, (int)Position.X + 12), (float)Game1.RandomNumber.Next(20, 40), (float)Game1.RandomNumber.Next((int)Position.Z + 2, (int)Position.Z + 8)), new Vector3(Game1.RandomFloat(-600, 600, 100f), Game1.RandomFloat(-600, 600, 100f), Game1.RandomFloat(-600, 600, 100f)), new Vector3(1f, 0f, 1f), new Color(49, 167, 255), 1, 0));
                    }
                    Position.X += Velocity.X * Game1.TimeDelta;
                    CollisionX();
                    if (!Stopped)
                    {
                        Position.Z += Velocity.Z * Game1.TimeDelta;
                        CollisionZ();
                    }
                }
                EnemyCollision(GetRectangle());
            }
            if (!playerOrb)
            {
                // Bounds are the level size in 64-unit tiles; leaving them clears Alive directly,
                // without Die's effects, and orbiting orbs skip the check.
                if (Position.X > Game1.CurrentLevel.Width * 64 || Position.X < 0f || Position.Z > (float)(Game1.CurrentLevel.Height * 64) || Position.Z < 0f || Alpha < 0f)
                {
                    Alive = false;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(850, 280, 14, 14), Color.White * Alpha, Rotation, new Vector2(7), Scale, Se, Position.Z + 16.62f);
            if (!playerOrb)
            {
                // Two fading copies trail 3 and 6 velocity steps behind; at Velocity.X 8 they sit
                // 24 and 48 pixels back.
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - (int)Velocity.X * 3, (int)Position.Z - (int)Position.Y - (int)Velocity.Z * 3), new Rectangle(850, 280, 14, 14), Color.White * Alpha * 0.6f, Rotation, new Vector2(7), Scale, Se, Position.Z + 15.62f);
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - (int)Velocity.X * 6, (int)Position.Z - (int)Position.Y - (int)Velocity.Z * 6), new Rectangle(850, 280, 14, 14), Color.White * Alpha * 0.2f, Rotation, new Vector2(7), Scale, Se, Position.Z + 14.62f);
            }
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(851, 368, 77, 59), Color.White * 0.1f, Rotation, new Vector2(60, 29), Scale - 1, Se, 0);
        }

        public override void Die()
        {
            // Keeps the light, sound and 14-particle burst to a single run if Die is called again.
            if (Alive)
            {
                Game1.makeLightOrb(Position - new Vector3(0f, 0f, -32f), 15, 0.2f, 0f, 4f);
                Game1.playSoundCue("blank156", Position);
                Alive = false;
                for (int i = 0; i < 14; i++)
                {
                    int x = Game1.RandomNumber.Next((int)Position.X - 12, (int)Position.X + 12);
                    int z = Game1.RandomNumber.Next((int)Position.Z + 2, (int)Position.Z + 12);
                    int size = Game1.RandomNumber.Next(1, 3);
                    Game1.Particles.Add(new P_Dust(new Vector3((float)x, (float)Game1.RandomNumber.Next(20, 40), (float)z), new Vector3(Game1.RandomFloat(-600, 600, 100f), Game1.RandomFloat(-600, 600, 100f), Game1.RandomFloat(-600, 600, 100f)), new Vector3((float)size, 0f, (float)size), new Color(49, 167, 255), 1, 0));
                }
            }
        }
    }
}
