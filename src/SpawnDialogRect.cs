/*
 * Acts as an invisible trigger area on the level's X/Z plane that starts a level-specific event
 * when the player's position falls inside it. Update tests the player against the rectangle each
 * frame. In the wizard-house level it offers button prompts and switches to the sky view while the
 * player faces a set direction. In every other level it retires itself, records itself in
 * Game1.Perma_Objects, and hands off to whichever cutscene controller matches the level name. The
 * two Draw overloads show the area only as a teal overlay with a label.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace BlossomTales2
{
    public class SpawnDialogRect : LevelObject
    {
        public SpawnDialogRect(Vector3 position)
        {
            Name = "SpawnDialogRect";
            Position = position;
            // Size holds width in X and depth in Z, with Y left at zero because the trigger is
            // flat, so the area is 128 by 64 units.
            Size = new Vector3(128, 0, 64);
            TwoDimentional = true;
            // With collision off, the player walks freely into the area, which is what lets the
            // containment test below fire.
            Collidable = false;
        }

        public override void Update(GameTime gameTime)
        {
            // Once a trigger below clears Alive, Update does nothing further, so every level
            // except the wizard house fires this rect only once.
            if (Alive) {

            // The test uses the player's X and Z, truncated to int, against the object's
            // rectangle; the player's Y is ignored.
            if (this.GetRectangle().Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z))
            {
                // While the player is inside, any of the three run animations is forced back to
                // frame 0. In the wizard-house level this repeats every frame the player stays;
                // elsewhere it happens once before the rect retires.
                if (Game1.player.CurrentAnimation == Player.Animations.Run_Down || Game1.player.CurrentAnimation == Player.Animations.Run_Side || Game1.player.CurrentAnimation == Player.Animations.Run_Up)
                {
                    Game1.player.Frame = 0;
                }

                // This branch never clears Alive, so the prompts stay active for as long as the
                // player remains inside, and the A button can trigger the sky view repeatedly.
                if (Game1.LevelName == "overworld-21x17-wizHouse.tmx")
                {
                    // Prompts appear only when Direction equals 4; in any other direction nothing
                    // is shown from here.
                    if (Game1.player.Direction == 4)
                    {
                        Game1.player.ShowTeleportButton = true;
                        Game1.player.ShowPickUpButton = true;

                        if (Input.A_Button_Pressed())
                        {
                            Game1.Gui.HideHud = true;
                            Game1.Telescoper.SkyView = true;

                        }
                    }
                }
                else
                {
                    // Alive is cleared and the object recorded before any cutscene check. The rect
                    // is therefore consumed on first contact even when no controller matches and
                    // nothing plays. The record stores the level name, this object's Name and
                    // Position, and a trailing 0.
                    Alive = false;
                    Game1.Perma_Objects.Add(new PermaListItem(Game1.CurrentLevel.Name, Name, Position, 0));

                    // This check reads CurrentLevel.Name rather than LevelName and has no return.
                    // Control therefore continues into the chain below, which has no branch for
                    // this level name.
                    if (Game1.CurrentLevel.Name == "overworld-20x20-festival.tmx")
                    {
                       // Each dispatch checks both that a controller exists and that it is the
                       // expected cutscene type, so a rect whose level has a different active
                       // controller is consumed without effect.
                       if(Game1.CutSceneController != null && Game1.CutSceneController is CS_Festival)
                        {
                            ((CS_Festival)Game1.CutSceneController).enterFestival();
                        }
                    }

                    // The chain picks one cutscene method by level name, and each matching call
                    // returns at once.
                    if (Game1.LevelName == "overworld-22x20.tmx")
                    {

                        if (Game1.CutSceneController != null && Game1.CutSceneController is CS_BridgeTroll)
                        {
                            ((CS_BridgeTroll)Game1.CutSceneController).goTroll();
                            return;
                        }

                    }else if (Game1.LevelName == "jungles-24x20.tmx")
                    {

                        if (Game1.CutSceneController != null && Game1.CutSceneController is CS_Morkla)
                        {
                            ((CS_Morkla)Game1.CutSceneController).goTurtle();
                            return;
                        }

                    }
                    else if (Game1.LevelName == "jungles-23x21.tmx")
                    {

                        // Two rects in this level are told apart by their X position: the one at X
                        // 752 calls callForHelp, and any other calls cameToHelp.
                        if ((int)this.Position.X == 752)
                        {
                            //help
                            if (Game1.CutSceneController != null && Game1.CutSceneController is CS_Fisherman)
                            {
                                ((CS_Fisherman)Game1.CutSceneController).callForHelp();
                                return;
                            }
                        }
                        else
                        {
                            if (Game1.CutSceneController != null && Game1.CutSceneController is CS_Fisherman)
                            {
                                ((CS_Fisherman)Game1.CutSceneController).cameToHelp();
                                return;
                            }
                        }

                    }else if (Game1.LevelName == "jungles-24x21.tmx")
                    {

                        if (Game1.CutSceneController != null && Game1.CutSceneController is CS_MorklaBarrier)
                        {
                            ((CS_MorklaBarrier)Game1.CutSceneController).goPirates();
                            return;
                        }

                    }
                    else if (Game1.LevelName == "morkla-1.tmx")
                    {
                        if (Game1.CutSceneController != null && Game1.CutSceneController is CS_MorklaMiniBoss)
                        {
                            ((CS_MorklaMiniBoss)Game1.CutSceneController).initScene();
                            return;
                        }
                    }
                    else if (Game1.LevelName == "overworld-16x20.tmx")
                    {
                        if (Game1.CutSceneController != null && Game1.CutSceneController is CS_CanyonEntrance)
                        {
                            ((CS_CanyonEntrance)Game1.CutSceneController).goOwl();
                            return;
                        }
                    }
                    else if (Game1.LevelName == "overworld-18x18.tmx")
                    {

                        if (Game1.CutSceneController != null && Game1.CutSceneController is CS_LabyrinthEntrance)
                        {
                            // This cutscene also depends on the main quest objective; for any
                            // other objective the rect is still consumed without starting the
                            // scene.
                            if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_enterLabyrinth)
                            {
                                ((CS_LabyrinthEntrance)Game1.CutSceneController).startScene();
                                return;
                            }
                        }


                    }
                    else if (Game1.LevelName == "overworld-16x16.tmx")
                    {

                        if (Game1.CutSceneController != null && Game1.CutSceneController is CS_CastleEntrance)
                        {
                            ((CS_CastleEntrance)Game1.CutSceneController).walkUp();
                            return;
                        }


                    }
                    else if (Game1.LevelName == "overworld-22x17.tmx")
                    {

                        if (Game1.CutSceneController != null && Game1.CutSceneController is CS_BridgeConstruction)
                        {
                            ((CS_BridgeConstruction)Game1.CutSceneController).completed();
                            return;
                        }


                    }
                    else if (Game1.LevelName == "overworld-23x18.tmx")
                    {
                        // No controller is involved here; two ghost lines are queued directly into
                        // the dialog system.
                        Game1.Dialoger.AddLine("Ghost: A living soul to hear our song!", "", null, "");
                        Game1.Dialoger.AddLine("Ghost: Sing along with us, Miss Knight!", "", null, "");
                    }
                   else if (Game1.LevelName == "overworld-19x17.tmx")
                    {
                        if (Game1.CutSceneController != null && Game1.CutSceneController is CS_QueenBee)
                        {
                            ((CS_QueenBee)Game1.CutSceneController).beginCutscene();
                            return;
                        }
                    }
                   else if (Game1.LevelName == "overworld-20x19.tmx")
                    {
                        if (Game1.CutSceneController != null && Game1.CutSceneController is CS_ForceBalloonWiz)
                        {
                            ((CS_ForceBalloonWiz)Game1.CutSceneController).moveCam();
                            return;
                        }
                    }
                    else if (Game1.LevelName == "overworld-16x17.tmx")
                    {
                        if (Game1.CutSceneController != null && Game1.CutSceneController is CS_LabSlime)
                        {
                            ((CS_LabSlime)Game1.CutSceneController).talkAboutSlime();
                            return;
                        }
                    }else if(Game1.LevelName == "jungles-25x19.tmx")
                    {
                       // Only when ufoState is 0 does the UFO scene start, though the rect has
                       // already retired either way.
                       if(Game1.Globals.ufoState == 0)
                        {
                            if(Game1.CutSceneController != null && Game1.CutSceneController is CS_UFO)
                            {
                                ((CS_UFO)Game1.CutSceneController).goUfo();
                            }
                        }
                    }

                }
            }
            }
              
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The trigger is drawn only while the object editor's debugging flag is set; otherwise
            // it stays invisible.
            if(Game1.objectEditor.debugging)
            {
                // The source rectangle of Game1.square is Size.X by Size.Z, scaled by 4, so the
                // default 128 by 64 rect covers 512 by 256 pixels. The label's offset of Size
                // times 2 lands at (256, 128), the centre of that scaled area, and its origin of
                // half the measured text centres it there.
                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.Teal * 0.5f, 0.0f, Vector2.Zero, 4.0f, SpriteEffects.None, 5999f);
                spriteBatch.DrawString(Game1.font0b, "Spawn Dialog Rect", new Vector2((int)Position.X, (int)Position.Z) + new Vector2(Size.X * 2, Size.Z * 2), Color.Black,
                0.0f, Game1.font0b.MeasureString("Spawn Dialog Rect") / 2, 1f, SpriteEffects.None, 5999.1f);
            }
		}
        /// <summary>
        /// Unlike the other overload, this one ignores the debugging flag and draws at the given
        /// position, reading its Y as the vertical screen coordinate where the first overload uses
        /// Position.Z.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            spriteBatch.Draw(Game1.square, new Vector2((int)position.X, (int)position.Y), new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.Teal * 0.5f, 0.0f, Vector2.Zero, 4.0f, SpriteEffects.None, 5999f);
            spriteBatch.DrawString(Game1.font0b, "Spawn Dialog Rect", new Vector2((int)position.X, (int)position.Y) + new Vector2(Size.X * 2, Size.Z * 2), Color.Black,
            0.0f, Game1.font0b.MeasureString("Spawn Dialog Rect") / 2, 1f, SpriteEffects.None, 5999.1f);
        }
    }
}
