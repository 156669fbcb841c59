/*
 * Drives a decorative butterfly that drifts between four waypoints around its spawn point while
 * bobbing up and down, flapping and leaving a particle trail, and that bursts into dust when hit.
 * The constructor sets the sprite data and starts a looping tweener for height, fade, scale and
 * shadow size, plus a two-second particle timer. Init then picks the waypoints and starts a second
 * chain on the inherited tweener through changeTarget. Update flips the animation frame, copies
 * the tweened myX, myY and myZ into Position, and advances both tweeners. Draw renders the body
 * lifted by Y and a ground shadow below it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class Butterfly : LevelObject
    {
        /// <summary>
        /// The tweeners write these three fields, and Update copies them into Position every frame.
        /// </summary>
        public float myZ;
        public float myX;
        public float myY = 64;
        private float shadowScale;
        /// <summary>
        /// Frame duration in milliseconds, from 240 to 279 for each instance, so butterflies placed
        /// near each other flap out of step.
        /// </summary>
        private int fps = Game1.RandomNumber.Next(240, 280);
        private Point FrameSize;
        private Tweener tweenSin = new Tweener();
        /// <summary>
        /// Waypoints stored as (X, Z) pairs. Init treats all four being zero as "not yet set" and
        /// fills them only in that case.
        /// </summary>
        public Vector2[] positions = new Vector2[4] { new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 0) };
        public Vector2 targetPosition = new Vector2(0, 0);


        // ------------------------------------------------------------------------------ //

        public Butterfly(Vector3 position) //Constructor
        {
            Name = "Butterfly";

            Position = position;
            // Every butterfly flies at height 64 whatever Y it was placed with, and Draw subtracts
            // this height from the screen Y.
            Position.Y = 64;
            myZ = Position.Z;
            myX = Position.X;
            myY = Position.Y;

            Size = new Vector3(10, 0, 11);

            Zdepth = Game1.RandomFloat(0, 1000, 1000);

            Row = Game1.RandomNumber.Next(4);

            SaveToMap = true;

            FrameSize.X = 13;
            FrameSize.Y = 9;

            // Integer division: 13/2 and 9/2 give an origin of (6, 4).
            Center = new Vector2(FrameSize.X / 2, FrameSize.Y / 2);

            Alpha = 0.4f;
            shadowScale = 4;

            // A two-second tween that reflects and repeats: the butterfly rises 32, dims by 0.3,
            // grows by 0.2 and shrinks its shadow by 0.9, then eases back, without end.
            tweenSin.Tween(this, new { Y = Position.Y + 32, Alpha = Alpha - 0.3f, Scale = Scale + 0.2f, shadowScale = shadowScale - 0.9f }, 2.0f).Repeat().Reflect().Ease(Ease.SineInOut);
            tweenSin.Timer(2.0f).OnComplete(spawnParticle).Repeat();

            // Next(10) yields 0 to 9, so six in ten butterflies are removed as soon as they are
            // made.
            if (Game1.RandomNumber.Next(10) < 6)
            {
                Alive = false;
            }
            if (Game1.USE_TAOS) { TextureOffset = Game1.TextureOffsets["" + Name + ".png"]; }
            else { Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name); }

            Health = 1;
            Breakable = true;

        }


        public override void Init()
        {
            myX = Position.X;
            myY = Position.Y;
            myZ = Position.Z;
            // Each waypoint lies within -400 to 399 of the spawn X and Z.
            if (positions[0] == Vector2.Zero && positions[1] == Vector2.Zero && positions[2] == Vector2.Zero && positions[3] == Vector2.Zero)
            {
                positions[0] = new Vector2(myX + Game1.RandomNumber.Next(-400, 400), myZ + Game1.RandomNumber.Next(-400, 400));
                positions[1] = new Vector2(myX + Game1.RandomNumber.Next(-400, 400), myZ + Game1.RandomNumber.Next(-400, 400));
                positions[2] = new Vector2(myX + Game1.RandomNumber.Next(-400, 400), myZ + Game1.RandomNumber.Next(-400, 400));
                positions[3] = new Vector2(myX + Game1.RandomNumber.Next(-400, 400), myZ + Game1.RandomNumber.Next(-400, 400));
            }

            // Starts the endless waypoint chain, because changeTarget schedules itself again when
            // each move completes.
            changeTarget();
        }


        public override void WeaponCollision(int damage, WeaponTypes damageType)
        {

            Alive = false;
            Game1.playSoundCue("blank004");


            // Twelve dust puffs of size 1 or 2, each sent at speed 1 along the direction from the
            // butterfly toward the player.
            for (int i = 0; i < 12; i++)
            {
                int randomX = Game1.RandomNumber.Next((int)Position.X - 16, (int)Position.X + 16);
                int randomY = Game1.RandomNumber.Next((int)Position.Z + 16, (int)Position.Z + 16);
                int rSize = Game1.RandomNumber.Next(1, 3);

                float direction = VectorToAngle(new Vector2(Game1.player.Position.X - Position.X, Game1.player.Position.Z - Position.Z));

                Vector2 dirV2 = AngleToVector(direction) * 1.0f;

                Game1.Particles.Add(new P_Dust(Position, new Vector3(dirV2.X, 0, dirV2.Y), new Vector3(rSize, 0, rSize), Color.White, 1));

            }

        }


        public void spawnParticle()
        {
            P_RobParticle R = new P_RobParticle(Position, new Vector3(1, 1, 1),
                Color.White, 4,
                0, 1, "Default");

            R.Zdepth = Position.Z - 10;
            R.Alpha = 1.0f;
            R.scaleThis(Game1.RandomNumber.Next(10, 20), 2.0f, true);



            Game1.Particles.Add(R);


        }


        public void changeTarget()
        {
            // Cancelling first means a call made during a move leaves only one position tween
            // running.
            tweener.Cancel();

            // The pick can repeat the current waypoint, in which case the butterfly hovers in
            // place for that 10-second move.
            targetPosition = positions[Game1.RandomNumber.Next(4)];

            tweener.Tween(this, new { myX = targetPosition.X, myZ = targetPosition.Y }, 10f).OnComplete(changeTarget).Ease(Ease.SineInOut);
        }


        public override void Update(GameTime gameTime)
        {
            // Timer adds scaled milliseconds. Once it passes fps it resets, and Frame alternates
            // between 0 and 1.
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

            if (Timer > fps)
            {
                Timer = 0;
                Frame++;
                if (Frame > 1)
                {
                    Frame = 0;
                }
            }


            Position.X = myX;
            Position.Y = myY;
            Position.Z = myZ;

            // Both tweeners step by seconds scaled by Game1.TimeDelta, the same scaling used by
            // the frame timer.
            tweener.Update((float)(gameTime.ElapsedGameTime.TotalSeconds) * Game1.TimeDelta);
            tweenSin.Update((float)(gameTime.ElapsedGameTime.TotalSeconds) * Game1.TimeDelta);

        }


        public override void Draw(SpriteBatch spriteBatch)
        {
            // The body is drawn at (X, Z - Y) on layer Z. The shadow is drawn at (X, Z) in black
            // at 0.3 times Alpha, shadowScale wide and half as tall, on layer 5 + Zdepth.
            spriteBatch.Draw(Sprite, new Vector2((int)(Position.X), (int)(Position.Z) - (int)(Position.Y)),
              new Rectangle(TextureOffset.X + (Frame * FrameSize.X), TextureOffset.Y + (Row * FrameSize.Y), FrameSize.X, FrameSize.Y),
              Color.White, 0.0f, Center, Scale, Se, Position.Z);

            spriteBatch.Draw(Sprite, new Vector2((int)(Position.X), (int)(Position.Z)),
              new Rectangle(TextureOffset.X + (Frame * FrameSize.X), TextureOffset.Y + (Row * FrameSize.Y), FrameSize.X, FrameSize.Y),
              Color.Black * 0.3f * Alpha, 0.0f, Center, new Vector2(shadowScale, shadowScale / 2), Se, 5.0f + Zdepth);
        }


        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // This overload draws at a given screen position, and its layer depth comes from the
            // camera center Y minus 360 plus the mouse Y, not from the object.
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
