/*
 * Runs a brazier whose Frame holds its state: 0 is unlit, and 1 to 6 are the lit flame animation.
 * While lit, Update animates, sheds fire particles, adds to the integrateTimer of Ghost enemies
 * within 80 units, and burns out after five seconds for Row 1 pots. An unlit pot lights when the
 * player is close with DragonheartTimer running. TurnOn lights a pot and, for Row 0, checks
 * whether every FirePot sharing its IDNumber is lit. If so, it fires the level's reward: ghost
 * boss vulnerability, a cutscene door, a dropped chest, a camera pan, or toggling linked objects.
 * Init reads the recorded completion back so solved pots start lit.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class FirePot : LevelObject
    {
        /// <summary>
        /// Milliseconds a Row 1 pot has been lit, scaled by TimeDelta. It resets on lighting and on
        /// burning out.
        /// </summary>
        int onTimer;
        /// <summary>
        /// Set each Update when the pot sits on a collision cell of code 21; Draw uses it to change
        /// the layer depth.
        /// </summary>
        bool underwater;

        public FirePot(Vector3 position)
        {
            Name = "FirePot";
            Position = position;
            Velocity = new Vector3(0, 0, 0);
            Size = new Vector3(16, 0, 10);
            Collidable = true;
            Enemy_Collidable = true;
            FrameSize = new Point(16, 18);
            Center = new Vector2(8, 13);

            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
        }

        public override void Init()
        {
            // A level already listed in FirePotsCompleted starts with its pots lit, so a solved
            // puzzle stays solved on a revisit.
            if (Game1.Globals.FirePotsCompleted.Contains(Game1.LevelName))
                Frame = 1;
        }

        public override void Update(GameTime gameTime)
        {
            underwater = false;
            // Cell indices are the position over 64, and the bounds check stops pots outside the
            // grid from indexing it.
            int testI = (int)Position.X / 64;
            int testJ = (int)Position.Z / 64;
            if (testI > -1 && testJ > -1 && testI < Game1.CurrentLevel.Width && testJ < Game1.CurrentLevel.Height)
            {
                if (Game1.CurrentLevel.Grid_Collision[testJ, testI] == 21)
                    underwater = true;
            }

            if (Frame > 0)
            {
                // Elapsed time is scaled by TimeDelta. The flame steps one frame per roughly 40
                // scaled milliseconds and cycles 1 through 6, never falling back to the unlit 0
                // here.
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 40)
                {
                    Timer = 0;
                    Frame++;

                    if (Frame > 6)
                        Frame = 1;

                    // One fire particle spawns per frame step, offset up to 16 sideways and 16 up,
                    // with a random velocity.
                    Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-16, 16), 16, Game1.RandomNumber.Next(-4, 4)), new Vector3(Game1.RandomFloat(-100, 100, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-100, 100, 100)), 0));
                }

                // While the pot burns, each Ghost within 80 units gains three times the elapsed
                // milliseconds every update.
                foreach (Enemy e in Game1.CurrentLevel.Enemies)
                    if (e is Ghost && Vector2.Distance(PositionV2(), e.PositionV2()) < 80)
                        ((Ghost)e).integrateTimer += gameTime.ElapsedGameTime.Milliseconds * 3;

                // Row 1 pots are timed: after 5000 scaled milliseconds they return to frame 0 and
                // must be lit again.
                if (Row == 1)
                {
                    onTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (onTimer > 5000)
                    {
                        Frame = 0;
                        onTimer = 0;
                    }
                }
            }
            else
            {
                // An unlit pot lights itself when the player's DragonheartTimer is running and the
                // player is within 64 units.
                if (Game1.player.DragonheartTimer > 0 && GetDistanceToPlayer() < 64)
                    TurnOn();
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The depth follows Z so the pot sorts against other objects; underwater pots use a
            // small fixed depth near 3 instead.
            float layD = Position.Z - 8+Zdepth;

            if (underwater)
                layD = 3 + (Zdepth/100);

            // Frame picks the sheet column and Row picks the sheet row.
            spriteBatch.Draw(Sprite,
                new Vector2((int)Position.X, (int)Position.Z),
                 new Rectangle(TextureOffset.X + (Frame * FrameSize.X), TextureOffset.Y + (Row * FrameSize.Y), FrameSize.X, FrameSize.Y),
                 Color.White, 0f, Center, Scale, SpriteEffects.None, layD);
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // Only lit pots add a glow: an 80 by 80 tileset region, scaled 4 times to 320 units
            // and centred, at 30 percent.
            if (Frame > 0)
                spriteBatch.Draw(Game1.masterTileset,
                    new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                    new Rectangle(928, 656, 80, 80),
                    Color.White * 0.3f, 0f, new Vector2(40), 4f, Se, 0f);
        }

        public void TurnOn()
        {
            // Already lit pots ignore the call, so the effects and the puzzle check run once per
            // lighting.
            if (Frame == 0)
            {
                Frame = 1;
                onTimer = 0;
                Game1.playSoundCue("blank134");

                Game1.makeLightOrb(Position, 10, 0.3f, 0f, 4);
                Game1.makeParticleExplosion_Circle(Position + new Vector3(0, 16, 0), Color.Yellow, 8, 5, 0.1f);

                // Each lighting thins the darkness by 0.05 while it is above 0.2, so it ends
                // between 0.15 and 0.2.
                if (Game1.Dark_Level > 0 && Game1.CurrentLevel.Name != "temple-19.tmx")
                    if (Game1.Darkness_Alpha > 0.2f)
                        Game1.Darkness_Alpha -= 0.05f;

                // Only Row 0 pots test the puzzle. The test counts every FirePot with the same
                // IDNumber, of either row, and this pot already counts as lit because its Frame
                // was set above.
                if (Row == 0)
                {
                    bool checkPuzz = true;

                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        if (Game1.CurrentLevel.LevelObjects[i] is FirePot)
                            if (Game1.CurrentLevel.LevelObjects[i].IDNumber == IDNumber)
                                if (Game1.CurrentLevel.LevelObjects[i].Frame == 0)
                                    checkPuzz = false;

                    if (checkPuzz)
                    {
                        // orchid-tomb-4 records no completion; it makes the boss vulnerable and
                        // calls Die on the other ghosts.
                        if (Game1.LevelName == "orchid-tomb-4.tmx")
                        {
                            foreach (Enemy e in Game1.CurrentLevel.Enemies)
                            {
                                if (e is BossOrchidGhost)
                                    ((BossOrchidGhost)e).MakeVulnerable();
                                else if (e is Ghost)
                                    e.Die();
                            }
                        }
                        else if (Game1.LevelName == "temple-19.tmx")
                        {
                            // temple-19 records the completion and casts the active cutscene
                            // controller to CS_CanyonBossDoor; that cast throws if the controller
                            // is another type.
                            Game1.Globals.FirePotsCompleted.Add(Game1.LevelName);
                            ((CS_CanyonBossDoor)Game1.CutSceneController).openDoor();
                        }
                        else
                        {
                            Game1.Globals.FirePotsCompleted.Add(Game1.LevelName);

                            // The chest flags in Globals keep each chest from spawning twice. The
                            // chest is placed at height 700 above FirePotPosition.
                            if (Game1.CurrentLevel.Name == "morkla-8.tmx" && Game1.Globals.Morkla8Chest == 0)
                            {
                                Game1.Globals.Morkla8Chest = 1;
                                Vector3 cP = Globaler.FirePotPosition();
                                cP.Y = 700;
                                Chest_Small chest = new Chest_Small(cP);
                                chest.IDNumber = 1;
                                Game1.CurrentLevel.LevelObjects.Add(chest);
                            }
                            else if (Game1.CurrentLevel.Name == "blossom-house4.tmx" && Game1.Globals.BlossomHouse4Chest == 0)
                            {
                                Game1.Globals.BlossomHouse4Chest = 1;
                                Vector3 cP = Globaler.FirePotPosition();
                                cP.Y = 700;
                                Chest_Small chest = new Chest_Small(cP);
                                chest.IDNumber = 0;
                                Game1.CurrentLevel.LevelObjects.Add(chest);
                            }

                            bool foundCam = false;

                            // The first CameraOverrideObject with the same IDNumber takes over.
                            // Its X and Z become the focus point, its Velocity X and Y are passed
                            // as the focus arguments, and CamController gets this IDNumber with
                            // OpenBoth set.
                            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                                if (Game1.CurrentLevel.LevelObjects[i] is CameraOverrideObject)
                                    if (Game1.CurrentLevel.LevelObjects[i].IDNumber == IDNumber)
                                    {
                                        Game1.CamController.focusCameraOnTarget(new Vector2(Game1.CurrentLevel.LevelObjects[i].Position.X, Game1.CurrentLevel.LevelObjects[i].Position.Z),
                                            Game1.CurrentLevel.LevelObjects[i].Velocity.X, Game1.CurrentLevel.LevelObjects[i].Velocity.Y, false);
                                        Game1.CamController.IDNumber = IDNumber;
                                        Game1.CamController.OpenBoth = true;
                                        foundCam = true;
                                        break;
                                    }

                            // Without a camera object, linked objects are toggled directly.
                            // RaisingWall Size.Y swaps between 0 and 1, and a DoorGate at
                            // Velocity.Y 1 goes to 0 with a shake, otherwise to 1. A SpinBridge
                            // rotates.
                            if (!foundCam)
                                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                                    if (IDNumber == Game1.CurrentLevel.LevelObjects[i].IDNumber)
                                        if (Game1.CurrentLevel.LevelObjects[i] != this)
                                        {
                                            if (Game1.CurrentLevel.LevelObjects[i] is RaisingWall)
                                            {
                                                if (Game1.CurrentLevel.LevelObjects[i].Size.Y != 0)
                                                    Game1.CurrentLevel.LevelObjects[i].Size.Y = 0;
                                                else
                                                    Game1.CurrentLevel.LevelObjects[i].Size.Y = 1;
                                            }
                                            else if (Game1.CurrentLevel.LevelObjects[i] is DoorGate)
                                            {
                                                if (Game1.CurrentLevel.LevelObjects[i].Velocity.Y == 1)
                                                {
                                                    Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 0;
                                                    Game1.Camera.Shake(8, 0.96f);
                                                }
                                                else
                                                    Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 1;
                                            }
                                            else if (Game1.CurrentLevel.LevelObjects[i] is SpinBridge)
                                                (Game1.CurrentLevel.LevelObjects[i] as SpinBridge).RotateBridge();
                                        }
                        }
                    }
                }
            }
        }
    }
}
