/*
 * Scripts the canyon temple entrance: a blocking stone door, an owl that flies in, talks and flies
 * off, Lily's failed push at the door, and the door sinking open. Init reads the main quest
 * objective to decide which props exist and whether the return-visit owl scene starts at once.
 * Several public methods start a sequence and chain its next step through tweener timers, tween
 * completions and dialogue-line callbacks. The owl sequences end in flyAway, then preGoPlayer and
 * goPlayer, which hand control back, while openDoor ends in enterDungeon. door and owl are shared
 * by these chains and are set only by placeDoorDown and addOwl, so those must have run first.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;


namespace BlossomTales2
{
    public class CS_CanyonEntrance : CutScene
    {
        /// <summary>
        /// Created only by placeDoorDown; openDoor tweens it downward and clears its collision.
        /// </summary>
        private Puppet door;
        private Puppet owl;
        private Puppet lily;

        public CS_CanyonEntrance()
        {
            Init();
        }

        public override void Init()
        {
            // The door exists for any objective up to and including canyons_enterDungeon; later
            // objectives load the scene without it.
            if (Game1.Globals.MainQuestObjective <= Globaler.MainGameObjective.canyons_enterDungeon)
            {
                placeDoorDown();
            }

            // On the return visit the player is taken out of the door-entering state, locked and
            // turned to direction 3 before talkToOwlAgain scripts the walk in.
            if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.canyons_talkToOwlAgain)
            {
                Game1.player.EnteringDoor = false;
                Game1.player.RemovePlayerControls = true;
                Game1.player.Direction = 3;
                talkToOwlAgain();
            }

            // NPC_2 objects stay live only at exactly canyons_enterDungeon; at every other
            // objective each one is marked dead and non-collidable.
            if (Game1.Globals.MainQuestObjective != Globaler.MainGameObjective.canyons_enterDungeon)
            {
                foreach(LevelObject l in Game1.CurrentLevel.LevelObjects)
                {
                    if(l is NPC_2)
                    {
                        l.Alive = false;
                        l.Collidable = false;
                    }
                }
            }
        }

        public void talkToOwlAgain()
        {
            // The scene opens from a black screen flash while the HUD is hidden and the camera is
            // fixed on the door at (1216, 716).
            Game1.fadeController.flashScreen(Color.Black, null, 1.0f, 0.0f, 0.5f, false, 0);
            Game1.Gui.HideHud = true;

            focusCam = true;
            focusCameraOnTarget(new Vector2(1216, 716), 0, null);

            // The player is dropped at Z 700 and walked 160 units down to Z 860, just below the
            // door the camera is centred on.
            Game1.player.Position = new Vector3(1220, 0, 700);
            Game1.player.MoveToPosition(new Vector3(1220, 0, 860), 2);

            // One second in, addOwl creates the owl at its off-screen point (1708, 264), and the
            // tween flies it for 3 s to (1512, 716) beside the door.
            tweener.Timer(1.0f, 0).OnComplete(delegate() { addOwl();  Game1.playSoundCue("blank124");
                tweener.Tween(owl, new { myX=1512, myY=0, myZ=716 }, 3.0f, 0.0f).OnComplete(delegate()
                {
                    Game1.player.Direction = 2;

                    owl.play("idle", "none", "none");
                    tweener.Cancel();

                    owl.bounce(4.2f, 0.2f, 1);
                    Game1.Dialoger.AddLine("Owl: Ho0ot have thought a young lass would be the one to take the <R>Key <R>Piece from this temple?");
                    Game1.Dialoger.AddLine("Owl: To find the last piece, head <R>Northeast to the <P>Periwinkle <P>Woods.");
                    Game1.Dialoger.AddLine("Owl: The Great Owl is expecting you-ho0o. His knowledge of the broken key will help you greatly.");
                    Game1.Dialoger.AddLine("Owl: I ho0ot we meet again!", () => flyAway());
                    // The objective moves to dark_headToConstruction as soon as the owl lands,
                    // before its lines are read; the last line's callback sends it off through
                    // flyAway.
                    Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.dark_headToConstruction;
                });

                // Wing-flap sound: a 0.75 s timer whose OnBegin plays the cue, with Repeat(10); it
                // starts in the same callback as the flight tween, so the flapping overlaps the 3
                // s flight.
                tweener.Timer(0.75f, 0.0f).OnBegin(delegate() { Game1.playSoundCue("blank090"); }).Repeat(10);
            });
        }

        public void placeDoorDown()
        {
            // The door sits at Z 696 and its Zdepth is the negated Z plus 2.5, here -696 + 2.5 =
            // -693.5.
            door = new Puppet("noteDoor", new Vector3(1216.0f, 0.0f, 696.0f));
            door.Zdepth = -door.getPosition().Z + 2.5f;
            door.collide = true;
            puppets.Add(door);
            puppetList.Add(door);
        }

        public void addOwl()
        {
            // The owl is built at (1508, 812) with 1000 added to its Zdepth, then moved straight
            // to (1708, 264), the same point flyAway sends it back to, so it enters and leaves
            // from there.
            owl = new Puppet("owl", new Vector3(1508.0f, 0.0f, 812.0f));
            owl.Zdepth += 1000.0f;
            puppets.Add(owl);
            puppetList.Add(owl);

            owl.setPosition(new Vector3(1708.0f, 0.0f, 264.0f));
            owl.play("fly", "none", "none");
        }

        public void goOwl()
        {
            // A no-op after canyons_talkToOwl. Timeline: the camera pans for 2 s, the narration
            // starts at 1 s and ends in goWingFlap, and at 2.5 s the player is placed at (1552,
            // 1150) and walked to (1216, 860) below the door.
            if (Game1.Globals.MainQuestObjective <= Globaler.MainGameObjective.canyons_talkToOwl)
            {
                addOwl();

                Game1.Gui.HideHud = true;
                focusCam = true;
                focusCameraOnTarget(new Vector2(1216, 716), 2.0f, null);

                Game1.player.RemovePlayerControls = true;
                Game1.player.Direction = 4;

                tweener.Timer(1.0f, 0).OnComplete(delegate()
                {
                    Game1.Narrator.AddLine("Grandpa: <B>Lily approached the mysterious entrance made of old, beautiful stonework.", 12);
                    Game1.Narrator.AddLine("Grandpa: Magical maidens and proud knights stood watchful, ready to come alive at any moment!", 12);
                    Game1.Narrator.AddLine("Lily: Wow, it sounds so amazing, Grandpa!", 11);
                    Game1.Narrator.AddLine("Chrys: I bet it's even cooler inside!", 1);
                    Game1.Narrator.AddLine("Grandpa: Ho ho! You're probably right. However...", 12, () => goWingFlap());
                });

                tweener.Timer(2.5f, 0.0f).OnComplete(delegate()
                { Game1.player.Position = new Vector3(1552, 0, 1150); Game1.player.MoveToPosition(new Vector3(1216, 0, 860), 1); });
            }
        }

        public void tryDoor()
        {
            // The real player is frozen and hidden while a lily puppet stands in at the same
            // position and acts out the push.
            Game1.player.StopUpdating = true;
            Game1.player.StopDrawing = true;

            lily = new Puppet("lily", Game1.player.Position + new Vector3(0, 0, 0));
            puppets.Add(lily);

            lily.play("runUp", "none", "none");
            // Z is truncated to int: a start at Z 900.0 runs up to 836, and at 2.5 s, after the
            // first 1 s tween has ended, newZ2 is read from the puppet again as 836 + 64 = 900, so
            // it returns to where it began.
            int newZ = (int)lily.getPosition().Z - 64;
            tweener.Tween(lily, new { myZ = newZ}, 1.0f, 0.0f).OnComplete(delegate()
                { lily.play("pushUp", "none", "none"); });
            tweener.Timer(2.0f, 0.0f).OnComplete(delegate()
                { lily.play("idleUp", "none", "none"); });

            tweener.Timer(2.5f, 0.0f).OnComplete(delegate() { lily.play("runUp", "none", "none");
            int newZ2 = (int)lily.getPosition().Z + 64;
                tweener.Tween(lily, new { myZ = newZ2 }, 1.0f, 0.0f).OnComplete(delegate()
                {
                    Game1.player.StopUpdating = false;
                    Game1.player.StopDrawing = false;
                    lily.play("kill", "none", "none");
                });
            });
        }

        public void goWingFlap()
        {
            Game1.playSoundCue("blank124");
            tweener.Timer(1.25f, 0).OnComplete(delegate() { Game1.playSoundCue("blank124"); });

            // Every AnimTile whose X is exactly 1464, compared by float equality, has 200
            // subtracted from its zDepth before the owl arrives.
            foreach (AnimTile a in Game1.CurrentLevel.Animations)
            {
                if (a.position.X == 1464.0f)
                {
                    a.zDepth -= 200.0f;
                }
            }

            // Same landing point as talkToOwlAgain, (1512, 716), but eased with SineOut; on
            // landing the dust, land cue and idle pose play, tweener.Cancel() runs, and the
            // dialogue starts 0.5 s later.
            tweener.Tween(owl, new { myX = 1512, myY = 0, myZ = 716 }, 3.0f, 0.0f).Ease(Ease.SineOut)
                .OnComplete(delegate()
                {
                    Game1.player.Direction = 2;

                    Game1.makeLandDust(owl.getPosition());
                    Game1.playSoundCue("land");
                    owl.play("idle", "none", "none");
                    tweener.Cancel();

                    tweener.Timer(0.50f, 0.0f).OnComplete(delegate()
                    {
                        owl.bounce(4.2f, 0.2f, 1);
                        Game1.Dialoger.AddLine("Owl: So the hearsay is tru-hoOo!");
                        Game1.Dialoger.AddLine("Owl: The girl whoOo summoned a beastly king seeks to right her wrong.");
                        Game1.Dialoger.AddLine("Lily: Hello. Can you help me get inside this place?");
                        Game1.Dialoger.AddLine("Owl: Water and heat long shaped these lands, but this temple was first.");
                        Game1.Dialoger.AddLine("Owl: Only by melodious winds can it's doors be traversed.");
                        // The closing line is a two-option choice keyed "owlFirst", and unlike the
                        // other closing lines in this scene it passes no callback.
                        Game1.Dialoger.AddLine("Owl: Would you not like to never hear what I said ever again?", "owlFirst", new string[] { "Yes! I mean, no?", "*confused stare*" });
                    });
                });

            tweener.Timer(0.75f, 0.0f).OnBegin(delegate() { Game1.playSoundCue("blank090"); }).Repeat(10);
        }

        public void talkResponce()
        {
            // One line whose callback leads into flyAway, the same exit talkToOwlAgain uses.
            Game1.Dialoger.AddLine("Owl: Remember; those whoOo feel like giving up need only look back and see how far they've come.", () => flyAway());
        }

        public void flyAway()
        {
            owl.bounce(4.2f, 0.2f, 1);
            owl.play("fly", "none", "none");
            Game1.makeLandDust(owl.getPosition()); 

            // The owl flies back to (1708, 264), its spawn point from addOwl, and switches to
            // "hide" once there.
            tweener.Tween(owl, new { myX = 1708, myY = 0, myZ = 264 }, 3.0f, 0.0f).OnComplete(delegate()
                {
                    tweener.Cancel();
                    owl.play("hide", "none", "none");

                    // Below canyons_enterDungeon the grandpa narration plays first and its last
                    // line calls preGoPlayer; at or past it, preGoPlayer runs at once.
                    if (Game1.Globals.MainQuestObjective < Globaler.MainGameObjective.canyons_enterDungeon)
                    {
                        Game1.Narrator.AddLine("Lily: Grandpa, that owl is nice but also kinda weird.", 11);
                        Game1.Narrator.AddLine("Grandpa: Hoo HOO! *ahem* I mean... Oh ho ho!", 12, () => preGoPlayer());
                    }
                    else
                    {
                        preGoPlayer();
                    }
                });

            tweener.Timer(0.75f, 0.0f).OnBegin(delegate() { Game1.playSoundCue("blank090"); }).Repeat(10);
        }

        public void preGoPlayer()
        {
            // Pans the camera back to the player's current position over 1 s and only then calls
            // goPlayer.
            focusCameraOnTarget(Game1.player.PositionV2(), 1.0f, () => goPlayer());
        }

        public void goPlayer()
        {
            Game1.player.Direction = 3;
            Game1.Gui.HideHud = false;
            focusCam = false;
            Game1.player.HasMoved = false;
            Game1.player.CamOffset = Vector2.Zero;
            Game1.player.RemovePlayerControls = false;
            Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.MapUpdated);

            // The objective only moves forward here: anything below canyons_headToTown is raised
            // to it, anything at or past it is kept.
            if (Game1.Globals.MainQuestObjective < Globaler.MainGameObjective.canyons_headToTown)
            {
                Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.canyons_headToTown;
            }
        }

        public void openDoor()
        {
            // Runs only below canyons_explore, and door must already exist, which Init provides
            // only up to canyons_enterDungeon.
            if(Game1.Globals.MainQuestObjective < Globaler.MainGameObjective.canyons_explore)
            {
                focusCam = true;
                focusCameraOnTarget(new Vector2(1216, 716), 1.0f, null);

                Game1.player.RemovePlayerControls = true;
                Game1.player.Direction = 1;

                // Timeline: chest cue at 1 s; at 1.5 s a cue and camera shake start the door's 2 s
                // tween to myY 120.
                tweener.Timer(1.0f, 0.0f).OnComplete(delegate() { Game1.playSoundCue("chestOpen"); });
                tweener.Timer(1.5f, 0.0f).OnComplete(delegate() { Game1.playSoundCue("blank072");
                Game1.Camera.Shake(8.0f, 0.96f);
                    tweener.Tween(door, new { myY = 120 }, 2.0f, 0.0f).OnComplete(delegate ()
                        {
                            Game1.playSoundCue("blank109");
                        Game1.Camera.Shake(8.0f, 0.96f);
                            tweener.Timer(0.75f, 0.0f).OnComplete(delegate() 
                            { focusCameraOnTarget(Game1.player.PositionV2(), 1.0f, () => enterDungeon()); }); 

                        // Collision is dropped as soon as the door finishes sinking, 0.75 s before
                        // the camera starts its return to the player.
                        door.collide = false;
                    });
                });
            }
        }

        public void enterDungeon()
        {
            Game1.player.Direction = 3;
            Game1.Gui.HideHud = false;
            focusCam = false;
            Game1.player.HasMoved = false;
            Game1.player.CamOffset = Vector2.Zero;
            Game1.player.RemovePlayerControls = false;

            // Unlike goPlayer, the objective is set to canyons_headToVulture without a check and
            // no map ticker is added.
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.canyons_headToVulture;
        }
    }
}
