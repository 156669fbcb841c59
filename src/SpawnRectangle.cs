using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    /// <summary>
    /// Fight room trigger. When the player walks into the rectangle it shuts the room's gates
    /// (unless Velocity.Y is nonzero, "closeDoors: OFF" in the editor) and watches the enemies
    /// standing inside it. Once no more than Velocity.Z of them ("TrigNum") are left alive, and at
    /// least Velocity.X ("enmyAmt") were there to fight, it opens the gates (openDoors), flips the
    /// raising walls of its IDNumber (SwitchRaisingWalls) and removes itself, for good when
    /// DeleteForever is set (Level then skips it on later loads).
    /// </summary>
    public class SpawnRectangle : LevelObject
    {
        public bool SwitchRaisingWalls;
        public bool DeleteForever;
        public bool openDoors;

        private bool triggered;

        public SpawnRectangle(Vector3 position)
        {
            Name = "SpawnRectangle";
            Position = position;
            Size = new Vector3(16, 0, 16);
            TwoDimentional = true;
            Collidable = false;
        }

        public override void onCollision(string xz, Player entity)
        {
        }

        private int EnemiesInside()
        {
            int count = 0;
            Rectangle rect = GetRectangle();
            for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
            {
                if (Game1.CurrentLevel.Enemies[i].Alive && rect.Contains((int)Game1.CurrentLevel.Enemies[i].Position.X, (int)Game1.CurrentLevel.Enemies[i].Position.Z))
                {
                    count++;
                }
            }
            return count;
        }

        public override void Update(GameTime gameTime)
        {
            if (!triggered)
            {
                if (GetRectangle().Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z) && EnemiesInside() >= (int)Velocity.X && EnemiesInside() > (int)Velocity.Z)
                {
                    triggered = true;
                    if (Velocity.Y == 0)
                    {
                        for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i] is DoorGate)
                            {
                                Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 1;
                            }
                        }
                        Game1.Camera.Shake(6, 0.96f);
                    }
                }
            }
            else if (EnemiesInside() <= (int)Velocity.Z)
            {
                Complete();
            }
        }

        private void Complete()
        {
            Alive = false;
            if (DeleteForever)
            {
                Game1.Perma_Objects.Add(new PermaListItem(Game1.LevelName, Name, Position, 0));
            }
            if (!openDoors && !SwitchRaisingWalls)
                return;

            Game1.playSoundCue("blank148");
            // A CameraOverrideObject with this IDNumber shows the change through the camera
            // controller, which has an action for each of the two flags.
            if (FocusCameraOverride())
            {
                Game1.CamController.OpenTheDoors = openDoors;
                Game1.CamController.SwitchTheWalls = SwitchRaisingWalls;
                return;
            }
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
            {
                if (openDoors && Game1.CurrentLevel.LevelObjects[i] is DoorGate)
                {
                    if (Game1.CurrentLevel.LevelObjects[i].Velocity.Y != 0) Game1.Camera.Shake(8, 0.96f);
                    Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 0;
                }
                else if (SwitchRaisingWalls && Game1.CurrentLevel.LevelObjects[i] is RaisingWall && Game1.CurrentLevel.LevelObjects[i].IDNumber == IDNumber)
                {
                    if (Game1.CurrentLevel.LevelObjects[i].Size.Y > 0)
                        Game1.CurrentLevel.LevelObjects[i].Size.Y = 0;
                    else
                        Game1.CurrentLevel.LevelObjects[i].Size.Y = 1;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The area only shows while the object editor is debugging, like EnemySpawner.
            if (Game1.objectEditor.debugging)
            {
                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(0, 0, (int)Size.X * 4, (int)Size.Z * 4), Color.Orange * 0.3f, 0, Vector2.Zero, 1, SpriteEffects.None, 5999f);
                spriteBatch.DrawString(Game1.font0b, "Spawn\nRect " + IDNumber.ToString(), new Vector2((int)Position.X + 4, (int)Position.Z + 4), Color.Black, 0, Vector2.Zero, 2, SpriteEffects.None, 5999.1f);
            }
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            spriteBatch.Draw(Game1.square, new Vector2((int)position.X, (int)position.Y), new Rectangle(0, 0, (int)Size.X * 4, (int)Size.Z * 4), Color.Orange * 0.3f, 0, Vector2.Zero, 1, SpriteEffects.None, 5999f);
        }
    }
}
