/*
 * Runs a small flying enemy that hovers 20 units above the ground, keeps homing on the player and
 * flaps through six frames. Update re-aims the chase velocity every 80 ms unless it is recovering
 * from a hit. It dies only after its knockback has nearly stopped, and its death may drop a heart.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace BlossomTales2
{
    public class BabyVulture : Enemy
    {
        public BabyVulture(Vector3 position)
        {
            this.Name = "BabyVulture";
            this.Position = position;
            // Height 20 lifts it off the ground. Because Vector3 is a struct, StartPosition still
            // holds the caller's original Y.
            this.Position.Y = 20;
            this.StartPosition = position;
            this.Size = new Vector3(14, 16, 12);
            this.Health = 2;
            this.CollWithEnemies = true;
            this.puffOffset = -16;
            this.DamageOffset = 21;
            this.CollisionInts = new int[] { };
            // Uses the same rule as Update: the sprite is flipped when the player (here) or the
            // movement (later) is toward +X.
            if (Position.X < Game1.player.Position.X)
            {
                this.Se = SpriteEffects.FlipHorizontally;
            }
            if(Game1.USE_TAOS)
            {
                this.TextureOffset = Game1.TextureOffsets_Enemies[this.Name + ".png"];
            }
            else
                this.Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + this.Name);
        }

        public override void Update(GameTime gameTime)
        {
            this.tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            // While DamageTimer is 1 or more, the velocity is not re-aimed. Otherwise, every 80 ms
            // it advances frames 0–5 and retargets the player at speed 3.5.
            if(this.DamageTimer < 1)
            {
                this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if(this.Timer > 80)
                {
                    this.Timer = 0;
                    this.Frame++;
                    if(this.Frame > 5)
                    {
                        this.Frame = 0;
                    }
                    this.Velocity = GetVelocityToPlayer(3.5f, 0, 0);
                }
            }

            if (base.Velocity.X > 0)
            {
                this.Se = SpriteEffects.FlipHorizontally;
            }
            else if(base.Velocity.X < 0)
            {
                this.Se = SpriteEffects.None;
            }

            this.PositionPlusVelocities(0.4f);
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);
            // Health at 0 does not kill it until knockback is within ±4 on both X and Z, so it is
            // first carried by the hit.
            if (this.Health < 1 && this.DamageVelocity.X < 4 && this.DamageVelocity.X > -4 && this.DamageVelocity.Z < 4 && this.DamageVelocity.Z > -4)
                this.Die();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The body is drawn Y above its ground point from 36x21 cells. The second draw reuses
            // the same frame in black at 30% as a shadow on the ground.
            spriteBatch.Draw(Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(TextureOffset.X + Frame * 36, TextureOffset.Y + DamageHeight,
                36, 21), Color.White, 0, new Vector2(16, 16), Scale, Se, this.Position.Z + Zdepth);

            spriteBatch.Draw(Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z), new Rectangle(TextureOffset.X + Frame * 36, TextureOffset.Y + DamageHeight, 36, 21),
                Color.Black * 0.3f, 0, new Vector2(16, 16), Scale, Se, 5 + Zdepth);
        }

        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            // Clears the chase velocity before the base hit handling. Update does not set a new
            // one until DamageTimer drops below 1.
            this.Velocity = Vector3.Zero;
            base.DamageMe(otherPosition, damage, force);
        }

        public override void PlayerCollision(string xz, int damage = 1)
        {
            // Always deals 1 damage with force 8, whatever damage value was passed in.
            Game1.player.DamageMe(this.Position, 1, 8, false);
        }

        public override void Die()
        {
            // A heart drops only when the player is more than 2 below max health: for example, 7
            // of 10 drops one, but 8 of 10 does not.
            if (Game1.player.Health < Game1.player.MaxHealth - 2)
            {
                Game1.dropItem(this.Position, 1, 25, "heart");
            }
            base.Die();
        }

        /// <summary>
        /// Both overrides are empty and do not call the base, so no wall response from these hooks
        /// runs for this enemy.
        /// </summary>
        public override void CollisionX()
        {
        }

        public override void CollisionZ()
        {
        }
    }
}
