using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    /// <summary>
    /// Shared helpers: random numbers and vectors, the particle and light effects, item drops, key
    /// names for the HUD, and the window size settings.
    /// </summary>
    public partial class Game1
    {
        public static Random RandomNumber = new Random();

        #region Random and vectors
        /// <summary>
        /// A whole number from min up to (not including) max, divided by div: RandomFloat(400, 800,
        /// 1000) gives 0.4 to 0.799 in steps of 0.001.
        /// </summary>
        public static float RandomFloat(float min, float max, float div = 1)
        {
            return RandomNumber.Next((int)min, (int)max) / div;
        }

        /// <summary>
        /// Angle 0 points up the screen (negative Z) and angles grow clockwise.
        /// </summary>
        public static Vector2 AngleToVector(float angle)
        {
            return new Vector2((float)Math.Sin(angle), -(float)Math.Cos(angle));
        }

        /// <summary>
        /// A random direction on the ground with a speed of min..max, and an upward speed of
        /// ymin..ymax, both in steps of 0.1. Depth speed is scaled by 0.9 as in Particle.
        /// </summary>
        public static Vector3 GetRandomVelocity(float min, float max, float ymin = 0, float ymax = 0)
        {
            Vector2 direction = AngleToVector(RandomFloat(-314, 314, 100f)) * RandomFloat((int)(min * 10), (int)(max * 10), 10);
            return new Vector3(direction.X, RandomFloat((int)(ymin * 10), (int)(ymax * 10), 10), direction.Y * 0.9f);
        }
        #endregion

        #region Effects
        /// <summary>
        /// Bursts amount glowing particles out from position in every direction at up to speed / 10
        /// per frame; each fades out over about fadeTime seconds.
        /// </summary>
        public static void makeParticleExplosion(Vector3 position, Color colour, int amount = 20, int speed = 10, float fadeTime = 0.5f)
        {
            for (int i = 0; i < amount; i++)
            {
                Vector3 velocity = GetRandomVelocity(0, speed / 10f, -speed / 10f, speed / 10f);
                addExplosionParticle(position, colour, new Vector3(RandomNumber.Next(1, 4)), velocity, fadeTime);
            }
        }

        /// <summary>
        /// Like makeParticleExplosion, but every particle leaves along the ground at the full speed,
        /// so they spread as a growing ring.
        /// </summary>
        public static void makeParticleExplosion_Circle(Vector3 position, Color colour, int amount, int speed, float fadeTime = 0.5f)
        {
            for (int i = 0; i < amount; i++)
            {
                Vector2 direction = AngleToVector(RandomFloat(-314, 314, 100f)) * (speed / 10f);
                addExplosionParticle(position, colour, new Vector3(RandomNumber.Next(1, 4)), new Vector3(direction.X, 0, direction.Y), fadeTime);
            }
        }

        /// <summary>
        /// A ring of amount particles spaced evenly round the circle, each size pixels square
        /// before scaling.
        /// </summary>
        public static void makeParticleExplosion_PerfectCircle(Vector3 position, Color colour, int amount, int speed, float fadeTime, int size = 1)
        {
            for (int i = 0; i < amount; i++)
            {
                Vector2 direction = AngleToVector(MathHelper.TwoPi * i / amount) * (speed / 10f);
                addExplosionParticle(position, colour, new Vector3(size), new Vector3(direction.X, 0, direction.Y), fadeTime);
            }
        }

        static void addExplosionParticle(Vector3 position, Color colour, Vector3 size, Vector3 velocity, float fadeTime)
        {
            P_RobParticle p = new P_RobParticle(position, size, colour, RandomFloat(40, 60, 10), 0, 1, "Default", velocity);
            p.glow = true;
            float time = fadeTime * RandomFloat(50, 150, 100);
            p.expandOut(time, time, RandomFloat(20, 60, 10));
            Particles.Add(p);
        }

        /// <summary>
        /// A light-pass glow that grows from startScale to scale over time seconds, after delay,
        /// while it fades out.
        /// </summary>
        public static void makeLightOrb(Vector3 position, int scale, float time, float delay = 0, float startScale = 0)
        {
            LightOrb orb = new LightOrb(position);
            orb.Scale = startScale;
            orb.scaleThis(scale, time, true, 0, delay);
            Particles.Add(orb);
        }

        /// <summary>
        /// A radial light that grows to scale and fades out over time seconds after delay, turning
        /// by rotation radians meanwhile.
        /// </summary>
        public static void makeRadialLight(Vector3 position, Color? colour = null, int scale = 20, float time = 0.5f, float delay = 0, float rotation = 0.1f)
        {
            RadialLight light = new RadialLight(position, rotation, time + delay);
            light.Colour = colour ?? Color.White;
            light.tweener.Tween(light, new { Scale = (float)scale, Alpha = 0f }, time, delay).Ease(Ease.SineOut).OnComplete(() => { light.Alive = false; });
            Particles.Add(light);
        }

        /// <summary>
        /// Dust kicked out sideways along the ground where something lands. look is P_Dust's
        /// randSquareCircle: 0 mixes square and round dust, 1 is square.
        /// </summary>
        public static void makeLandDust(Vector3 position, int look = 0)
        {
            for (int i = 0; i < 12; i++)
            {
                Vector3 pos = new Vector3(position.X + RandomNumber.Next(-16, 16), 0, position.Z + RandomNumber.Next(-4, 12));
                Vector3 velocity = new Vector3(RandomFloat(-300, 300, 100), 0, RandomFloat(-100, 100, 100));
                Particles.Add(new P_Dust(pos, velocity, new Vector3(2, 0, 2), Color.White, look, 0));
            }
        }

        /// <summary>
        /// amount small dirt puffs around position.
        /// </summary>
        public static void dustPop(Vector3 position, int amount)
        {
            for (int i = 0; i < amount; i++)
            {
                Particles.Add(new DirtPuff(position + new Vector3(RandomNumber.Next(-12, 12), 0, RandomNumber.Next(-4, 4))));
            }
        }

        /// <summary>
        /// Dust falling over the whole view, as when the ground shakes.
        /// </summary>
        public static void makeScreenDust()
        {
            Particles.Add(new CeilingDust(new Vector3(Camera.Center.X, 0, Camera.Center.Y)));
        }

        public static void makeShockWave(Vector3 position)
        {
            Particles.Add(new T_Shockwave(new Vector3(position.X, 0, position.Z)));
        }

        /// <summary>
        /// A gust: amount wind streaks start past the right edge of the view and blow across it
        /// once.
        /// </summary>
        public static void makeWind(int amount = 20)
        {
            for (int i = 0; i < amount; i++)
            {
                Vector3 pos = new Vector3(Camera.Center.X + ScreenWidth / 2 + RandomNumber.Next(16, 600), 0, Camera.Center.Y + RandomNumber.Next(-400, 400));
                Particles.Add(new P_WindDust(pos, new Vector3(RandomFloat(-300, -200, 100f), 0, 0), true));
            }
        }
        #endregion

        #region Drops
        /// <summary>
        /// With a chance percent chance, drops amount pickups of the given kind at position:
        /// "coin" coins, "heart" hearts, "guts" the Guts ingredient, "either" a heart or a coin,
        /// and "none" (or no kind) a heart when the player is hurt, otherwise a coin.
        /// </summary>
        public static void dropItem(Vector3 position, int amount, int chance, string kind = "none")
        {
            if (RandomNumber.Next(100) >= chance)
                return;

            for (int i = 0; i < amount; i++)
            {
                string k = kind;
                if (k == "either")
                    k = RandomNumber.Next(2) == 0 ? "heart" : "coin";
                else if (k == null || k == "none")
                    k = player.Health < player.MaxHealth ? "heart" : "coin";

                if (k == "coin")
                {
                    CurrentLevel.LevelObjects.Add(new Coin_PU(position, GetRandomVelocity(2, 9, 5, 9), false));
                }
                else
                {
                    // Same pickup setup as the enemies' own item drops.
                    PickUpItem item = new PickUpItem(position);
                    item.Position.Y = 16;
                    item.Velocity = GetRandomVelocity(2, 5, 2, 3);
                    item.Scale = 2f;
                    item.scaleThis(4f, 0.3f, false, 0, 0f);
                    item.SaveToMap = false;
                    // IDNumber 0 is a heart; other IDs are ingredients.
                    item.IDNumber = k == "guts" ? (int)EquipableItem.IngredientList.Guts : 0;
                    CurrentLevel.LevelObjects.Add(item);
                }
            }
        }
        #endregion

        #region Keys and window
        /// <summary>
        /// The text shown for a bound key, from its Keys name (Input.A_Key.ToString()): digits and
        /// punctuation become their character, modifier keys lose their side. The HUD draws only the
        /// first character, so those must stand for the key. Any other name is returned as is.
        /// </summary>
        public static string KeyName(string key)
        {
            if (key.Length == 2 && key[0] == 'D' && char.IsDigit(key[1]))
                return key.Substring(1);
            if (key.StartsWith("NumPad") && key.Length == 7)
                return key.Substring(6);
            switch (key)
            {
                case "OemComma": return ",";
                case "OemPeriod": return ".";
                case "OemMinus": return "-";
                case "OemPlus": return "=";
                case "OemQuestion": return "/";
                case "OemSemicolon": return ";";
                case "OemQuotes": return "'";
                case "OemOpenBrackets": return "[";
                case "OemCloseBrackets": return "]";
                case "OemPipe": return "\\";
                case "OemBackslash": return "\\";
                case "OemTilde": return "`";
                case "LeftShift": case "RightShift": return "Shift";
                case "LeftControl": case "RightControl": return "Ctrl";
                case "LeftAlt": case "RightAlt": return "Alt";
                case "Back": return "Backspace";
                case "Multiply": return "*";
                case "Add": return "+";
                case "Subtract": return "-";
                case "Divide": return "/";
                case "Decimal": return ".";
            }
            return key;
        }

        /// <summary>
        /// Locks every water rotator in the level once its water switches are on.
        /// </summary>
        public static void LockWaterRotators()
        {
            foreach (LevelObject lo in CurrentLevel.LevelObjects)
            {
                if (lo is WaterRotator)
                    ((WaterRotator)lo).locked = true;
            }
        }

        /// <summary>
        /// Windowed mode uses screenResolutions[i].
        /// </summary>
        public static void ChangeResolution(int i)
        {
            currentScreenResolution = i;
            Instance.graphics.PreferredBackBufferWidth = screenResolutions[i].X;
            Instance.graphics.PreferredBackBufferHeight = screenResolutions[i].Y;
            Instance.graphics.ApplyChanges();
            UpdateResolutionScale();
        }

        /// <summary>
        /// Fullscreen takes the display's own size; windowed goes back to the chosen resolution.
        /// </summary>
        public static void SwitchFullscreen()
        {
            IsFullScreen = !IsFullScreen;
            if (IsFullScreen)
            {
                Instance.graphics.PreferredBackBufferWidth = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
                Instance.graphics.PreferredBackBufferHeight = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
            }
            else
            {
                Instance.graphics.PreferredBackBufferWidth = screenResolutions[currentScreenResolution].X;
                Instance.graphics.PreferredBackBufferHeight = screenResolutions[currentScreenResolution].Y;
            }
            Instance.graphics.IsFullScreen = IsFullScreen;
            Instance.graphics.ApplyChanges();
            UpdateResolutionScale();
        }

        /// <summary>
        /// The 1280x720 frame (finalTarget) is drawn centred on ResolutionCenter and scaled by
        /// AdditionalSCALE, as large as fits the back buffer without changing its shape.
        /// </summary>
        static void UpdateResolutionScale()
        {
            int w = Instance.graphics.PreferredBackBufferWidth;
            int h = Instance.graphics.PreferredBackBufferHeight;
            AdditionalSCALE = new Vector2(Math.Min(w / 1280f, h / 720f));
            ResolutionCenter = new Vector2(w / 2, h / 2);
        }
        #endregion
    }
}
