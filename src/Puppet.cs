using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    /// <summary>
    /// An actor the cut-scenes move by hand. myX and myZ are the ground plane and myY the height,
    /// as Position is for level objects; they are plain fields so the tweener can drive them. The
    /// name picks the sprite sheet, and play runs named animations from that sheet.
    /// </summary>
    public class Puppet
    {
        /// <summary>
        /// One named animation: its row on the sheet, how many frames, how fast, and whether it
        /// starts over when it reaches its last frame.
        /// </summary>
        private class Animation
        {
            public string Name;
            public int Row;
            public int Frames;
            public int Fps;
            public bool Loop;

            public Animation(string name, int row, int frames, int fps, bool loop)
            {
                Name = name;
                Row = row;
                Frames = frames;
                Fps = fps;
                Loop = loop;
            }
        }

        /// <summary>
        /// Single actions: played last, they stop on their last frame and run completion. Every
        /// other name is a state (idle, run, sit ...) that loops.
        /// </summary>
        private static readonly string[] OnceNames = {
            "blink", "jump", "jumpLeft", "jumpRight", "jumpAndLand", "slowJump", "point", "pointLower",
            "eyebrowRaise", "twitchMustache", "wakeUp", "wake", "openEyes", "openMouth", "stickOut", "stickAway",
            "footStomp", "footTapPre", "kneel", "getItem", "raise", "lift", "pullOut", "putAway", "removeHarp",
            "putHarpAway", "playHarp1", "playHarp2", "playHarp3", "playHarp4", "playHarpOnce", "lookL", "lookR",
            "lookLLookR", "untap", "turn", "start", "startLeft", "open", "opening", "close", "unlock", "sink",
            "fadeWhite", "transform", "deadTransform", "deadGetUp", "damaged", "hug", "drink", "catch",
            "pickedUp", "pushUp", "flipUp", "staffPound", "strike", "strikeLeft", "kill", "cast1", "cast2",
            "swordCutUp", "swordCutUp_KING", "cut2Left", "cut2Right", "forge", "forgeSwordCut",
            "forgeSwordCutLeft", "baseballToOrb"
        };

        private static readonly Dictionary<string, Animation> Animations = MakeAnimations();

        private static Dictionary<string, Animation> MakeAnimations()
        {
            Dictionary<string, Animation> table = new Dictionary<string, Animation>();
            // Each single action has its own row after row 0, which the looping states share.
            for (int i = 0; i < OnceNames.Length; i++)
            {
                table[OnceNames[i]] = new Animation(OnceNames[i], i + 1, 4, 8, false);
            }
            // "hide" draws nothing and never ends.
            table["hide"] = new Animation("hide", 0, 1, 1, true);
            return table;
        }

        private static Animation GetAnimation(string name)
        {
            Animation animation;
            if (Animations.TryGetValue(name, out animation))
            {
                return animation;
            }
            return new Animation(name, 0, 4, 8, true);
        }

        public string name = "";
        public string Name { get { return name; } }
        public string debugName { get { return name; } }

        public Texture2D Sprite;
        public Point TextureOffset = Point.Zero;
        public Point FrameSize = new Point(32, 32);
        /// <summary>
        /// The player's anchor on a 32x32 frame, so a puppet put in the player's place stands
        /// where the player stood.
        /// </summary>
        public Vector2 Center = new Vector2(16, 22);
        /// <summary>
        /// A quarter of the collision box, as Size is for level objects. Used while collide is set.
        /// </summary>
        public Vector2 Size = new Vector2(12, 8);

        public float myX;
        public float myY;
        public float myZ;

        public bool Alive = true;
        public float Alpha = 1f;
        public float Scale = 4f;
        public float rotation;
        public SpriteEffects Se;
        /// <summary>
        /// Added to myZ for the sort depth. A non-zero ForceZdepth is used as the depth instead.
        /// </summary>
        public float Zdepth;
        public float ForceZdepth;

        public int Frame;
        public int Row;
        public int Fps;

        /// <summary>
        /// Shadow kind: 0 none, 1 a standing figure, 2 and 4 a large figure, 3 a floating orb, 5 a
        /// small ball. It stays on the ground below the puppet, moved down by shadowOffsetY.
        /// </summary>
        public int showShadow;
        public float shadowAlpha = 0.3f;
        public int shadowOffsetY;
        private static readonly float[] shadowSizes = { 0f, 1f, 1.5f, 0.75f, 1.5f, 0.5f };

        public bool collide;
        public bool isNPC;
        public int DialogNum;

        /// <summary>
        /// IsLight puppets are drawn in the lighting pass instead of the level; hasLight ones draw a
        /// glow there (DrawLights) at lightingAlpha.
        /// </summary>
        public bool IsLight;
        public bool hasLight;
        public float lightingAlpha = 1f;

        /// <summary>
        /// Runs once when the animation sequence ends on a single action, then is cleared.
        /// </summary>
        public Action completion;

        private Tweener tweener = new Tweener();
        private Tweener jumpTweener = new Tweener();
        private Tweener lightTweener = new Tweener();

        private List<Animation> sequence = new List<Animation>();
        private int sequenceIndex;
        private Animation current;
        private float frameTime;
        private bool finished;

        private bool jumping;
        private float landY;
        private int damageTimer;

        public Puppet(string name, Vector3 position)
        {
            this.name = name;
            // The title's textLight, radialLight ... are kept only in Game1.LOPuppets to shine in
            // the lighting pass; a puppet named as a light is one.
            IsLight = name.EndsWith("Light");
            setPosition(position);
            Sprite = Game1.content.Load<Texture2D>("Sprites/Puppets/" + name);
        }

        public Vector3 getPosition()
        {
            return new Vector3(myX, myY, myZ);
        }

        public void setPosition(Vector3 position)
        {
            myX = position.X;
            myY = position.Y;
            myZ = position.Z;
        }

        /// <summary>
        /// Plays a, then b, then c. "none" marks an unused slot. Every animation but the last plays
        /// once; the last loops, or for a single action stops on its last frame and runs completion.
        /// </summary>
        public void play(string a, string b = "none", string c = "none")
        {
            sequence.Clear();
            foreach (string animationName in new string[] { a, b, c })
            {
                if (animationName == "none")
                {
                    break;
                }
                sequence.Add(GetAnimation(animationName));
            }
            sequenceIndex = 0;
            start(sequence[0]);
        }

        private void start(Animation animation)
        {
            current = animation;
            Row = animation.Row;
            Frame = 0;
            Fps = animation.Fps;
            frameTime = 0;
            finished = false;
        }

        /// <summary>
        /// Goes up by height and comes down over time seconds, rising with SineOut and falling
        /// with SineIn. With jumpDown it lands on the ground (myY 0), otherwise at the height it
        /// left from. doDamage flashes the puppet as if hit while in the air; landDust puts dust
        /// where it lands. A new jump starts over from the landing height of one still running.
        /// </summary>
        public void jump(int height, float time = 0.3f, bool jumpDown = true, bool doDamage = false, bool landDust = false)
        {
            jumpTweener.Cancel();
            if (!jumping)
            {
                landY = myY;
            }
            float startY = landY;
            if (jumpDown)
            {
                landY = 0;
            }
            jumping = true;
            if (doDamage)
            {
                damageTimer = (int)(time * 1000);
            }
            jumpTweener.Tween(this, new { myY = startY + height }, time / 2f, 0).Ease(Ease.SineOut).OnComplete(() =>
            {
                jumpTweener.Tween(this, new { myY = landY }, time / 2f, 0).Ease(Ease.SineIn).OnComplete(() =>
                {
                    jumping = false;
                    if (landDust)
                    {
                        Game1.makeLandDust(getPosition(), 1);
                    }
                });
            });
        }

        /// <summary>
        /// A small hop that lands where it began.
        /// </summary>
        public void littleJump(int height, float time)
        {
            jump(height, time, false, false, false);
        }

        /// <summary>
        /// As LevelObject.bounce: any running bounce is finished first and Scale restarts from 4.
        /// </summary>
        public void bounce(float scaleTo, float time, int repeat = 1)
        {
            tweener.CancelAndComplete();
            Scale = 4f;
            tweener.Tween(this, new { Scale = scaleTo }, time, 0f).Repeat(repeat).Reflect();
        }

        /// <summary>
        /// Sets lightingAlpha to a and swings it to b and back, without end.
        /// </summary>
        public void pulseLightingAlpha(float a, float b)
        {
            lightTweener.Cancel();
            lightingAlpha = a;
            lightTweener.Tween(this, new { lightingAlpha = b }, 1f, 0f).Ease(Ease.SineInOut).Reflect().Repeat(-1);
        }

        /// <summary>
        /// Not scaled by Game1.TimeDelta, like the cut-scene's own tweener.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            float seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;
            tweener.Update(seconds);
            jumpTweener.Update(seconds);
            lightTweener.Update(seconds);

            if (damageTimer > 0)
            {
                damageTimer -= (int)gameTime.ElapsedGameTime.TotalMilliseconds;
            }

            // A talkable puppet is spoken to as an NPC is: the hero within 32 of its box and
            // facing it, with no line showing and no other prompt, gets the talk prompt, and A runs
            // its DialogNum (there is no level-object id, as for a sign).
            Rectangle near = new Rectangle((int)myX - (int)Size.X * 2 - 32, (int)myZ - (int)Size.Y * 2 - 32, (int)Size.X * 4 + 64, (int)Size.Y * 4 + 64);
            if (isNPC && near.Intersects(Game1.player.GetRectangle()) && Game1.player.IsFacing(getPosition()) && Game1.Dialoger.DLines.Count < 1
                && !Game1.player.RemovePlayerControls && !Game1.player.PickedUpObject && !Game1.player.ShowOpenButton && !Game1.player.ShowTeleportButton && !Game1.player.ShowPickUpButton)
            {
                Game1.player.ShowDialogButton = true;
                if (Input.A_Button_Pressed() && Game1.player.SwordSwingWait < 1 && Game1.player.noDialogBuffer < 1 && !Game1.player.killInteractButton)
                {
                    DialogLibrary.NPC_RunLine(-1, DialogNum, new Vector2((int)myX, (int)myZ));
                }
            }

            if (current == null || finished || Fps <= 0)
            {
                return;
            }
            frameTime += seconds;
            while (!finished && frameTime >= 1f / Fps)
            {
                frameTime -= 1f / Fps;
                nextFrame();
            }
        }

        private void nextFrame()
        {
            Frame++;
            if (Frame < current.Frames)
            {
                return;
            }
            if (sequenceIndex < sequence.Count - 1)
            {
                sequenceIndex++;
                start(sequence[sequenceIndex]);
            }
            else if (current.Loop)
            {
                Frame = 0;
            }
            else
            {
                Frame = current.Frames - 1;
                finished = true;
                // Cleared before the call, so a completion may play on and set the next one.
                if (completion != null)
                {
                    Action action = completion;
                    completion = null;
                    action();
                }
            }
        }

        private float GetDepth()
        {
            if (ForceZdepth != 0)
            {
                return ForceZdepth;
            }
            return myZ + Zdepth;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            float depth = GetDepth();

            if (showShadow > 0)
            {
                // The player's shadow rule: 48 below the body, but never under BAD_Z - 0.047.
                float shadowDepth = depth - 48f;
                if (shadowDepth < Game1.BAD_Z - 0.047f)
                {
                    shadowDepth = Game1.BAD_Z - 0.047f;
                }
                spriteBatch.Draw(Game1.playersprite, new Vector2((int)myX, (int)myZ + shadowOffsetY), new Rectangle(1008, 0, 16, 16),
                    new Color(0, 0f, 0f) * shadowAlpha, 0f, new Vector2(8f, 8f), Scale * shadowSizes[showShadow], SpriteEffects.None, shadowDepth);
            }

            if (current != null && current.Name == "hide")
            {
                return;
            }

            // A hit flashes red in 80 ms windows, as enemies flash when hurt.
            Color color = Color.White;
            if (damageTimer > 0 && (damageTimer / 80) % 2 == 1)
            {
                color = Color.Red;
            }
            spriteBatch.Draw(Sprite, new Vector2((int)myX, (int)myZ - (int)myY),
                new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + Row * FrameSize.Y, FrameSize.X, FrameSize.Y),
                color * Alpha, rotation, Center, Scale, Se, depth);
        }

        /// <summary>
        /// The glow a lit puppet casts, drawn in the lighting pass like LightOrb's.
        /// </summary>
        public void DrawLights(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)myX, (int)myZ - (int)myY), new Rectangle(960, 144, 64, 63),
                Color.White * lightingAlpha, rotation, new Vector2(32), Scale, SpriteEffects.None, 0);
        }

        /// <summary>
        /// The box the player cannot be placed in; empty unless collide is set.
        /// </summary>
        public Rectangle GetRectangle()
        {
            if (!collide)
            {
                return Rectangle.Empty;
            }
            return new Rectangle((int)myX - (int)Size.X * 2, (int)myZ - (int)Size.Y * 2, (int)Size.X * 4, (int)Size.Y * 4);
        }
    }
}
