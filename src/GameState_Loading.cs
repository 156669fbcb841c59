/*
 * Provides a game state whose one shared instance is created on the first request. Its load,
 * reset, update and draw overrides do nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
	public class GameState_Loading : GameState
	{
		private enum MenuOptions
		{
			NewGame,
			Options,
			Exit
		}

		private static GameState_Loading instance;

		/// <summary>
		/// The game argument is used only on the first call; later calls return the existing
		/// instance and ignore it.
		/// </summary>
		public static GameState_Loading GetInstance(Game1 game)
		{
			if (instance == null)
			{
				instance = new GameState_Loading(game);
			}
			return instance;
		}

		/// <summary>
		/// Private, so GetInstance is the only way to create an instance.
		/// </summary>
		private GameState_Loading(Game1 game)
			: base(game)
		{
		}

		public override void LoadContent()
		{
		}

		public override void Reset()
		{
		}

		public override void Update(GameTime gameTime)
		{
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
		}
	}
}
