/*
 * Runs the turtle bridge scene, choosing its state in Init from the quest objective. Before
 * gotBoots, a single colliding turtle puppet stands at (1440, 994). Otherwise six turtles appear
 * at once and the signs are moved away. getInWater runs the turtle to X 1320, splash sinks it, and
 * makeTurtles then pops five more out at 0.25 s intervals. goPlayer returns control and shifts
 * signs and live collision rectangles 64 to the left.
 */
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class CS_TurtleBridge : CutScene
    {
        Puppet turtle;
        public CS_TurtleBridge()
        {
            Init();
        }

        public override void Init()
        {
            // pre pop out
            if (Game1.Globals.MainQuestObjective < Globaler.MainGameObjective.gotBoots)
            {
                turtle = new Puppet("turtleBridge", new Vector3(1440, 0, 994));
                turtle.play("idle", "none", "none");
                turtle.collide = true;
                puppets.Add(turtle);
                puppetList.Add(turtle);
            }
            // if you already have the boots
            else
            {
                makeTurtles(0, 6, 1320, "out");
                hideSign();
            }
        }

        public void hideSign()
        {
            foreach (LevelObject o in Game1.CurrentLevel.LevelObjects)
            {
                if (o is Sign)
                {
                    // Moves each sign 6400 units to the left (64 * 100).
                    o.Position.X -= 64 * 100;
                }
            }
        }

        public void getInWater()
        {
            Vector3 pos = turtle.getPosition();
            turtle.play("run", "none", "none");
            tweener.Tween(turtle, new { myX = 1320 }, 1f, 0f).OnComplete(() => splash());
        }

        public void splash()
        {
            turtle.play("sink", "none", "none");
            Vector3 pos = turtle.getPosition();
            turtle.collide = false;
            // Depth is the negated Z plus 4, so Z 994 gives -990. makeTurtles uses the same
            // formula.
            turtle.Zdepth = turtle.getPosition().Z * -1 + 4;
            for (int i = 0; i < 50; ++i)
            {
                int randomSize = Game1.RandomNumber.Next(1, 3);
                Game1.Particles.Add(new P_WaterSquare(pos, Game1.GetRandomVelocity(5f, 10f, 5f, 10f), new Vector3(randomSize, 0f, randomSize), Color.LightBlue));
            }
            hideSign();
            // Five turtles start from X 1252, giving 1252, 1184, 1116, 1048 and 980, beside the
            // sunk turtle at 1320. The instant path places six from 1320 down to the same 980.
            makeTurtles(0.25f, 5, 1252, "popout");
        }

        public void makeTurtles(float time, int numberOfTurtles, int startX, string aniName)
        {
            // The lambda captures ii, so the count carries across timer repeats. When it reaches
            // numberOfTurtles, the tweener is cancelled.
            int ii = 0;
            // Clears the two collision cells on every call, whether the turtles appear instantly
            // or one by one.
            Game1.CurrentLevel.Grid_Collision[15, 21] = 0;
            Game1.CurrentLevel.Grid_Collision[15, 14] = 0;

            tweener.Timer(time, 0).OnComplete(() =>
            {
                Puppet turtleEst = new Puppet("turtleBridge", new Vector3(startX - ii * 68, 0, 994));
                turtleEst.play(aniName, "none", "none");
                turtleEst.Zdepth = turtleEst.getPosition().Z * -1 + 4;
                puppets.Add(turtleEst);
                puppetList.Add(turtleEst);
                Vector3 pos = turtleEst.getPosition();
                turtleEst.collide = false;

                // Only the timed path splashes. The instant post-boots path (time 0) adds turtles
                // silently.
                if (time > 0)
                {
                    Game1.playSoundCue("blank057"); // splash
                    for (int i = 0; i < 50; ++i)
                    {
                        int randomSize = Game1.RandomNumber.Next(1, 3);
                        Game1.Particles.Add(new P_WaterSquare(new Vector3(pos.X + 12, pos.Y, pos.Z), Game1.GetRandomVelocity(5f, 10f, 5f, 10f), new Vector3(randomSize, 0f, randomSize), Color.LightBlue));
                    }
                }
                if (++ii == numberOfTurtles)
                {
                    tweener.Cancel();
                }
            }).Repeat(-1);
        }

        public void goPlayer()
        {
            focusCam = false;
            Game1.player.RemovePlayerControls = false;
            foreach (LevelObject o in Game1.CurrentLevel.LevelObjects)
            {
                if (o is Sign)
                {
                    o.Position.X -= 64;
                }

                if (o is CollisionRect && o.Alive)
                {
                    o.Position.X -= 64;
                }
            }
        }
    }
}
