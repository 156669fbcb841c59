using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    /// <summary>
    /// Big treasure chest. IDNumber picks the reward (see GiveReward). Frame 0 is shut and Frame 7
    /// is open; Level and the boss scenes set Frame 7 for a chest already emptied. Bosses drop it
    /// from Position.Y 700, and it falls to the ground before it can be opened. With opendoors
    /// set, opening it also opens the room's gates.
    /// </summary>
    public class Chest : LevelObject
    {
        public bool opendoors;

        private bool opening;

        public Chest(Vector3 position)
        {
            Name = "Chest";
            Position = position;
            Size = new Vector3(14, 16, 8);
            Collidable = true;
            Enemy_Collidable = true;
            PlayerSlideOff = false;
            FrameSize = new Point(32, 32);
            Center = new Vector2(16, 24);

            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }

        /// <summary>
        /// Opened from below: the player must stand under the chest facing up (Direction 1).
        /// </summary>
        public override void onCollision(string xz, Player entity)
        {
            base.onCollision(xz, entity);
            if (xz == "z" && Frame == 0 && !opening && Position.Y <= 0 && entity.Position.Z > Position.Z && entity.Direction == 1
                && entity.CurrentAnimation != Player.Animations.GetItem && !entity.RemovePlayerControls)
            {
                entity.ShowOpenButton = true;
                if (Input.A_Button_Pressed() && entity.noDialogBuffer < 1)
                {
                    Open();
                }
            }
        }

        /// <summary>
        /// The Djinn's chest (ID 101) only wakes the guardian: it stays shut, and the chest the
        /// beaten Djinn drops (ID 22) holds the reward. Any other chest plays its opening and
        /// gives its reward on the last frame.
        /// </summary>
        public void Open()
        {
            opening = true;
            if (IDNumber == 101)
            {
                if (Game1.CutSceneController is CS_GenieBoss)
                {
                    ((CS_GenieBoss)Game1.CutSceneController).initScene();
                }
                return;
            }
            Frame = 1;
            Timer = 0;
            Game1.playSoundCue("chestOpen");
            bounce(4.4f, 0.1f, 1);
            Game1.Perma_Objects.Add(new PermaListItem(Game1.LevelName, Name, Position, 0));
        }

        /// <summary>
        /// Boss rewards by the IDs the bosses give their chests: 10 First Mate (flippers, which
        /// CS_FirstMate waits for), 11 Pirate Captain, 12 Vulture (grapple hook, CS_VultureBoss),
        /// 13 Vampire (teleporter, CS_VampireBoss), 14 Cyclops (mirror shield, lab_getMirrorShield),
        /// 21 to 23 the three key pieces (Octopus, Djinn, Scientist; the Djinn and Scientist scenes
        /// narrate them). A chest placed on a map with any other ID holds a gold key.
        /// </summary>
        public void GiveReward()
        {
            EquipableItem.ItemList item;
            switch (IDNumber)
            {
                case 10: { item = EquipableItem.ItemList.Flippers; break; }
                case 11: { item = EquipableItem.ItemList.BlueGem; break; }
                case 12: { item = EquipableItem.ItemList.GrappleHook; break; }
                case 13: { item = EquipableItem.ItemList.RexTeleporter; break; }
                case 14: { item = EquipableItem.ItemList.MirrorShield; break; }
                case 21: { item = EquipableItem.ItemList.KeyPiece1; break; }
                case 22: { item = EquipableItem.ItemList.KeyPiece2; break; }
                case 23: { item = EquipableItem.ItemList.KeyPiece3; break; }
                default: { item = EquipableItem.ItemList.Gold_Key; break; }
            }
            Game1.player.GiveItem(item, true);

            if (opendoors)
            {
                OpenDoors();
            }

            // The Djinn and Scientist scenes close with narration once their key piece is shown.
            if (IDNumber == 22 && Game1.CutSceneController is CS_GenieBoss)
            {
                tweener.Timer(3f, 0f).OnComplete(((CS_GenieBoss)Game1.CutSceneController).postFight);
            }
            else if (IDNumber == 23 && Game1.CutSceneController is CS_BossScientist)
            {
                tweener.Timer(3f, 0f).OnComplete(((CS_BossScientist)Game1.CutSceneController).postFight);
            }
        }

        /// <summary>
        /// A CameraOverrideObject with this IDNumber shows the gates opening through the camera
        /// controller; otherwise every gate in the room opens at once.
        /// </summary>
        private void OpenDoors()
        {
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
            {
                if (Game1.CurrentLevel.LevelObjects[i] is CameraOverrideObject && Game1.CurrentLevel.LevelObjects[i].IDNumber == IDNumber)
                {
                    Game1.CamController.focusCameraOnTarget(new Vector2(Game1.CurrentLevel.LevelObjects[i].Position.X, Game1.CurrentLevel.LevelObjects[i].Position.Z), Game1.CurrentLevel.LevelObjects[i].Velocity.X, Game1.CurrentLevel.LevelObjects[i].Velocity.Y, false);
                    Game1.CamController.IDNumber = IDNumber;
                    Game1.CamController.OpenTheDoors = true;
                    return;
                }
            }
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
            {
                if (Game1.CurrentLevel.LevelObjects[i] is DoorGate)
                {
                    if (Game1.CurrentLevel.LevelObjects[i].Velocity.Y != 0) Game1.Camera.Shake(8, 0.96f);
                    Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 0;
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            // The unopened Djinn chest gives way to the one the beaten Djinn drops.
            if (IDNumber == 101 && Game1.Globals.Def_BossDjinn)
            {
                Alive = false;
            }

            // Dropped chests fall with gravity and land with a thud.
            if (Position.Y > 0)
            {
                if (Velocity.Y > -16)
                    Velocity.Y -= 0.5f * Game1.TimeDelta;
                Position.Y += Velocity.Y * Game1.TimeDelta;
                if (Position.Y <= 0)
                {
                    Position.Y = 0;
                    Velocity.Y = 0;
                    Game1.playSoundCue("chestFall");
                    Game1.Camera.Shake(8, 0.95f);
                    Game1.makeLandDust(Position, 1);
                    bounce(4.5f, 0.1f, 1);
                }
            }

            if (opening && Frame > 0 && Frame < 7)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 60)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame == 7)
                    {
                        GiveReward();
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, SpriteEffects.None, Position.Z + Zdepth);
            // While it falls, a shadow on the ground shows where it will land.
            if (Position.Y > 0)
            {
                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.Black * 0.3f, 0, new Vector2(Size.X / 2, Size.Z / 2), 4, SpriteEffects.None, 5 + Zdepth);
            }
        }
    }
}
