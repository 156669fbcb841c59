/*
 * These tests drive level objects through their Update, collision and constructor logic against
 * static Game1 state. Levels come either from PlayerTests.EmptyRoom or from an uninitialised Level
 * with only the lists a test needs. Results that outlast a level are checked in the static
 * Game1.Perma_Objects list.
 */
using System;
using System.Runtime.CompilerServices;
using Cameras;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BlossomTales2.Tests
{
    // Objects take their texture offsets from the atlas table (USE_TAOS), so no content is loaded.
    public class ObjectsTests
    {
        /// <summary>
        /// Each tick reports 100 ms elapsed; the constructor sets TimeDelta to 1.
        /// </summary>
        static readonly GameTime Tick = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(100));

        /// <summary>
        /// xUnit creates a new instance for every test, so these settings are reapplied before each
        /// one.
        /// </summary>
        public ObjectsTests()
        {
            Game1.USE_TAOS = true;
            Game1.PLAY_SFX = false;
            // Each object type built below needs an offset entry, because USE_TAOS makes its
            // constructor look one up.
            foreach (string name in new[] { "TrackJunction", "Chest_Small", "DoorGate", "AlchemyPot", "EscortNPC" })
                Game1.TextureOffsets[name + ".png"] = Point.Zero;
            Game1.LevelName = "objects-test.tmx";
            Game1.TimeDelta = 1f;
        }

        [Fact]
        public void TrackJunctionTurnsOnlyToAvailablePiecesAndKeepsOneSavedState()
        {
            TrackJunction tj = new TrackJunction(new Vector3(640, 0, 320));
            tj.Avail2 = true;
            tj.Avail5 = true;
            // With only Avail2 and Avail5 set, two turns take frame 1 to 4 and back to 1.
            tj.Frame = 1;

            tj.NextPosition();
            Assert.Equal(4, tj.Frame);
            tj.NextPosition();
            Assert.Equal(1, tj.Frame);

            // Perma_Objects is static and may hold records from other tests, so it is filtered to
            // this level, name and position. A single match with State 1 shows that each turn
            // replaced the record instead of adding one.
            var recs = Game1.Perma_Objects.FindAll(p => p.LevelName == Game1.LevelName && p.Name == "TrackJunction" && p.Position == tj.Position);
            Assert.Single(recs);
            Assert.Equal(1, recs[0].State);
        }

        [Fact]
        public void SmallChestWithKeyIdGivesGoldKeyWhenItFinishesOpening()
        {
            Game1.player = new Player();
            int keys = Game1.player.Keys_Gold;
            Chest_Small chest = new Chest_Small(new Vector3(200, 0, 200));
            chest.IDNumber = 1;

            chest.Open();
            chest.Update(Tick);
            // After one tick the chest has not finished opening and no key has been given yet.
            Assert.Equal(keys, Game1.player.Keys_Gold);
            chest.Update(Tick);

            // The second tick reaches frame 3, the end of the opening, and only then is the key
            // added.
            Assert.Equal(3, chest.Frame);
            Assert.Equal(keys + 1, Game1.player.Keys_Gold);
            Assert.Contains(Game1.Perma_Objects, p => p.Name == "Chest_Small" && p.Position == chest.Position);
        }

        [Fact]
        public void SpawnRectangleShutsGatesOnEntryAndOpensThemWhenItsEnemiesAreDead()
        {
            Level level = (Level)RuntimeHelpers.GetUninitializedObject(typeof(Level));
            level.Enemies = new System.Collections.Generic.List<Enemy>();
            level.LevelObjects = new System.Collections.Generic.List<LevelObject>();
            Game1.CurrentLevel = level;
            Game1.Camera = new Camera2D();
            Game1.player = (Player)RuntimeHelpers.GetUninitializedObject(typeof(Player));

            SpawnRectangle rect = new SpawnRectangle(new Vector3(0, 0, 0));
            rect.openDoors = true;
            rect.DeleteForever = true;
            DoorGate gate = new DoorGate(new Vector3(512, 0, 0));
            Enemy enemy = new Enemy();
            enemy.Position = new Vector3(40, 0, 40);
            level.LevelObjects.Add(rect);
            level.LevelObjects.Add(gate);
            level.Enemies.Add(enemy);

            // At (300, 300) the player is outside the rectangle and the gate does not move.
            Game1.player.Position = new Vector3(300, 0, 300);
            rect.Update(Tick);
            Assert.Equal(0f, gate.Velocity.Y);

            Game1.player.Position = new Vector3(32, 0, 32);
            // Once the player stands inside, the gate's Velocity.Y becomes 1. While the enemy
            // lives, the rectangle stays alive.
            rect.Update(Tick);
            Assert.Equal(1f, gate.Velocity.Y);
            rect.Update(Tick);
            Assert.True(rect.Alive);

            enemy.Alive = false;
            // With its enemy dead, the next update stops the gate, kills the rectangle and,
            // because DeleteForever is set, records it in Perma_Objects.
            rect.Update(Tick);
            Assert.Equal(0f, gate.Velocity.Y);
            Assert.False(rect.Alive);
            Assert.Contains(Game1.Perma_Objects, p => p.Name == "SpawnRectangle" && p.LevelName == Game1.LevelName);
        }

        [Fact]
        public void APotsPromptOpensTheStationWhoseBrewTurnsTheRecipesIngredientsIntoAPotion()
        {
            Level level = (Level)RuntimeHelpers.GetUninitializedObject(typeof(Level));
            level.LevelObjects = new System.Collections.Generic.List<LevelObject>();
            Game1.CurrentLevel = level;
            Game1.Globals = new Globaler();
            Game1.Globals.Learned_Potions.Add(EquipableItem.ItemList.Jar_Health);
            Game1.Alchemyer = new AlchemyStation();
            Game1.player = new Player();
            // Direction 1 faces up, as in the tavern test, toward the pot 60 units above.
            Game1.player.Position = new Vector3(200, 0, 260);
            Game1.player.Direction = 1;
            Game1.player.Inventory.Add(EquipableItem.ItemList.Jar_Empty);
            // Recipe values serve both as IngredientList values and as Items_Count indexes. Each
            // ingredient gets a count of 1, enough for one brew.
            foreach (int ingredient in Game1.Globals.ReturnRecipe(EquipableItem.ItemList.Jar_Health))
            {
                Game1.player.Ingredients.Add((EquipableItem.IngredientList)ingredient);
                Game1.player.Items_Count[ingredient] = 1;
            }
            AlchemyPot pot = new AlchemyPot(new Vector3(200, 0, 200));
            level.LevelObjects.Add(pot);
            Input.pkbs = new KeyboardState();
            Input.kbs = new KeyboardState(Input.A_Key);

            // The collision with A newly down opens the station. Its next Update, with A still
            // down, closes it again.
            pot.onCollision("z", Game1.player);
            Assert.True(Game1.Alchemyer.IsOpen);
            Game1.Alchemyer.Update(Tick);
            Assert.False(Game1.Alchemyer.IsOpen);

            // Sixty ticks let the pot finish brewing before the potion is looked for.
            for (int i = 0; i < 60; i++)
                pot.Update(Tick);
            Assert.Contains(EquipableItem.ItemList.Jar_Health, Game1.player.Inventory);
        }

        [Fact]
        public void AShopItemsBuyLineTakesNoGoldAndGivesNothingWithoutEnoughGold()
        {
            Game1.fontPS12 = DialogueTests.MeasureOnlyFont();
            Game1.fontPS18 = Game1.fontPS12;
            Game1.Globals = new Globaler();
            Game1.Dialoger = new Dialoguer();
            // A line already on screen pushes the offer to index 1.
            Game1.Dialoger.DLines.Add(new DialogueLine("Lily", "...", "", null));
            Game1.player = new Player();
            Game1.player.Direction = 1;
            Game1.player.Gold = 200;
            ShopItem item = new ShopItem(new Vector3(180, 0, 200));
            // IDNumber 26 gives a 250-gold offer, so the 200 gold the player holds is 50 short.
            item.IDNumber = 26;
            item.Init();
            Game1.player.Position = new Vector3(200, 0, 260);
            Input.pkbs = new KeyboardState();
            Input.kbs = new KeyboardState(Input.A_Key);

            item.onCollision("z", Game1.player);
            DialogueLine offer = Game1.Dialoger.DLines[1];
            // The offer is answered with 1 through its own flag. Gold stays at 200 and no heart
            // piece is added.
            DialogLibrary.LineTrigger(offer.flag, 1);

            Assert.Equal("buy_250_heartPiece", offer.flag);
            Assert.Equal(200, Game1.player.Gold);
            Assert.Equal(0, Game1.player.QuarterHearts);
        }

        [Fact]
        public void AMinoBoltFlyingAtAWallBurstsOnIt()
        {
            // Column 6 (x 384..447) is a full wall.
            Level level = PlayerTests.EmptyRoom(10, 3);
            // The grid is indexed [row, column], so setting column 6 in all three rows builds a
            // wall across the room.
            for (int row = 0; row < 3; row++)
                level.Grid_Collision[row, 6] = 1;
            Game1.player = new Player();
            Game1.player.Position = new Vector3(40f, 0f, 96f);

            // The bolt starts at x 200 moving 8 in x toward the wall. The loop stops as soon as
            // the bolt dies, with a cap of 60 ticks.
            B_MinoBolt bolt = new B_MinoBolt(new Vector3(200f, 0f, 96f), new Vector3(8f, 0f, 0f));
            for (int i = 0; i < 60 && bolt.Alive; i++)
                bolt.Update(Tick);

            Assert.False(bolt.Alive);
            Assert.True(bolt.Position.X < 384f);
        }

        [Fact]
        public void BeamsThatRunOffTheRightOrBottomOfTheLevelDieInsteadOfIndexingPastTheGrid()
        {
            // With 64-pixel tiles, as in the wall test, this room ends at 256 on both axes.
            PlayerTests.EmptyRoom(4, 4);
            Game1.player = new Player();
            // The player stands far outside the room, clear of both beams.
            Game1.player.Position = new Vector3(900, 0, 900);

            // The enemy beam starts 56 short of the right edge and the player beam 8 short of the
            // bottom. Each moves 8 along its axis, so both cross an edge within the ten updates.
            BeamShot enemyBeam = new BeamShot(new Vector3(200, 0, 100), new Vector3(8, 0, 0));
            BeamShot_Player playerBeam = new BeamShot_Player(new Vector3(100, 0, 248), new Vector3(0, 0, 8));
            for (int i = 0; i < 10; i++)
            {
                enemyBeam.Update(Tick);
                playerBeam.Update(Tick);
            }

            Assert.False(enemyBeam.Alive);
            Assert.False(playerBeam.Alive);
        }

        [Fact]
        public void EscortNpcPushedOffAWallInTheTopRowDoesNotReadAboveTheGrid()
        {
            // The wall tile is in row 0, column 1, spanning x 64 to 127. The NPC at z 30 is in the
            // top row.
            PlayerTests.EmptyRoom(4, 4).Grid_Collision[0, 1] = 1;
            EscortNPC npc = new EscortNPC(new Vector3(60, 0, 30));

            npc.CollisionX();

            // The NPC ends at x 40, pushed left of the wall's edge at 64.
            Assert.Equal(40f, npc.Position.X);
        }

        [Fact]
        public void ASandPillarInTheThroneLevelDealsTwoDamageToThePlayerInsideIt()
        {
            Game1.LevelName = "castle-minotaurThrone.tmx";
            Game1.Gui = new GUI();
            Game1.ControllerShaker = new ControllerShake();
            Game1.player = new Player();
            Game1.player.Position = new Vector3(200, 0, 200);
            Game1.player.Health = 10;

            // Only the pillar's constructor runs, with no Update, yet the player's health drops
            // from 10 to 8.
            new P_SandPillar(Game1.player.Position);

            Assert.Equal(8, Game1.player.Health);
        }
    }
}
