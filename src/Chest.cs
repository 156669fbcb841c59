using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    /// <summary>
    /// Big treasure chest. IDNumber picks the reward (see GiveReward). Frame 0 is shut and Frame 7
    /// is open; Level and the boss scenes set Frame 7 for a chest already emptied. Bosses drop it
    /// from Position.Y 700, and it falls to the ground before it can be opened. With opendoors
    /// set, opening it also opens the room's gates.
    /// </summary>
    public class Chest : ChestBase
    {
        public Chest(Vector3 position) : base("Chest", position, 7)
        {
            Size = new Vector3(14, 16, 8);
            FrameSize = new Point(32, 32);
            Center = new Vector2(16, 24);
        }

        /// <summary>
        /// The Djinn's chest (ID 101) only wakes the guardian: it stays shut, and the chest the
        /// beaten Djinn drops (ID 22) holds the reward. Any other chest plays its opening and
        /// gives its reward on the last frame.
        /// </summary>
        public override void Open()
        {
            if (IDNumber == 101)
            {
                opening = true;
                if (Game1.CutSceneController is CS_GenieBoss)
                {
                    ((CS_GenieBoss)Game1.CutSceneController).initScene();
                }
                return;
            }
            base.Open();
        }

        /// <summary>
        /// Boss rewards by the IDs the bosses give their chests: 10 First Mate (flippers, which
        /// CS_FirstMate waits for), 11 Pirate Captain, 12 Vulture (grapple hook, CS_VultureBoss),
        /// 13 Vampire (teleporter, CS_VampireBoss), 14 Cyclops (mirror shield, lab_getMirrorShield),
        /// 21 to 23 the three key pieces (Octopus, Djinn, Scientist; each ends its boss's scene).
        /// A chest placed on a map with any other ID holds a gold key.
        /// </summary>
        protected override void GiveReward()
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

            // The Djinn and Scientist scenes close with narration once their key piece is shown,
            if (IDNumber == 22 && Game1.CutSceneController is CS_GenieBoss)
            {
                tweener.Timer(3f, 0f).OnComplete(((CS_GenieBoss)Game1.CutSceneController).postFight);
            }
            else if (IDNumber == 23 && Game1.CutSceneController is CS_BossScientist)
            {
                tweener.Timer(3f, 0f).OnComplete(((CS_BossScientist)Game1.CutSceneController).postFight);
            }
            // and the Octopus's with Morkla's sneeze, the first time only.
            else if (IDNumber == 21 && Game1.CutSceneController is CS_OctopusBoss && Game1.Globals.MainQuestObjective < Globaler.MainGameObjective.jungles_morklaComplete)
            {
                tweener.Timer(3f, 0f).OnComplete(((CS_OctopusBoss)Game1.CutSceneController).achoo);
            }
        }

        /// <summary>
        /// A CameraOverrideObject with this IDNumber shows the gates opening through the camera
        /// controller; otherwise every gate in the room opens at once.
        /// </summary>
        private void OpenDoors()
        {
            if (FocusCameraOverride())
            {
                Game1.CamController.OpenTheDoors = true;
                return;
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

        protected override void Landed()
        {
            Game1.Camera.Shake(8, 0.95f);
            bounce(4.5f, 0.1f, 1);
        }

        public override void Update(GameTime gameTime)
        {
            // The unopened Djinn chest gives way to the one the beaten Djinn drops.
            if (IDNumber == 101 && Game1.Globals.Def_BossDjinn)
            {
                Alive = false;
            }
            base.Update(gameTime);
        }
    }
}
