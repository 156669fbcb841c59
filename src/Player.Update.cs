using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public partial class Player : Entity
    {
        /// <summary>
        /// Runs the hero once per frame: timers, the knockback and the hop, reading the arrows,
        /// the sword on A, the two ability slots on B and C and the roll on D, then moving one
        /// axis at a time against the grid, the animated blockers, collidable objects and enemies.
        /// Door walks, death and game over are run by Game1; here they only keep the hero from
        /// taking input.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            int ms = gameTime.ElapsedGameTime.Milliseconds;
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            swordTweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            shieldTweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            laserTweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            Ability[0].Update(gameTime);
            Ability[1].Update(gameTime);
            LaserUpdate(gameTime);

            UpdateTimers(ms);

            // The revive sequence drives Timer itself (Game1), so nothing else may touch it.
            if (DeathRegening || StopUpdating)
                return;

            if (CurrentAnimation == Animations.Die)
            {
                // Six frames from x = 160, the last one held.
                Timer += ms;
                if (Timer > 150 && Frame < 5)
                {
                    Timer = 0;
                    Frame++;
                }
                return;
            }

            // A sliding PushBlock carries the hero itself until it stops.
            bool canControl = !RemovePlayerControls && !EnteringDoor && !MoveToTarget && !PuppetMode && !PullingSword && !InMineCart && !PushingBlock && !Rolling
                && Health > 0 && ElectrocuteTimer == 0 && stoneTimer < 1
                && CurrentAnimation != Animations.GetItem && CurrentAnimation != Animations.DrinkPotion && CurrentAnimation != Animations.KnockedBack
                && CurrentAnimation != Animations.Electrocute && CurrentAnimation != Animations.Teleport && CurrentAnimation != Animations.Teleporting
                && CurrentAnimation != Animations.Fall && CurrentAnimation != Animations.Drowning && CurrentAnimation != Animations.Fishing
                && CurrentAnimation != Animations.Guitar && CurrentAnimation != Animations.Accordian && CurrentAnimation != Animations.Shoveling
                && !CurrentAnimation.ToString().Contains("Flip_");

            if (canControl)
            {
                UpdateButtons(ms);
            }
            else if (CurrentAnimation == Animations.Guitar || CurrentAnimation == Animations.Accordian || CurrentAnimation == Animations.Fishing)
            {
                // Only the instrument or rod in use answers its key: letting go ends the song,
                // a press reels the line in.
                UpdateItemButtons(false);
            }
            UpdateSong(ms);

            // Interaction prompts are raised again each frame by whatever the hero touches.
            ShowDialogButton = false;
            ShowOpenButton = false;
            ShowReadButton = false;
            ShowTeleportButton = false;
            ShowPetButton = false;
            ShowBrewButton = false;
            ShowPortalButton = false;
            ShowCartJump = false;
            ShowDragButton = false;
            ShowPickUpButton = false;
            ShowPickCropButton = false;
            ShowMountButton = false;

            bool moving = false;
            if (MoveToTarget)
            {
                moving = UpdateMoveToTarget();
            }
            else if (Rolling)
            {
                Vector2 v = Game1.DirectionVector(RollDirection) * 8f;
                Velocity.X = v.X;
                Velocity.Z = v.Y;
            }
            else if (CurrentAnimation.ToString().Contains("Flip_"))
            {
                // A ledge or balloon flip carries the hero FlippingAmount along FlipDirection
                // while the hop is in the air.
                Vector2 v = Game1.DirectionVector(FlipDirection) * FlippingAmount;
                Velocity.X = v.X;
                Velocity.Z = v.Y;
            }
            else if (canControl && CurrentAnimation != Animations.RoundHouse)
            {
                moving = UpdateWalking();
            }
            else
            {
                VelocityToZero();
            }

            // Ground movement and knockback, X then Z, each followed by its own collision pass.
            // While a door walks the hero (Game1 moves it) nothing collides, as objects and
            // enemies also skip the hero then.
            OnWall = false;
            SkipWallX = false;
            DamageVelocityToZero();
            int flipBuffer = FlipBufferTimer;
            if (!LockPosition && !EnteringDoor)
            {
                Position.X += (Velocity.X + DamageVelocity.X) * Game1.TimeDelta;
                PlayerCollision("x");
                Position.Z += (Velocity.Z + DamageVelocity.Z) * Game1.TimeDelta;
                PlayerCollision("z");
            }

            // A FlipRect adds to FlipBufferTimer on each pass the hero pushes over its ledge; a
            // frame without it starts the count again, and a held push hops the hero over.
            if (FlipBufferTimer == flipBuffer)
                FlipBufferTimer = 0;
            else if (FlipBufferTimer > 20 && canControl)
            {
                ClearPlayer();
                FlipBufferTimer = 0;
                Velocity.Y = 5;
                SetFacingAnimation(Animations.Flip_Up, Animations.Flip_Side, Animations.Flip_Down);
            }

            // Height: the hop of a hit (DamageMe sets Velocity.Y) falls back under gravity.
            if (Position.Y > 0 || Velocity.Y != 0)
            {
                if (Velocity.Y > -10)
                    Velocity.Y -= 0.5f * Game1.TimeDelta;
                Position.Y += Velocity.Y * Game1.TimeDelta;
                if (Position.Y < 0)
                {
                    Position.Y = 0;
                    Velocity.Y = 0;
                }
            }

            UpdateAnimation(ms, moving);
        }

        /// <summary>
        /// Millisecond timers: the hit flash and cooldown (it keeps counting below zero, which
        /// Electrocute reads), the dialog buffer, the buffs, the energy regeneration and the held
        /// torch's glow, which fades in and out with TorchOut.
        /// </summary>
        private void UpdateTimers(int ms)
        {
            if (DamageTimer > -1000)
                DamageTimer -= ms;
            DamageHeight = 0;
            // The sheet holds the flashed copy of the body 512 pixels further down.
            if ((DamageTimer > 0 && DamageTimer < 80) || (DamageTimer > 160 && DamageTimer < 240) ||
                (DamageTimer > 320 && DamageTimer < 400) || (DamageTimer > 480 && DamageTimer < 560) ||
                (DamageTimer > 640 && DamageTimer < 720))
                DamageHeight = 512;

            if (noDialogBuffer > 0)
                noDialogBuffer -= ms;
            if (SwordSwingWait > 0)
                SwordSwingWait -= ms;
            if (DoubleDamageTimer > 0)
                DoubleDamageTimer -= ms;
            if (ReduceMagicCostTimer > 0)
                ReduceMagicCostTimer -= ms;
            if (SpeedsterTimer > 0)
                SpeedsterTimer -= ms;
            if (DragonheartTimer > 0)
                DragonheartTimer -= ms;
            if (FireRageTimer > 0)
                FireRageTimer -= ms;

            if (ghostTimer > 0)
            {
                ghostTimer -= ms;
                if (ghostTimer < 1)
                    DeGhostMe();
            }
            if (stoneTimer > 0)
            {
                stoneTimer -= ms;
                if (stoneTimer < 1)
                    DeStoneMe();
            }
            if (ElectrocuteTimer > 0)
            {
                ElectrocuteTimer -= ms;
                if (ElectrocuteTimer < 1)
                    ClearPlayer();
            }

            // RemoveEnergy sets EnergyWait; energy comes back once it has run out.
            if (EnergyWait > 0)
                EnergyWait -= ms;
            else if (Energy < MaxEnergy)
            {
                Energy += 0.2f * Game1.TimeDelta;
                if (Energy > MaxEnergy)
                    Energy = MaxEnergy;
            }
            if (Energy < 0)
                Energy = 0;

            if (TorchOut > 0 && TorchLightAlpha < 1)
                TorchLightAlpha += 0.1f;
            else if (TorchOut == 0 && TorchLightAlpha > 0)
                TorchLightAlpha -= 0.1f;

            // The held flame, where Draw puts the torch for the facing, leaves a PlayerTorch
            // (its light, lighting fire pots and burning grass) every 70 ms.
            if (TorchOut > 0)
                torchParticleTimer += ms;
            if (torchParticleTimer > 70)
            {
                torchParticleTimer = 0;
                Vector3 flame = Direction == 1 ? new Vector3(-16, 0, -40) : Direction == 2 ? new Vector3(32, 0, -24) : Direction == 4 ? new Vector3(-32, 0, -24) : new Vector3(16, 0, 0);
                Game1.Particles.Add(new PlayerTorch(Position + flame));
            }

            // The Teleporter's marker loops its eight frames while it is down.
            if (RexTeleport_State == 1 || RexTeleport_State == 2)
            {
                RexTeleport_Timer += ms;
                if (RexTeleport_Timer > 80)
                {
                    RexTeleport_Timer = 0;
                    RexTeleport_Frame = (RexTeleport_Frame + 1) % 8;
                }
            }
        }

        /// <summary>
        /// A swings the sword (or throws what is carried); holding it past ChargeSwordWait and
        /// letting go spins. B and C run the items in Ability[0] and Ability[1]; D rolls along the
        /// facing. Objects that wait for A themselves (signs, chests, NPCs) show a prompt, and
        /// then A does not swing.
        /// </summary>
        private void UpdateButtons(int ms)
        {
            bool prompt = ShowDialogButton || ShowOpenButton || ShowReadButton || ShowTeleportButton || ShowPetButton || ShowBrewButton
                || ShowPortalButton || ShowCartJump || ShowDragButton || ShowPickUpButton || ShowPickCropButton || ShowMountButton;

            if (PickedUpObject && PickedObject != null)
            {
                if (Input.A_Button_Pressed() && Frame > 2)
                    ThrowPickedObject();
            }
            else if (Input.A_Button_Pressed() && !prompt && noDialogBuffer < 1 && SwordSwingWait < 1 && CurrentAnimation != Animations.RoundHouse)
            {
                SwingSword();
                HoldDownSwordTimer = 0;
            }
            else if (Input.A_Button_Down() && HoldDownSwordTimer > -1)
            {
                HoldDownSwordTimer += ms;
                // The held sword slows the hero (Draw shows it past 100).
                if (HoldDownSwordTimer > 100 && CurrentAnimation != Animations.RoundHouse)
                    SlowPlayer = true;
            }
            else if (HoldDownSwordTimer > -1)
            {
                if (HoldDownSwordTimer > ChargeSwordWait && (HasChargeSword || CombatMove_Spin) && CurrentAnimation != Animations.RoundHouse)
                {
                    DoRoundHouse();
                    SwordSwipeNumber++;
                    SwordSwipeNumberObj++;
                    SwordHit(new Rectangle((int)Position.X - 112, (int)Position.Z - 96, 224, 192));
                }
                else
                {
                    if (HoldDownSwordTimer > 100)
                        SlowPlayer = false;
                    HoldDownSwordTimer = -1;
                }
            }

            UpdateItemButtons(true);

            if (Input.D_Button_Pressed() && !PickedUpObject && CurrentAnimation != Animations.RoundHouse)
            {
                ClearPlayer();
                Rolling = true;
                RollDirection = Direction;
                SetFacingAnimation(Animations.Flip_Up, Animations.Flip_Side, Animations.Flip_Down);
            }
        }

        /// <summary>
        /// B runs Ability[0] and C Ability[1]; with all false only the guitar, accordion or rod
        /// being used listens.
        /// </summary>
        private void UpdateItemButtons(bool all)
        {
            if (all || InUse(Ability[0]))
                UseAbility(Ability[0], Input.B_Button_Pressed(), Input.B_Button_Down(), Input.B_Button_Released());
            if (all || InUse(Ability[1]))
                UseAbility(Ability[1], Input.C_Button_Pressed(), Input.C_Button_Down(), Input.C_Button_Released());
        }

        private bool InUse(EquipableItem item)
        {
            return (item is E_Guitar && CurrentAnimation == Animations.Guitar) || (item is E_Accordian && CurrentAnimation == Animations.Accordian)
                || (item is E_FishingRod && CurrentAnimation == Animations.Fishing);
        }

        /// <summary>
        /// Pressed starts an item once its recharge is over; Down runs while it is held and
        /// Released ends it (HoldDownTimer -1 means the button is up).
        /// </summary>
        private void UseAbility(EquipableItem item, bool pressed, bool down, bool released)
        {
            if (pressed && item.RechargeTimer < 1 && !PickedUpObject)
            {
                item.Pressed();
            }
            else if (down && item.HoldDownTimer > -1)
            {
                item.Down();
            }
            else if (released && item.HoldDownTimer > -1)
            {
                item.Released();
            }
        }

        /// <summary>
        /// A plain swing: the spin frames (0 right-down, 1 right, 3 up, 5 left, 7 down) played
        /// over the two steps either side of the facing, hitting once what is in front.
        /// </summary>
        private void SwingSword()
        {
            int f = 7;
            if (Direction == 1)
                f = 3;
            else if (Direction == 2)
                f = 1;
            else if (Direction == 4)
                f = 5;

            FrameOrder.Clear();
            ShadowOrder.Clear();
            for (int i = -1; i < 3; i++)
            {
                int n = (f + Math.Min(i, 1) + 8) % 8;
                FrameOrder.Add(n);
                ShadowOrder.Add(n);
            }
            CurrentAnimation = Animations.RoundHouse;
            IsRoundHouse = false;
            Frame = (f + 6) % 8;
            ShadowFrame = -1;
            Timer = 0;
            SwordSwingWait = 300;
            Game1.playSoundCue("slash");

            SwordSwipeNumber++;
            SwordSwipeNumberObj++;
            Rectangle r;
            if (Direction == 1)
                r = new Rectangle((int)Position.X - 64, (int)Position.Z - 112, 128, 112);
            else if (Direction == 2)
                r = new Rectangle((int)Position.X, (int)Position.Z - 72, 112, 112);
            else if (Direction == 4)
                r = new Rectangle((int)Position.X - 112, (int)Position.Z - 72, 112, 112);
            else
                r = new Rectangle((int)Position.X - 64, (int)Position.Z, 128, 96);
            SwordHit(r);
        }

        /// <summary>
        /// Enemies in reach take SwordDamage through their WeaponCollision, which lets one swipe
        /// number hit only once; objects get their WeaponCollision as a sword hit.
        /// </summary>
        private void SwordHit(Rectangle r)
        {
            for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
            {
                if (Game1.CurrentLevel.Enemies[i].GetDamageRect().Intersects(r))
                    Game1.CurrentLevel.Enemies[i].WeaponCollision(Position, SwordDamage(), 8f);
            }
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
            {
                if (Game1.CurrentLevel.LevelObjects[i].GetRectangle().Intersects(r))
                    Game1.CurrentLevel.LevelObjects[i].WeaponCollision(SwordDamage(), WeaponTypes.Sword);
            }
        }

        /// <summary>
        /// Throws the carried object 6 along the facing with a small lift; it is its own to fly,
        /// land and (for a bomb) blow.
        /// </summary>
        private void ThrowPickedObject()
        {
            Vector2 v = Vector2.Zero;
            if (Direction == 1)
                v = new Vector2(0, -6);
            else if (Direction == 2)
                v = new Vector2(6, 0);
            else if (Direction == 3)
                v = new Vector2(0, 6);
            else if (Direction == 4)
                v = new Vector2(-6, 0);
            LevelObject o = PickedObject;
            ((PickUpableGeneric)o).PickedUp = false;
            ((PickUpableGeneric)o).Stopped = false;
            o.Collidable = true;
            o.Velocity = new Vector3(v.X, 4, v.Y);
            PickedObject = null;
            PickedUpObject = false;
            HoldingBomb = false;
            SlowPlayer = false;
            CurrentAnimation = Animations.Idle;
            Frame = 0;
            Timer = 0;
            Game1.playSoundCue("hop");
        }

        /// <summary>
        /// The arrows set the ground speed (5, 2.5 while slowed, +2 under Speedster) and the
        /// facing; with nothing held the speed runs down. The facing stays while its key is
        /// still held, so a diagonal keeps the way the hero first turned.
        /// </summary>
        private bool UpdateWalking()
        {
            float speed = 5f;
            if (SlowPlayer)
                speed = 2.5f;
            if (SpeedsterTimer > 0)
                speed += 2f;

            bool up = Input.PressingUp(), down = Input.PressingDown(), left = Input.PressingLeft(), right = Input.PressingRight();

            // An axis not held runs down, so the corner nudge a wall or push block gives it
            // (WallCollisionHelper, after the X move) still moves the hero next frame.
            VelocityToZero();
            if (left && !right)
                Velocity.X = -speed;
            else if (right && !left)
                Velocity.X = speed;
            if (up && !down)
                Velocity.Z = -speed;
            else if (down && !up)
                Velocity.Z = speed;

            if (!LockDirection)
            {
                bool keep = (Direction == 1 && up) || (Direction == 2 && right) || (Direction == 3 && down) || (Direction == 4 && left);
                if (!keep)
                {
                    if (Velocity.X > 0)
                        Direction = 2;
                    else if (Velocity.X < 0)
                        Direction = 4;
                    else if (Velocity.Z < 0)
                        Direction = 1;
                    else if (Velocity.Z > 0)
                        Direction = 3;
                }
                // Side poses are drawn facing right; left flips them.
                Se = Direction == 4 ? SpriteEffects.FlipHorizontally : SpriteEffects.None;
            }

            if (Velocity.X != 0 || Velocity.Z != 0)
            {
                HasMoved = true;
                idleTimer = 0;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Walks to TargetPosition (set by MoveToPosition), then faces MoveToTargetDirection.
        /// </summary>
        private bool UpdateMoveToTarget()
        {
            float speed = 4f;
            Vector2 d = new Vector2(TargetPosition.X - Position.X, TargetPosition.Z - Position.Z);
            if (d.Length() <= speed)
            {
                Position.X = TargetPosition.X;
                Position.Z = TargetPosition.Z;
                Velocity = Vector3.Zero;
                MoveToTarget = false;
                Direction = MoveToTargetDirection;
                return false;
            }
            d.Normalize();
            Velocity.X = d.X * speed;
            Velocity.Z = d.Y * speed;
            if (Math.Abs(d.X) > Math.Abs(d.Y))
                Direction = d.X > 0 ? 2 : 4;
            else
                Direction = d.Y > 0 ? 3 : 1;
            return true;
        }

        /// <summary>
        /// The songs by MusicSuccessful less one, as the bards' lessons number them.
        /// </summary>
        private static readonly Globaler.Songs[] numberedSongs = { Globaler.Songs.OpenSesame, Globaler.Songs.SummonBalloon,
            Globaler.Songs.WakeUp, Globaler.Songs.CallHorse, Globaler.Songs.GrandpaHint };

        /// <summary>
        /// With the guitar or accordion out each arrow plays a note (1 up, 2 right, 3 left, 4
        /// down; Down wins, as in the lessons) onto MusicSong, which the sheet shows and which
        /// keeps the last four; four that make a learned song start it. A song, also one a lesson
        /// hands over, plays for SongTimer, a note each MusicWait once SongStartWait is over; one
        /// that ends with the instrument still out puts it away and reaches what waits for it.
        /// </summary>
        private void UpdateSong(int ms)
        {
            bool playing = CurrentAnimation == Animations.Guitar || CurrentAnimation == Animations.Accordian;
            if (SongTimer > 0)
            {
                SongTimer -= ms;
                SongStartWait -= ms;
                MusicWait -= ms;
                if (SongTimer < 1)
                {
                    SongTimer = 0;
                    if (playing)
                    {
                        ClearPlayer();
                        SongPlayed(numberedSongs[MusicSuccessful - 1]);
                    }
                }
                else if (playing && SongStartWait < 1 && MusicWait < 1)
                {
                    MusicWait = 500;
                    PlayNote(Game1.RandomNumber.Next(1, 5));
                }
            }
            else if (playing && !RemovePlayerControls)
            {
                int note = Input.PressedDown() ? 4 : Input.PressedLeft() ? 3 : Input.PressedRight() ? 2 : Input.PressedUp() ? 1 : 0;
                if (note > 0)
                {
                    PlayNote(note);
                    MusicSong.Add(note);
                    if (MusicSong.Count > 4)
                        MusicSong.RemoveAt(0);
                    for (int i = 0; i < numberedSongs.Length; i++)
                    {
                        if (Game1.Globals.Learned_Songs.Contains(numberedSongs[i]) && System.Linq.Enumerable.SequenceEqual(MusicSong, Globaler.SongNotes(numberedSongs[i])))
                        {
                            MusicSuccessful = i + 1;
                            SongTimer = 2500;
                            SongStartWait = 500;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A note as the lessons play it: the pose steps, a note rises beside the instrument and
        /// its cue sounds (the guitar's blank158 to 161, the accordion's blank166 to 169).
        /// </summary>
        private void PlayNote(int note)
        {
            Frame = (Frame + 1) % 4;
            Vector3[] beside = { new Vector3(20, 44, 0), new Vector3(24, 40, 0), new Vector3(20, 36, 0), new Vector3(16, 40, 0) };
            Game1.Particles.Add(new P_MusicNote(Position + beside[note - 1], note));
            Game1.playSoundCue("blank" + ((CurrentAnimation == Animations.Guitar ? 157 : 165) + note));
        }

        /// <summary>
        /// What waits for a song: the morning song wakes the tavern sleeper, the mermaid and the
        /// owl, the desert song opens the canyon temple, the horse comes to its song, the balloon
        /// song opens the travel map (not while the bard's own balloon comes for him) and Grandpa
        /// answers his song with a hint.
        /// </summary>
        private static void SongPlayed(Globaler.Songs song)
        {
            CutScene cs = Game1.CutSceneController;
            Globaler g = Game1.Globals;
            if (song == Globaler.Songs.WakeUp && cs is CS_SleepyTavern && g.sleepyManState == 0) (cs as CS_SleepyTavern).wakeUp();
            else if (song == Globaler.Songs.WakeUp && cs is CS_SleepyMermaid && g.sleepyMermaidState == 0) (cs as CS_SleepyMermaid).wakeUp();
            else if (song == Globaler.Songs.WakeUp && cs is CS_Owl) (cs as CS_Owl).wakeOwl();
            else if (song == Globaler.Songs.OpenSesame && cs is CS_CanyonEntrance) (cs as CS_CanyonEntrance).openDoor();
            else if (song == Globaler.Songs.CallHorse) CS_HorseMud.CallHorse();
            else if (song == Globaler.Songs.SummonBalloon && !(cs is CS_BardProtect && (cs as CS_BardProtect).FORBARD))
            {
                // The travel map then calls a hidden stand at the hero (SongCall).
                Game1.Pauser.PressedPause();
                Game1.Pauser.ShowTeleportMap = true;
                Game1.Pauser.SongCall = true;
            }
            else if (song == Globaler.Songs.GrandpaHint) g.GrandpaSongHint();
        }

        /// <summary>
        /// Pushes the hero out of solid cells (codes 1, 19, 26, 37 and 40 fill the cell; 2 to 9
        /// the halves and quarters, as PositionClear reads them), animated blockers, collidable
        /// objects (their onCollision decides) and enemies (PlayerCollision), on one axis. A ledge
        /// flip passes over the cells.
        /// </summary>
        private void PlayerCollision(string xz)
        {
            int rows = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int columns = Game1.CurrentLevel.Grid_Collision.GetLength(1);
            int fromX = Math.Max((int)(Position.X / 64) - 1, 0);
            int toX = Math.Min((int)(Position.X / 64) + 2, columns);
            int fromZ = Math.Max((int)(Position.Z / 64) - 1, 0);
            int toZ = Math.Min((int)(Position.Z / 64) + 2, rows);

            for (int i = fromZ; i < toZ; i++)
            {
                for (int j = fromX; j < toX; j++)
                {
                    Rectangle tile = SolidPart(Game1.CurrentLevel.Grid_Collision[i, j], i, j);
                    if (tile.Width > 0 && GetRectangle().Intersects(tile) && (Rolling || !CurrentAnimation.ToString().Contains("Flip_")))
                    {
                        if (xz == "x")
                        {
                            if (Position.X > tile.X + tile.Width / 2)
                                Position.X = tile.Right + Size.X * 2;
                            else
                                Position.X = tile.X - Size.X * 2;
                            Velocity.X = 0;
                        }
                        else
                        {
                            if (Position.Z > tile.Y + tile.Height / 2)
                                Position.Z = tile.Bottom + Size.Z * 2;
                            else
                                Position.Z = tile.Y - Size.Z * 2;
                            Velocity.Z = 0;
                        }
                        AdjustDraggedObject();
                        WallCollisionHelper(xz, i, j);
                    }
                }
            }

            foreach (Rectangle r in Game1.CurrentLevel.Coll_Anims)
            {
                if (r.Intersects(GetRectangle()))
                    AnimTileCollision(xz, r);
            }

            // onCollision may add or remove objects (a chest dropping its prize), so index.
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
            {
                LevelObject l = Game1.CurrentLevel.LevelObjects[i];
                if (l.Collidable && l != PickedObject && l != DraggedObject && l.GetRectangle().Intersects(GetRectangle()))
                    l.onCollision(xz, this);
            }

            for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
            {
                if (Game1.CurrentLevel.Enemies[i].GetRectangle().Intersects(GetRectangle()))
                    Game1.CurrentLevel.Enemies[i].PlayerCollision(xz);
            }

            if (xz == "x")
                Position.X = MathHelper.Clamp(Position.X, Size.X * 2, Game1.CurrentLevel.Width * 64 - Size.X * 2);
            else
                Position.Z = MathHelper.Clamp(Position.Z, Size.Z * 2, Game1.CurrentLevel.Height * 64 - Size.Z * 2);
        }

        /// <summary>
        /// The blocking part of cell (i, j); an empty rectangle when the code does not block the
        /// hero.
        /// </summary>
        private static Rectangle SolidPart(int code, int i, int j)
        {
            if (code == 1 || code == 19 || code == 26 || code == 37 || code == 40)
                return new Rectangle(j * 64, i * 64, 64, 64);
            if (code == 2)
                return new Rectangle(j * 64, i * 64, 64, 32);
            if (code == 3)
                return new Rectangle(j * 64 + 32, i * 64, 32, 64);
            if (code == 4)
                return new Rectangle(j * 64, i * 64 + 32, 64, 32);
            if (code == 5)
                return new Rectangle(j * 64, i * 64, 32, 64);
            if (code == 6)
                return new Rectangle(j * 64, i * 64, 32, 32);
            if (code == 7)
                return new Rectangle(j * 64 + 32, i * 64, 32, 32);
            if (code == 8)
                return new Rectangle(j * 64 + 32, i * 64 + 32, 32, 32);
            if (code == 9)
                return new Rectangle(j * 64, i * 64 + 32, 32, 32);
            return Rectangle.Empty;
        }

        /// <summary>
        /// Frame advance for the running poses, the sword and spin (FrameOrder/ShadowOrder), the
        /// carry, the item pose and the potion, whose effect lands when the drink is done; the
        /// roll, the flip, the teleport, the cast and the dig end here too.
        /// </summary>
        private void UpdateAnimation(int ms, bool moving)
        {
            Timer += ms;

            if (Rolling)
            {
                // Six frames, bobbing as Draw shows them, then back to standing.
                if (Timer > 60)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 5)
                        ClearPlayer();
                }
            }
            else if (CurrentAnimation.ToString().Contains("Flip_"))
            {
                // The same six frames over the hop, the last held; landed, the hero stands.
                if (Timer > 60 && Frame < 5)
                {
                    Timer = 0;
                    Frame++;
                }
                if (Position.Y == 0 && Velocity.Y == 0)
                    ClearPlayer();
            }
            else if (CurrentAnimation == Animations.Teleporting)
            {
                // State 2 vanishes (row 0), the hero moves to the marker, state 3 appears (row 48).
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 7 && RexTeleport_State == 2)
                    {
                        Position.X = RexTeleport_Position.X;
                        Position.Z = RexTeleport_Position.Y;
                        RexTeleport_State = 3;
                        Frame = 0;
                    }
                    else if (Frame > 7)
                    {
                        RexTeleport_State = 0;
                        ClearPlayer();
                    }
                }
            }
            else if (CurrentAnimation == Animations.Fishing)
            {
                UpdateFishing(ms);
            }
            else if (CurrentAnimation == Animations.Shoveling)
            {
                // Eight frames, then a treasure buried at the dig point (E_Shovel's) comes up.
                if (Timer > 100)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 7)
                    {
                        ClearPlayer();
                        for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i] is BuriedTreasure && Game1.CurrentLevel.LevelObjects[i].Alive
                                && Game1.CurrentLevel.LevelObjects[i].GetRectangle().Contains((int)Position.X, (int)Position.Z + 32))
                                ((BuriedTreasure)Game1.CurrentLevel.LevelObjects[i]).GiveAway();
                        }
                    }
                }
            }
            else if (CurrentAnimation == Animations.RoundHouse)
            {
                if (Timer > 40)
                {
                    Timer = 0;
                    if (FrameOrder.Count > 0)
                    {
                        Frame = FrameOrder[0];
                        FrameOrder.RemoveAt(0);
                        if (ShadowOrder.Count > 0)
                        {
                            ShadowFrame = ShadowOrder[0];
                            ShadowOrder.RemoveAt(0);
                        }
                    }
                    else
                    {
                        CurrentAnimation = Animations.Idle;
                        IsRoundHouse = false;
                        ChargingSword = false;
                        ShadowFrame = -1;
                        Frame = 0;
                    }
                }
            }
            else if (CurrentAnimation == Animations.GetItem)
            {
                // Twelve frames from x = 160, then back to standing.
                if (Timer > 100)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 11)
                    {
                        CurrentAnimation = Animations.Idle;
                        Frame = 0;
                    }
                }
            }
            else if (CurrentAnimation == Animations.DrinkPotion)
            {
                if (Timer > 120)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 7)
                    {
                        CurrentAnimation = Animations.Idle;
                        Frame = 0;
                        DrinkPotion();
                    }
                }
            }
            else if (CurrentAnimation == Animations.KnockedBack)
            {
                if (DamageVelocity == Vector3.Zero && Position.Y == 0)
                {
                    CurrentAnimation = Animations.Idle;
                    Frame = 0;
                }
            }
            else if (CurrentAnimation.ToString().Contains("PickUp_"))
            {
                // Frames 0 to 2 lift, 3 holds overhead and 3 to 6 walk with the load.
                SetFacingAnimation(Animations.PickUp_Up, Animations.PickUp_Side, Animations.PickUp_Down);
                if (Timer > 100)
                {
                    Timer = 0;
                    if (Frame < 3 || moving)
                        Frame++;
                    else
                        Frame = 3;
                    if (Frame > 6)
                        Frame = 3;
                }
            }
            else if (CurrentAnimation == Animations.Idle || CurrentAnimation == Animations.Run_Up || CurrentAnimation == Animations.Run_Side || CurrentAnimation == Animations.Run_Down)
            {
                if (moving || EnteringDoor)
                {
                    if (CurrentAnimation == Animations.Idle)
                        Frame = 0;
                    SetFacingAnimation(Animations.Run_Up, Animations.Run_Side, Animations.Run_Down);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame = (Frame + 1) % 8;
                    }
                }
                else
                {
                    // Idle draws its column from Direction.
                    CurrentAnimation = Animations.Idle;
                    Frame = 0;
                }
            }
        }

        /// <summary>
        /// The cast: while the rod's key is held the wind-up waits on frame 2 (held past half a
        /// second the throw is big), frame 7 throws the lure along the facing and frame 8 holds
        /// the line. The landed lure (LureState 2) waits until E_FishingRod reels it in
        /// (LureState 4); the lure back at the hero ends it. On a live FishingSpot the fish
        /// nibbles (lureFrame 1) lureCount times, then bites: the spot is gone and the lure is
        /// under (LureState 3) for 700 ms; reeled in then (LureState 5) the fish comes with it.
        /// </summary>
        private void UpdateFishing(int ms)
        {
            EquipableItem rod = Ability[0] is E_FishingRod ? Ability[0] : Ability[1];
            if (Frame == 2 && rod.HoldDownTimer > -1)
                LureHeldDown += ms;
            else if (Timer > 80 && Frame < 8)
            {
                Timer = 0;
                Frame++;
                if (Frame == 7)
                {
                    LureBigThrow = LureHeldDown > 500;
                    Vector2 v = Game1.DirectionVector(Direction) * (LureBigThrow ? 8f : 5f);
                    LurePosition = Position + new Vector3(0, 32, 0);
                    LureVelocity = new Vector3(v.X, 4, v.Y);
                    LureState = 1;
                }
            }

            if (LureState == 1)
            {
                LurePosition += LureVelocity;
                LureVelocity.Y -= 0.5f;
                if (LurePosition.Y <= 0)
                {
                    LurePosition.Y = 0;
                    LureState = 2;
                    lureCount = Game1.RandomNumber.Next(1, 4);
                    lureWaitTimer = Game1.RandomNumber.Next(1000, 3000);
                }
            }
            else if (LureState == 2 || LureState == 3)
            {
                lureTimer -= ms;
                if (lureTimer < 1)
                    lureFrame = 0;
                FishingSpot spot = null;
                foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
                {
                    if (l is FishingSpot && l.Alive && l.Frame != -10 && l.GetRectangle().Contains((int)LurePosition.X, (int)LurePosition.Z))
                        spot = (FishingSpot)l;
                }
                if (spot != null || LureState == 3)
                    lureWaitTimer -= ms;
                if (lureWaitTimer < 1 && LureState == 3)
                    LureState = 2;
                else if (lureWaitTimer < 1 && spot != null && lureCount > 0)
                {
                    lureCount--;
                    lureFrame = 1;
                    lureTimer = 150;
                    lureWaitTimer = Game1.RandomNumber.Next(500, 1500);
                }
                else if (lureWaitTimer < 1 && spot != null)
                {
                    spot.Die();
                    fishingIngredient = EquipableItem.IngredientList.Fish1 + Game1.RandomNumber.Next(10);
                    LureState = 3;
                    lureWaitTimer = 700;
                }
            }
            else if (LureState == 4 || LureState == 5)
            {
                Vector3 back = new Vector3(Position.X - LurePosition.X, 0, Position.Z - LurePosition.Z);
                if (back.Length() < 12 && LureState == 5)
                {
                    LastFishName = EquipableItem.ReturnIngredientName(fishingIngredient);
                    GiveIngredient(fishingIngredient, 1, true);
                }
                else if (back.Length() < 12)
                    ClearPlayer();
                else
                    LurePosition += Vector3.Normalize(back) * 8;
            }
        }

        /// <summary>
        /// Picks the up, side or down pose for Direction; left is the side pose flipped.
        /// </summary>
        private void SetFacingAnimation(Animations up, Animations side, Animations down)
        {
            Se = SpriteEffects.None;
            if (Direction == 1)
                CurrentAnimation = up;
            else if (Direction == 3)
                CurrentAnimation = down;
            else
            {
                CurrentAnimation = side;
                if (Direction == 4)
                    Se = SpriteEffects.FlipHorizontally;
            }
        }

        /// <summary>
        /// The potion chosen in DrinkPotionBase takes effect and the jar is used up; Sludge, the
        /// failed brew, has no effect. Slow time lasts as long as the other timed potions.
        /// </summary>
        private void DrinkPotion()
        {
            if (PotionType == EquipableItem.ItemList.Jar_Health)
                Health = MaxHealth;
            else if (PotionType == EquipableItem.ItemList.Jar_Speedster)
                MakeSpeedster();
            else if (PotionType == EquipableItem.ItemList.Jar_Fire)
                MakeDragonheart();
            else if (PotionType == EquipableItem.ItemList.Jar_BubbleShield)
                MakeBubbleShield();
            else if (PotionType == EquipableItem.ItemList.Jar_ArmorOrbs)
                MakeOrbShield();
            else if (PotionType == EquipableItem.ItemList.Jar_Ghost)
                GhostMe();
            else if (PotionType == EquipableItem.ItemList.Jar_DoubleDamage)
                DoubleDamageTimer = 30000;
            else if (PotionType == EquipableItem.ItemList.Jar_ReduceCost)
                ReduceMagicCostTimer = 30000;
            else if (PotionType == EquipableItem.ItemList.Jar_SlowTime)
                Game1.TimeDeltaTimer = 30000;
            else if (PotionType == EquipableItem.ItemList.Jar_Resurrection)
                Game1.Gui.DrankResurrectionPotion();
            RemoveItem(PotionType);
        }
    }
}
