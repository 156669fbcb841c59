/*
 * Drives the octopus boss room. Init either runs the intro, when the boss is not yet defeated, or
 * places the chest, which is set open once the quest is at final. In the intro, the camera pans
 * and the narration plays; throwRock and raiseOctopus then stage the rock throw, the shaking and
 * the boss spawn. Dialogue callbacks lead to goPlayer, which starts the boss music, sets any
 * BossOctopus to idle, and restores control and the HUD. achoo, achoo2 and switchMaps form a
 * separate chain that marks Morkla complete and fades to another level. Update drops rocks on the
 * player near the room's sides while the water is low.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class CS_OctopusBoss : CutScene
    {
        int fallingRocksTimer;

        public CS_OctopusBoss()
            : base()
        {
            Init();
        }

        public override void Init()
        {
            if (Game1.Globals.Def_BossOctopus == false)
            {
                Game1.SwitchBGMusic("stop", 0.01f, 1);
                Game1.Gui.HideHud = true;
                Game1.player.RemovePlayerControls = true;
                Game1.player.EnteringDoor = false;
                Game1.player.EnteringDoorAmount = 0;
                // With a level width of 40, the camera and the player's target both sit at X 1280
                // (40 * 32); the player is walked to Z 768 while the camera aims at Z 640.
                focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 640), 2.5f, shutDoor);
                Game1.player.MoveToPosition(new Vector3(Game1.CurrentLevel.Width * 32, 0, 768), 1);
            }
            else
            {
                Chest bow = new Chest(new Vector3(Game1.CurrentLevel.Width * 32, 0, Game1.CurrentLevel.Height * 32));
                bow.IDNumber = 21;

                //Open the chest if defeated
                if (Game1.Globals.MainQuestObjective >= Globaler.MainGameObjective.final)
                {
                    bow.Frame = 7;
                }

                Game1.CurrentLevel.LevelObjects.Add(bow);
            }
        }

        public void shutDoor()
        {
            Game1.Narrator.AddLine("Grandpa: After braving many dangers, our young hero finally reached the heart of <P>Morkla's shell.", 12, "", null, 2000);
            Game1.Narrator.AddLine("Lily: Well? It's just a pool of water.", 11, "", null, 2000);
            Game1.Narrator.AddLine("Chrys: If I were <B>Lily, I'd throw a rock in there!", 1, "", null, 2000);
            Game1.Narrator.AddLine("Lily: Yeah!", 11, "", null, 2000);
            Game1.Narrator.AddLine("Grandpa: Oh ho ho! You know, there are times when it is best not to disturb the-", 12, "", null, 2000);
            // Only this last line carries a key string and two answer choices; the earlier lines
            // pass an empty key and no choices.
            Game1.Narrator.AddLine("Lily / Chrys: Rock! Rock! Rock!", 12, "octopusThrowRock", new String[] { "Throw rock!", "...throw rock" }, 2000);
        }

        public void throwRock()
        {
            // The player is held in a fixed pose for 0.2, then released as the rock is spawned.
            Game1.player.PuppetMode = true;
            Game1.player.PuppetFrame = 0;
            Game1.player.PuppetRow = 13;

            tweener.Timer(0.2f, 0).OnComplete(()=>
                {
                    Game1.player.PuppetMode = false;
                    Game1.playSoundCue("blank176");
                    // The rock starts at height 48 above the player's X and Z with velocity (0, 6,
                    // -6).
                    Game1.Projectiles.Add(new B_OctoRock(new Vector3(Game1.player.Position.X, 48, Game1.player.Position.Z), new Vector3(0, 6, -6)));
                });

            // All these timers start together, so 1.9, 2.1 and 2.3 are offsets from the throw, not
            // gaps: three shakes build up before the octopus rises at 2.5.
            tweener.Timer(1.9f, 0).OnComplete(()=>
                {
                    Game1.Camera.Shake(12, 0.95f);
                });
            tweener.Timer(2.1f, 0).OnComplete(() =>
                {
                    Game1.Camera.Shake(12, 0.95f);
                });
            tweener.Timer(2.3f, 0).OnComplete(() =>
                {
                    Game1.Camera.Shake(12, 0.95f);
                });
            tweener.Timer(2.5f, 0).OnComplete(raiseOctopus);
        }

        public void raiseOctopus()
        {
            DoorGate d = new DoorGate(new Vector3(864, 0, 968));
            d.Velocity.X = 2;
            d.Velocity.Y = 1;
            d.Row = 2;
            Game1.CurrentLevel.LevelObjects.Add(d);
            Game1.Camera.Shake(12, 0.96f);
            Game1.playSoundCue("blank180");
            

            // The boss and both particle bursts share the point (Width * 32, 0, 512).
            Game1.CurrentLevel.Enemies.Add(new BossOctopus(new Vector3(Game1.CurrentLevel.Width * 32, 0, 512)));
            Game1.makeParticleExplosion(new Vector3(Game1.CurrentLevel.Width * 32, 0, 512), new Color(175,224,255,255), 100, 10, 0.5f);
            Game1.makeParticleExplosion(new Vector3(Game1.CurrentLevel.Width * 32, 0, 512), Color.White, 100, 10, 0.5f);

            Game1.playSoundCue("blank057");

            tweener.Timer(1f, 0).OnComplete(() =>
                {
                    Game1.Dialoger.AddLine("Octopus: Freeeeeshhhh fleeeesshhhhhh.", grandpaAgain);
                    tweener.Timer(1f, 0).Repeat(1).OnBegin(()=> Game1.playSoundCue("blank147")); 
                });
        }

        public void grandpaAgain()
        {
            Game1.Narrator.AddLine("Grandpa: The pirate's deadly pet octopus emerged from the waters, ready to follow orders!",12, finalOctoDialog);
        }

        public void finalOctoDialog()
        {
            Game1.Dialoger.AddLine("Octopus: Squeeeeeeze, teeeeaaaar, devoouuuur.", goPlayer);
            tweener.Timer(1f,0).Repeat(2).OnBegin(()=>Game1.playSoundCue("blank147"));
        }

        public void goPlayer()
        {
            Game1.SwitchBGMusic("BT2_Boss_Main", 2, 1);
            // Every BossOctopus in the level is set to Idle, not just the one spawned in
            // raiseOctopus.
            foreach (Enemy e in Game1.CurrentLevel.Enemies)
            {
                if (e is BossOctopus)
                {
                    ((BossOctopus)e).Animation = BossOctopus.Animations.Idle;
                }
            }

            focusCam = false;
            Game1.Gui.HideHud = false;
            Game1.player.RemovePlayerControls = false;
        }

        internal void achoo()
        {
            Game1.player.RemovePlayerControls = true;
            Game1.playSoundCue("blank112");
            Game1.Dialoger.AddLine("<P>Morkla: Ahh...",achoo2);
        }

        internal void achoo2()
        {
            Game1.playSoundCue("blank112");
            Game1.Dialoger.AddLine("<P>Morkla: Ahh...", switchMaps);
        }

        internal void switchMaps()
        {
            // The objective is set before the fade starts, so Morkla is already marked complete
            // when the level changes.
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.jungles_morklaComplete;
            Game1.FadeOut = true;
            Game1.TransitionType = Game1.Transitions.FadeBlack;
            Game1.FadeAlpha = 1;
            Game1.FadeNewLevelName = "jungles-24x20.tmx";
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            
            if (Game1.WaterLevelAlpha < 0.05f)
            {
                // Rocks fall only while WaterLevelAlpha is below 0.05 and the player is left of X
                // 512 or right of X 1280.
                if (Game1.player.Position.X < 512 || Game1.player.Position.X > 1280)
                {
                    // Elapsed milliseconds are scaled by TimeDelta and truncated to an int on each
                    // frame.
                    fallingRocksTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (fallingRocksTimer > 500)
                    {

                        Game1.Camera.Shake(8, 9.8f);
                        // Resetting to -500 rather than 0 means each further rock needs over 1000
                        // ms of accumulated time. While the water is raised, the else branch holds
                        // the timer at -1000, so the first rock after it drops comes after more
                        // than 1500 ms: about 94 frames at 16 ms with TimeDelta 1.
                        fallingRocksTimer = -500;
                        Game1.CurrentLevel.LevelObjects.Add(new FallingBlock(Game1.player.Position, true));
                    }
                }
            }
            else
            {
                fallingRocksTimer = -1000;
            }

            
        }

    }
}
