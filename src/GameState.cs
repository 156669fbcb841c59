using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    /// <summary>
    /// Base of the title, loading and playing screens; Game1 runs the current one.
    /// </summary>
    public abstract class GameState
    {
        protected Game1 game;

        protected GameState(Game1 game)
        {
            this.game = game;
        }

        public virtual void LoadContent() { }
        public virtual void Reset() { }
        public virtual void Update(GameTime gameTime) { }
        public virtual void Draw(SpriteBatch spriteBatch) { }
    }
}
