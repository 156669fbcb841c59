namespace BlossomTales2
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>Throws flying books at the player while the player is nearby.</summary>
    /// <seealso cref="LevelObject"/>
    public class BookCaseThrower : LevelObject
    {
        /// <summary>Initializes a new instance of the <see cref="BookCaseThrower"/> class.</summary>
        /// <param name="position">The position.</param>
        /// <param name="savetomap">if set to <c>true</c> saves to map.</param>
        public BookCaseThrower(Vector3 position, bool savetomap = true)
        {
            this.Name = "BookCaseThrower";
            this.Position = position;
            this.Size = new Vector3(16f, 0f, 16f);
            // The first throw comes 4 to 6 seconds after creation.
            this.Timer = Game1.RandomNumber.Next(4000, 6000);
            this.SaveToMap = savetomap;
        }

        /// <summary>Updates the timer, throwing a book when the player is close.</summary>
        /// <param name="gameTime">The game time.</param>
        public override void Update(GameTime gameTime)
        {
            this.tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            if (this.Timer > 0)
            {
                this.Timer -= (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            }
            else
            {
                // When the player is out of range, the check repeats every second instead of
                // waiting a full throw interval.
                this.Timer = 1000;
                // Throws only within 256 units of the player. After a throw, the next one waits 5
                // to 8 seconds.
                if (this.GetDistanceToPlayer() < 256f)
                {
                    this.Timer = Game1.RandomNumber.Next(5000, 8000);
                    // The book starts at a random X offset from -26 to 25, because Next excludes
                    // its upper bound.
                    Game1.Projectiles.Add(new B_FlyingBook(this.Position + new Vector3(Game1.RandomNumber.Next(-26, 26), 0, 0)));
                }
            }
        }

        /// <summary>Draws the bookcase thrower.</summary>
        /// <param name="spriteBatch">Contains graphics state for rendering.</param>
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Draws only in the object editor's debugging mode, so the thrower has no sprite
            // during play.
            if (Game1.objectEditor.debugging)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)this.Position.X, (int)this.Position.Z - 24), new Rectangle(752 + this.Frame * 5, 656 + this.Row * 16, 5, 16), Color.White * 0.8f, 0f, new Vector2(3f, 8f), this.Scale, this.Se, 5999.11f + this.Zdepth);
                spriteBatch.Draw(Game1.square, new Vector2((int)this.Position.X, (int)this.Position.Z), new Rectangle(0, 0, (int)this.Size.X, (int)this.Size.Z), Color.White * 0.3f, 0f, new Vector2((int)this.Size.X, (int)this.Size.Z) / 2f, 4, SpriteEffects.None, 5997f);
                spriteBatch.DrawString(Game1.font0b, "Book\nThrow", new Vector2((int)this.Position.X, (int)this.Position.Z), Color.Black, 0f, Game1.font0b.MeasureString("Book\nThrow") / 2f, 1f, SpriteEffects.None, 5999.1f);
            }
        }

        /// <summary>Draws the bookcase thrower in the palette.</summary>
        /// <param name="spriteBatch">Contains graphics state for rendering.</param>
        /// <param name="position">The position.</param>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            spriteBatch.Draw(Game1.square, new Vector2((int)position.X, (int)position.Y), new Rectangle(0, 0, (int)this.Size.X, (int)this.Size.Z), Color.White * 0.3f, 0f, new Vector2((int)this.Size.X, (int)this.Size.Z) / 2f, 4, SpriteEffects.None, 5999f);
            spriteBatch.DrawString(Game1.font0b, "Book\nThrow", new Vector2((int)position.X, (int)position.Y), Color.Black, 0f, Game1.font0b.MeasureString("Book\nThrow") / 2f, 1f, SpriteEffects.None, 5999.1f);
        }
    }
}
