using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BlossomTales2.Tests
{
    public class PlayerTests
    {
        [Fact]
        public void HoldingRight_WalksTheHeroUntilAWallCellStopsIt()
        {
            // A 6 by 3 map (no map file or GraphicsDevice): column 4 (x 256..319) is a full wall.
            Level level = (Level)RuntimeHelpers.GetUninitializedObject(typeof(Level));
            level.Width = 6;
            level.Height = 3;
            level.Grid_Collision = new int[3, 6];
            for (int row = 0; row < 3; row++)
                level.Grid_Collision[row, 4] = 1;
            level.Coll_Anims = new List<Rectangle>();
            level.LevelObjects = new List<LevelObject>();
            level.Enemies = new List<Enemy>();
            Game1.CurrentLevel = level;

            Player player = new Player();
            Game1.player = player;
            player.Position = new Vector3(100f, 0f, 96f);
            Input.thumbstick_Rotation = -1f;
            Input.kbs = new KeyboardState(Keys.Right);
            Input.pkbs = Input.kbs;
            GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));

            player.Update(frame);
            Assert.Equal(105f, player.Position.X);
            Assert.Equal(96f, player.Position.Z);
            Assert.Equal(2, player.Direction);
            Assert.Equal(Player.Animations.Run_Side, player.CurrentAnimation);

            for (int i = 0; i < 40; i++)
                player.Update(frame);
            // Flush with the wall: its left edge less the half width (Size.X * 2).
            Assert.Equal(256f - 24f, player.Position.X);

            Input.kbs = new KeyboardState();
            Input.pkbs = Input.kbs;
            player.Update(frame);
            Assert.Equal(Player.Animations.Idle, player.CurrentAnimation);
        }
    }
}
