/*
 * Drives the hero through single game frames in hand-built rooms and checks walking, wall stops,
 * block pushing, sword hits, item slots, the guitar, the teleporter, ledge flips, fishing, the
 * grapple hook and wasp contact. Each test fills the game's static state (Game1's current level,
 * player and flags, and Input's keyboard states) before calling Update with a fixed 16 ms
 * GameTime. The order is always the room first, then the hero, then the keys. A held key is
 * written as equal pkbs and kbs states, and a fresh press as an empty pkbs with the key in kbs.
 * Loops with a frame cap wait for a state to change, so a stuck state fails an assert instead of
 * hanging the run.
 */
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
        /// <summary>
        /// A width by height room with no walls (no map file or GraphicsDevice), made the current
        /// level.
        /// </summary>
        internal static Level EmptyRoom(int width, int height)
        {
            // GetUninitializedObject skips Level's constructor, so every field not set below stays
            // null or zero; only the size, the collision grid and the three lists are filled in.
            Level level = (Level)RuntimeHelpers.GetUninitializedObject(typeof(Level));
            level.Width = width;
            level.Height = height;
            // The grid is indexed [row, column], so it is height by width; a 0 cell is open floor,
            // and the tests mark a wall cell with 1.
            level.Grid_Collision = new int[height, width];
            level.Coll_Anims = new List<Rectangle>();
            level.LevelObjects = new List<LevelObject>();
            level.Enemies = new List<Enemy>();
            // Game1.CurrentLevel is static, so this replaces whatever room an earlier test left
            // there.
            Game1.CurrentLevel = level;
            return level;
        }

        [Fact]
        public void HoldingRight_WalksTheHeroUntilAWallCellStopsIt()
        {
            // A 6 by 3 map: column 4 (x 256..319) is a full wall.
            Level level = EmptyRoom(6, 3);
            // All three rows of column 4 are set, leaving no gap to slip round, so only the stop
            // in X is under test.
            for (int row = 0; row < 3; row++)
                level.Grid_Collision[row, 4] = 1;

            Player player = new Player();
            Game1.player = player;
            // The hero starts at X 100, left of the wall's edge at 4 * 64 = 256.
            player.Position = new Vector3(100f, 0f, 96f);
            Input.thumbstick_Rotation = -1f;
            Input.kbs = new KeyboardState(Keys.Right);
            // Equal pkbs and kbs states mean Right is held, not freshly pressed.
            Input.pkbs = Input.kbs;
            GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));

            player.Update(frame);
            // One frame moves the hero 5 units, so 100 becomes 105, with Z unchanged and Direction
            // 2 for facing right.
            Assert.Equal(105f, player.Position.X);
            Assert.Equal(96f, player.Position.Z);
            Assert.Equal(2, player.Direction);
            Assert.Equal(Player.Animations.Run_Side, player.CurrentAnimation);

            // Forty more frames at 5 units would reach 305, so the wall has to halt the hero well
            // before the loop ends.
            for (int i = 0; i < 40; i++)
                player.Update(frame);
            // Flush with the wall: its left edge less the half width (Size.X * 2).
            Assert.Equal(256f - 24f, player.Position.X);

            // With every key released, the next frame should drop the run animation back to Idle.
            Input.kbs = new KeyboardState();
            Input.pkbs = Input.kbs;
            player.Update(frame);
            Assert.Equal(Player.Animations.Idle, player.CurrentAnimation);
        }

        // A push slides the block a tile and carries the hero with it; walking on meanwhile would
        // take the hero into the block and out through its far side.
        [Fact]
        public void HoldingLeftAgainstAPushBlockSlidesItOneTileWithTheHeroBehindIt()
        {
            // USE_TAOS and the texture offset entry are set before the PushBlock is built; sound
            // is off and TimeDelta is fixed at 1.
            Game1.USE_TAOS = true;
            Game1.PLAY_SFX = false;
            Game1.TextureOffsets["PushBlock.png"] = Point.Zero;
            Game1.TimeDelta = 1f;
            PushBlock block = new PushBlock(new Vector3(256f, 0f, 64f));
            EmptyRoom(8, 3).LevelObjects.Add(block);

            Player player = new Player();
            Game1.player = player;
            // The hero starts at X 350 on row Z 96, to the right of the block at 256, and walks
            // left into it.
            player.Position = new Vector3(350f, 0f, 96f);
            Input.thumbstick_Rotation = -1f;
            Input.kbs = new KeyboardState(Keys.Left);
            Input.pkbs = Input.kbs;
            GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));

            // Walk until the block leaves X 256, capped at 60 frames, updating the hero before the
            // block in each frame.
            for (int i = 0; i < 60 && block.Position.X == 256f; i++)
            {
                player.Update(frame);
                block.Update(frame);
            }
            Assert.True(player.PushingBlock);
            // During the slide the hero's X must never drop below the block's right edge (block X
            // + 64), which is where walking on through the block would take it.
            for (int i = 0; i < 16; i++)
            {
                player.Update(frame);
                block.Update(frame);
                Assert.True(player.Position.X >= block.Position.X + 64f);
            }
            // The block moves one tile left, 256 - 64 = 192, and the hero ends flush behind it at
            // 192 + 64 + 24 = 280.
            Assert.Equal(192f, block.Position.X);
            Assert.False(player.PushingBlock);
            Assert.Equal(192f + 64f + 24f, player.Position.X);
        }

        // A swing hurts a snake in front of the hero once and knocks it away; the next swing,
        // after the sword's wait, hurts it again.
        [Fact]
        public void SwordSwingHurtsAnEnemyInReachOncePerSwipe()
        {
            // The snake is at X 200 and the hero at 140 on the same row Z 128, facing right
            // (Direction 2), so the snake is 60 units ahead.
            Game1.USE_TAOS = true;
            Game1.PLAY_SFX = false;
            Game1.TextureOffsets_Enemies["Snake.png"] = Point.Zero;
            Snake snake = new Snake(new Vector3(200f, 0f, 128f));
            EmptyRoom(8, 4).Enemies.Add(snake);

            Player player = new Player();
            Game1.player = player;
            player.Position = new Vector3(140f, 0f, 128f);
            player.Direction = 2;
            Input.thumbstick_Rotation = -1f;
            GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));

            // An empty pkbs with A in kbs is a fresh press, so the swing and the hit both land in
            // this one Update.
            Input.pkbs = new KeyboardState();
            Input.kbs = new KeyboardState(Input.A_Key);
            player.Update(frame);
            int afterFirst = snake.Health;
            Assert.True(afterFirst < 3);
            // A positive DamageVelocity.X sends the snake toward +X, away from the hero.
            Assert.True(snake.DamageVelocity.X > 0);
            // From here on A is held, so the 30 frames check that one swipe does not hit twice.
            Input.pkbs = Input.kbs;
            for (int i = 0; i < 30; i++)
            {
                player.Update(frame);
                snake.Update(frame);
            }
            Assert.Equal(afterFirst, snake.Health);

            // A release followed by a new press starts the second swing.
            Input.pkbs = new KeyboardState();
            Input.kbs = new KeyboardState(Input.A_Key);
            player.Update(frame);
            Assert.True(snake.Health < afterFirst);
        }

        // B uses the item in Ability[0] and C the one in Ability[1], as the HUD labels them.
        [Fact]
        public void ItemKeysBAndCEachUseTheirOwnSlot()
        {
            EmptyRoom(4, 4);
            Player player = new Player();
            Game1.player = player;
            player.Position = new Vector3(128f, 0f, 128f);
            // Two different jars go in the two slots, so PotionType shows which slot fired.
            player.Ability[0] = new E_Jar_Speedster();
            player.Ability[1] = new E_Jar_DoubleDamage();
            Input.thumbstick_Rotation = -1f;
            GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));

            Input.pkbs = new KeyboardState();
            Input.kbs = new KeyboardState(Input.B_Key);
            player.Update(frame);
            Assert.Equal(Player.Animations.DrinkPotion, player.CurrentAnimation);
            Assert.Equal(EquipableItem.ItemList.Jar_Speedster, player.PotionType);

            // The hero is cleared between the presses; pkbs is still empty, so C reads as a fresh
            // press.
            player.ClearPlayer();
            Input.kbs = new KeyboardState(Input.C_Key);
            player.Update(frame);
            Assert.Equal(EquipableItem.ItemList.Jar_DoubleDamage, player.PotionType);
        }

        // With the guitar's key held, Left Left Right Left (the learned morning song) goes onto the
        // sheet; the hero plays it out and the sleeping mermaid wakes.
        [Fact]
        public void PlayingALearnedSongOnTheGuitarWakesTheSleepingMermaid()
        {
            // The content manager hands back no textures, sounds are off, and a fresh Globaler
            // knows only the WakeUp song.
            Game1.content = new DialogueTests.NoTextures();
            Game1.USE_TAOS = false;
            Game1.PLAY_SFX = false;
            Game1.Globals = new Globaler();
            Game1.Globals.Learned_Songs.Add(Globaler.Songs.WakeUp);
            EmptyRoom(40, 40);
            Player player = new Player();
            Game1.player = player;
            player.Ability[0] = new E_Guitar();
            // The mermaid cutscene becomes the current controller; it is set back to null at the
            // end because Game1 is static and shared between tests.
            Game1.CutSceneController = new CS_SleepyMermaid();
            Input.thumbstick_Rotation = -1f;
            GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));

            Input.pkbs = new KeyboardState();
            Input.kbs = new KeyboardState(Input.B_Key);
            // The B press takes out the guitar; after that B stays held while each note arrives as
            // a fresh arrow press.
            player.Update(frame);
            foreach (Keys note in new[] { Keys.Left, Keys.Left, Keys.Right, Keys.Left })
            {
                Input.pkbs = new KeyboardState(Input.B_Key);
                Input.kbs = new KeyboardState(Input.B_Key, note);
                player.Update(frame);
            }
            // Left is recorded as 3 and Right as 2, which gives 3, 3, 2, 3.
            Assert.Equal(new List<int> { 3, 3, 2, 3 }, player.MusicSong);

            Input.pkbs = Input.kbs = new KeyboardState(Input.B_Key);
            // With only B held, run up to 200 frames until sleepyMermaidState leaves 0.
            for (int i = 0; i < 200 && Game1.Globals.sleepyMermaidState == 0; i++)
                player.Update(frame);
            Assert.Equal(1, Game1.Globals.sleepyMermaidState);
            Game1.CutSceneController = null;
        }

        // The Teleporter's first press sets the marker, the second vanishes the hero, who comes
        // back at the marker and walks on.
        [Fact]
        public void TeleporterEndsWithTheHeroAtItsMarker()
        {
            Game1.PLAY_SFX = false;
            Game1.TimeDelta = 1f;
            EmptyRoom(8, 4);
            Player player = new Player();
            Game1.player = player;
            player.Position = new Vector3(100f, 0f, 128f);
            player.Ability[0] = new E_RexTeleport();
            Input.thumbstick_Rotation = -1f;
            GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));

            Input.pkbs = new KeyboardState();
            Input.kbs = new KeyboardState(Input.B_Key);
            // The first fresh press, made at X 100, sets the marker there.
            player.Update(frame);
            Input.pkbs = Input.kbs = new KeyboardState(Keys.Right);
            // Twenty held-Right frames at 5 units take the hero from 100 to 200.
            for (int i = 0; i < 20; i++)
                player.Update(frame);
            Assert.Equal(200f, player.Position.X);

            Input.pkbs = new KeyboardState();
            Input.kbs = new KeyboardState(Input.B_Key);
            // The second fresh press starts the Teleporting animation.
            player.Update(frame);
            Assert.Equal(Player.Animations.Teleporting, player.CurrentAnimation);
            Input.pkbs = Input.kbs;
            // B stays held, so there is no new press, until Teleporting ends, at most 200 frames.
            for (int i = 0; i < 200 && player.CurrentAnimation == Player.Animations.Teleporting; i++)
                player.Update(frame);
            // The hero is back on the marker, and a RexTeleport_State of 0 shows the teleporter
            // has reset.
            Assert.Equal(new Vector3(100f, 0f, 128f), player.Position);
            Assert.Equal(0, player.RexTeleport_State);

            Input.pkbs = Input.kbs = new KeyboardState(Keys.Right);
            // Walking still works from the marker: 100 + 5 = 105.
            player.Update(frame);
            Assert.Equal(105f, player.Position.X);
        }

        // Pushing Down over a ledge's FlipRect hops the hero over the wall row below it; landed,
        // the flip ends and the hero walks on.
        [Fact]
        public void PushingOverALedgeFlipsTheHeroOverItAndTheFlipEnds()
        {
            Game1.PLAY_SFX = false;
            Game1.TimeDelta = 1f;
            // A 4 by 8 room whose row 3 (Z 192..255) is wall across its whole width.
            Level level = EmptyRoom(4, 8);
            for (int col = 0; col < 4; col++)
                level.Grid_Collision[3, col] = 1;
            // A 16 by 4 FlipRect at (64, 160) with IDNumber 3, the same number as the hero's
            // Direction below when facing down.
            FlipRect ledge = new FlipRect(new Vector3(64f, 0f, 160f));
            ledge.IDNumber = 3;
            ledge.Size = new Vector3(16f, 0f, 4f);
            level.LevelObjects.Add(ledge);

            Player player = new Player();
            Game1.player = player;
            // The hero starts at (96, 170), above the wall row at Z 192, holding Down.
            player.Position = new Vector3(96f, 0f, 170f);
            player.Direction = 3;
            Input.thumbstick_Rotation = -1f;
            Input.pkbs = Input.kbs = new KeyboardState(Keys.Down);
            GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));

            // Walk down for at most 30 frames until the flip starts.
            for (int i = 0; i < 30 && player.CurrentAnimation != Player.Animations.Flip_Down; i++)
                player.Update(frame);
            Assert.Equal(Player.Animations.Flip_Down, player.CurrentAnimation);
            // Then wait up to 60 frames for Flip_Down to end.
            for (int i = 0; i < 60 && player.CurrentAnimation == Player.Animations.Flip_Down; i++)
                player.Update(frame);
            Assert.Equal(Player.Animations.Idle, player.CurrentAnimation);
            // Y back at 0 means the hop has landed, and Z beyond 256 + 16 puts the hero past the
            // wall row's far edge.
            Assert.Equal(0f, player.Position.Y);
            Assert.True(player.Position.Z > 256f + 16f);

            float z = player.Position.Z;
            // One more held-Down frame moves the hero 5 units in Z, which shows control has come
            // back.
            player.Update(frame);
            Assert.Equal(z + 5f, player.Position.Z);
        }

        // A lure cast onto a FishingSpot gets its nibbles, then the bite; reeled in on the bite,
        // the fish comes back with it and the hero holds it up.
        [Fact]
        public void ReelingInOnTheBiteAtAFishingSpotCatchesAFish()
        {
            // A GUI, a Globaler and an AlchemyStation made without its constructor are put in
            // place before the hero fishes.
            Game1.USE_TAOS = true;
            Game1.PLAY_SFX = false;
            Game1.TextureOffsets["FishingSpot.png"] = Point.Zero;
            Game1.Gui = new GUI();
            Game1.Globals = new Globaler();
            Game1.Alchemyer = (AlchemyStation)RuntimeHelpers.GetUninitializedObject(typeof(AlchemyStation));
            // The spot is 110 units to the right of the hero, who faces right with the rod in
            // Ability[0].
            FishingSpot spot = new FishingSpot(new Vector3(210f, 0f, 128f));
            EmptyRoom(8, 4).LevelObjects.Add(spot);
            Player player = new Player();
            Game1.player = player;
            player.Position = new Vector3(100f, 0f, 128f);
            player.Direction = 2;
            player.Ability[0] = new E_FishingRod();
            Input.thumbstick_Rotation = -1f;
            GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));

            Input.pkbs = new KeyboardState();
            Input.kbs = new KeyboardState(Input.B_Key);
            // The fresh B press casts the lure.
            player.Update(frame);
            Input.pkbs = Input.kbs;
            // With B released, run up to 600 frames, copying kbs into pkbs each time, until
            // LureState reaches 3.
            Input.kbs = new KeyboardState();
            for (int i = 0; i < 600 && player.LureState != 3; i++)
            {
                player.Update(frame);
                Input.pkbs = Input.kbs;
            }
            Assert.Equal(3, player.LureState);
            // By state 3 the spot is no longer Alive.
            Assert.False(spot.Alive);

            // B goes down again: the first frame sees it as a fresh press and later frames as
            // held, looping up to 60 frames until Fishing ends.
            Input.kbs = new KeyboardState(Input.B_Key);
            for (int i = 0; i < 60 && player.CurrentAnimation == Player.Animations.Fishing; i++)
            {
                player.Update(frame);
                Input.pkbs = Input.kbs;
            }
            Assert.Equal(Player.Animations.GetItem, player.CurrentAnimation);
            // The caught ingredient is a fish, and Items_Count holds exactly one at its index.
            Assert.True(EquipableItem.IsFish(player.fishingIngredient));
            Assert.Equal(1, player.Items_Count[(int)player.fishingIngredient]);
        }

        // A hook fired at an enemy right beside the hero grabs it and is back in the same step;
        // the dead hook must not grab it again, or the enemy stays frozen for good.
        [Fact]
        public void AGrappleHookThatDragsInAnEnemyBesideTheHeroLetsItGoWhenCaught()
        {
            Game1.PLAY_SFX = false;
            Game1.TimeDelta = 1f;
            Level level = EmptyRoom(10, 10);
            // The camera is centred on the hero at (320, 320).
            Game1.Camera = new Cameras.Camera2D();
            Game1.Camera.Center = new Vector2(320f, 320f);
            Player player = new Player();
            Game1.player = player;
            player.Position = new Vector3(320f, 0f, 320f);
            Enemy enemy = new Enemy();
            // The 8 by 8 enemy sits 16 units to the right of the hero, one hook step away at a
            // velocity of 16 in X.
            enemy.Position = new Vector3(336f, 0f, 320f);
            enemy.Size = new Vector3(8f, 0f, 8f);
            level.Enemies.Add(enemy);
            GrappleHook hook = new GrappleHook(player.Position, new Vector3(16f, 0f, 0f), 2);
            GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));

            // The first hook step grabs the enemy and sets GrapplePause to 2.
            hook.Update(frame);
            Assert.Equal(2, enemy.GrapplePause);
            // The second step ends the hook, and GrapplePause must be back at 0 rather than set
            // again by the dead hook.
            hook.Update(frame);

            Assert.False(hook.Alive);
            Assert.Equal(0, enemy.GrapplePause);
        }

        // The hero stepping into a wasp at its flying height hurts the hero and knocks the wasp
        // back; the wasp's own pass alone hurts the hero without the knock-back.
        [Fact]
        public void AHeroTouchingAFlyingWasp2IsHurtAndTheWaspRecoils()
        {
            Game1.USE_TAOS = true;
            Game1.PLAY_SFX = false;
            Game1.TimeDelta = 1f;
            // The GUI and ControllerShaker are made fresh, and the wasp's texture offset is set
            // before the wasp is built.
            Game1.Gui = new GUI();
            Game1.ControllerShaker = new ControllerShake();
            Game1.TextureOffsets_Enemies["Wasp2.png"] = Point.Zero;
            Wasp2 wasp = new Wasp2(new Vector3(210f, 0f, 128f));
            EmptyRoom(8, 4).Enemies.Add(wasp);
            Player player = new Player();
            Game1.player = player;
            // The hero at X 200 is 10 units from the wasp at 210 on row Z 128, with no key down.
            player.Position = new Vector3(200f, 0f, 128f);
            Input.thumbstick_Rotation = -1f;
            Input.kbs = new KeyboardState();
            Input.pkbs = Input.kbs;
            GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));

            // The hero updates first, then the wasp; after this one pair Health is 5 and the
            // wasp's DamageVelocity.X is positive, pushing it toward +X, away from the hero.
            player.Update(frame);
            wasp.Update(frame);
            Assert.Equal(5, player.Health);
            Assert.True(wasp.DamageVelocity.X > 0);
        }
    }
}
