/*
 * Acts as a one-shot trigger that releases a small flock of birds once the player's Z comes within
 * 100 units of the controller. It moves itself just off the left or right screen edge, chooses the
 * bird zone from the level name and zone, adds one to four Bird objects to the current level, and
 * then marks itself dead so it fires only once.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace BlossomTales2
{
    public class BirdController : LevelObject
    {
        public BirdController(Vector3 position)
        {
            Name = "BirdController";
            Position = position;
            TwoDimentional = true;
            SaveToMap = false;
        }
        public override void onCollision(string xy, Player entity)
        {

        }
        public override void Update(GameTime gameTime)
        {
            // Both bounds are exclusive, so the trigger band is under 200 units deep.
            if (Game1.player.Position.Z > Position.Z - 100f && Game1.player.Position.Z < Position.Z + 100f)
            {
                // Next(10) > 5 holds for 6 to 9, so the flock starts 200 pixels past the right
                // screen edge four times in ten, otherwise past the left.
                if (Game1.RandomNumber.Next(10) > 5)
                    Position.X = Game1.Camera.Center.X + Game1.ScreenWidth / 2 + 200;
                else
                    Position.X = Game1.Camera.Center.X - Game1.ScreenWidth / 2 - 200;
                // Labyrinth is checked last, so it wins over a jungle level name.
                int zone = 0;
                if (Game1.LevelName.Contains("jungle"))
                    zone = 1;
                if (Game1.CurrentLevel.Zone == Level.Zones.labyrinth)
                    zone = 4;

                Bird bird = new Bird(this.Position + new Vector3(0, 130, 0), zone);
                Game1.CurrentLevel.LevelObjects.Add(bird);

                // A second bird comes seven times in ten, or always when Show_Birds exceeds 1; the
                // third and fourth need Show_Birds above 1 and are staggered further along X and
                // at different Z.
                if (Game1.RandomNumber.Next(10) > 2 || Game1.Show_Birds > 1)
                {
                    bird = new Bird(this.Position + new Vector3(Game1.RandomNumber.Next(60, 90), Game1.RandomNumber.Next(125, 135), Game1.RandomNumber.Next(45, 55)), zone);
                    Game1.CurrentLevel.LevelObjects.Add(bird);
                    if (Game1.Show_Birds > 1 && Game1.RandomNumber.Next(10) > 2)
                    {
                        bird = new Bird(this.Position + new Vector3(Game1.RandomNumber.Next(90, 120), Game1.RandomNumber.Next(125, 135), -Game1.RandomNumber.Next(45, 55)), zone);
                        Game1.CurrentLevel.LevelObjects.Add(bird);
                        if (Game1.RandomNumber.Next(10) > 5)
                        {
                            bird = new Bird(this.Position + new Vector3(Game1.RandomNumber.Next(120, 140), Game1.RandomNumber.Next(125, 135), Game1.RandomNumber.Next(75, 85)), zone);
                            Game1.CurrentLevel.LevelObjects.Add(bird);
                        }
                    }
                }
                // Marking itself dead after spawning keeps the controller from releasing another
                // flock.
                Alive = false;
            }
        }
    }
}
