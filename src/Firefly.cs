/*
 * Animates a glowing firefly that drifts back and forth toward random waypoints near its spawn
 * point, pulses its height, brightness, size and ground glow, and drops fading green particles.
 * The constructor starts a looping pulse tween, a frame tween, a periodic retarget timer and a
 * two-second particle timer. Init picks the waypoints and, after a short random delay on the
 * inherited tweener, starts the first movement. Update runs only while the firefly is inside
 * Game1.CamRect; it copies the tweened myX, myY and myZ into Position and advances both tweeners.
 * Draw and Draw_Lights render the body, the ground glow and the light-pass halo.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class Firefly : LevelObject
    {
        public float myZ;
        public float myX;
        public float myY;
        private float shadowScale;

        private Tweener tweenSin = new Tweener();
        public Vector2[] positions = new Vector2[4] { new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0) };
        public Vector2 targetPosition = new Vector2(0, 0);
        /// <summary>
        /// Green tint shared by the ground glow and the trail particles.
        /// </summary>
        private Color glowColor = new Color(120, 255, 80);
        private float glowScale = 4.0f;


        // ------------------------------------------------------------------------------ //

        public Firefly(Vector3 position) //Constructor
        {
            Name = "FireFly";

            Position = position;
            Position.Y = 64;
            myZ = Position.Z;
            myX = Position.X;
            myY = Position.Y;

            Health = 1;
            Size = new Vector3(3, 0, 3);

            FrameSize = new Point(3, 3);


            Center = new Vector2(1, 1);

            Alpha = 1.0f;
            shadowScale = 20;


            // The bob direction is chosen once: Next(10) > 4 is true half the time, so half the
            // fireflies dip by 32 instead of rising.
            int howMuchY = 32;
            if (Game1.RandomNumber.Next(10) > 4)
            {
                howMuchY *= -1;
            }

            // A pulse of 5 to 9 whole seconds that reflects and repeats: it dims Alpha by 0.5,
            // grows Scale by 0.5, and eases shadowScale from 20 to 10 and back.
            tweenSin.Tween(this, new { Y = Position.Y + howMuchY, Alpha = Alpha - 0.5f, Scale = Scale + 0.5f, shadowScale = 10f }, (float)Game1.RandomNumber.Next(5, 10)).Repeat().Reflect().Ease(Ease.SineInOut);
            tweenSin.Tween(this, new { Frame = 20 }, 2.0f).Repeat().Reflect().Ease(Ease.SineInOut);
            // Every 10 to 19 seconds a new waypoint is chosen, which also restarts the movement
            // tween.
            tweenSin.Timer((float)Game1.RandomNumber.Next(10, 20)).OnComplete(changeTarget).Repeat();
            tweenSin.Timer(2.0f).OnComplete(spawnParticle).Repeat();


            // Only values 0 and 1 out of 0 to 9 pass, so two in ten fireflies are removed at once.
            if (Game1.RandomNumber.Next(10) < 2)
            {
                Alive = false;
            }


            if (Game1.USE_TAOS) { TextureOffset = Game1.TextureOffsets["" + Name + ".png"]; }
            else { Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name); }


        }

        public override void Init()
        {

            myX = Position.X;
            myY = Position.Y;
            myZ = Position.Z;
            // Waypoints are made only when none are set, within -192 to 191 on X and -80 to 79 on
            // Z, which forms a wide, flat band.
            if (positions[0] == Vector2.Zero && positions[1] == Vector2.Zero && positions[2] == Vector2.Zero && positions[3] == Vector2.Zero)
            {
                positions[0] = new Vector2(myX + Game1.RandomNumber.Next(-192, 192), myZ + Game1.RandomNumber.Next(-80, 80));
                positions[1] = new Vector2(myX + Game1.RandomNumber.Next(-192, 192), myZ + Game1.RandomNumber.Next(-80, 80));
                positions[2] = new Vector2(myX + Game1.RandomNumber.Next(-192, 192), myZ + Game1.RandomNumber.Next(-80, 80));
                positions[3] = new Vector2(myX + Game1.RandomNumber.Next(-192, 192), myZ + Game1.RandomNumber.Next(-80, 80));
            }

            // A random delay of 0 to 3 whole seconds before the first move, so fireflies placed
            // together do not start in step.
            tweener.Timer(Game1.RandomNumber.Next(4)).OnComplete(delegate()
            {
                changeTarget();
            });
        }


        /// <summary>
        /// Empty override: weapon hits leave the firefly alive.
        /// </summary>
        public override void WeaponCollision(int damage, WeaponTypes damageType)
        {
        }


        public void spawnParticle()
        {
            P_RobParticle R = new P_RobParticle(Position, new Vector3(1, 1, 1),
                glowColor, 3.5f,
                0, 1, "Default");

            R.Zdepth = Position.Z - 10;
            // The trail particle starts at half opacity in the green tint and fades out over 1.0.
            R.Alpha = 0.5f;
            R.fadeOut(1.0f);



            Game1.Particles.Add(R);


        }


        public void changeTarget()
        {
            tweener.Cancel();

            targetPosition = positions[Game1.RandomNumber.Next(4)];

            // This move reflects and repeats, so the firefly swings between its current spot and
            // the waypoint over 8 to 19 seconds until the next retarget.
            tweener.Tween(this, new { myX = targetPosition.X, myZ = targetPosition.Y }, (float)Game1.RandomNumber.Next(8, 20)).Repeat().Reflect().Ease(Ease.SineInOut);
        }


        public override void Update(GameTime gameTime)
        {
            // Off-screen fireflies skip the whole update, which freezes their tweens and position.
            // The step is in real seconds, not scaled by TimeDelta.
            if (Game1.CamRect.Contains((int)Position.X, (int)Position.Z))
            {
                Position.X = myX;
                Position.Y = myY;
                Position.Z = myZ;

                tweener.Update((float)(gameTime.ElapsedGameTime.TotalSeconds));
                tweenSin.Update((float)(gameTime.ElapsedGameTime.TotalSeconds));
            }
        }


        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // Light-pass halo: white at 0.3, scaled by glowScale 4, with the origin nudged by
            // (0.3, 0.35).
            spriteBatch.Draw(Sprite, new Vector2((int)(Position.X), (int)(Position.Z) - (int)(Position.Y)),
              new Rectangle(TextureOffset.X + (Frame * FrameSize.X), TextureOffset.Y + (Row * FrameSize.Y), FrameSize.X, FrameSize.Y),
              Color.White * 0.3f, 0.0f, new Vector2(Center.X + 0.3f, Center.Y + 0.35f), glowScale, Se, Position.Z);
        }


        public override void Draw(SpriteBatch spriteBatch)
        {
            // The body is lifted by Y on layer Z. The second draw is the green ground glow at (X,
            // Z), shadowScale wide and half as tall, fading with Alpha.
            spriteBatch.Draw(Sprite, new Vector2((int)(Position.X), (int)(Position.Z) - (int)(Position.Y)),
              new Rectangle(TextureOffset.X + (Frame * FrameSize.X), TextureOffset.Y + (Row * FrameSize.Y), FrameSize.X, FrameSize.Y),
              Color.White * Alpha, 0.0f, Center, Scale, Se, Position.Z);

            spriteBatch.Draw(Sprite, new Vector2((int)(Position.X), (int)(Position.Z)),
              new Rectangle(TextureOffset.X + (Frame * FrameSize.X), TextureOffset.Y + (Row * FrameSize.Y), FrameSize.X, FrameSize.Y),
              glowColor * Alpha, 0.0f, Center, new Vector2(shadowScale, shadowScale / 2), Se, 5.0f + Zdepth);
        }


        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Editor preview drawn at a given screen position, with its layer depth taken from the
            // camera center Y minus 360 plus the mouse Y.
            float OffsetY = ((int)Game1.Camera.Center.Y - 360) + Input.MousePosition.Y;
            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
            {
                OffsetY = (OffsetY / 64) * 64;
            }
            OffsetY = (OffsetY / 4) * 4;
            spriteBatch.Draw(Sprite, new Vector2((int)(position.X), (int)(position.Y)),
              new Rectangle(TextureOffset.X, TextureOffset.Y, FrameSize.X, FrameSize.Y),
              Color.White, 0.0f, Center, Scale, SpriteEffects.None, OffsetY);

        }

    }
}
