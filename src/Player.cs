/*
 * Player state fields plus the methods that switch the player between states: construction
 * defaults, game over, resurrection, ghost form and stone form. The methods mostly set timers and
 * flags on this object, such as ghostTimer, stoneTimer, Died and DeathRegening. They also write
 * shared statics on Game1 (fade settings, globals, the resurrection flower) and fire sound cues,
 * lights, particles and camera shake through Game1 helpers. Ghost and stone come in enter/leave
 * pairs, and each leave method zeroes its timer and calls ClearPlayer.
 */
namespace BlossomTales2
{
    using System;
    using System.Collections.Generic;

    using Steamworks;

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    public partial class Player : Entity
    {
        public bool DEBUG_INVINCIBLE;
        public bool DEBUG_MAXENERGY;
        public bool DEBUG_SPEEDSTER;
        private int horseFlipFrame;
        private int ignoreMusicTimer;
        public int doLaserTimer;
        private int laserLength;
        public float laserRotation;
        private int desLL;
        /// <summary>
        /// The constructor starts a tween on this that drives laserWidth toward 0.4 with SineInOut
        /// easing, reflected and repeated, so laserWidth keeps changing whether or not a laser is
        /// being fired.
        /// </summary>
        private Tweener laserTweener = new Tweener();
        private float laserWidth;
        public Point laserOffset = new Point(0, 28);
        private Vector2 laserEnd = Vector2.Zero;
        private int endParticleCount;
        public int BowDownTimer;
        public bool PullingSword;
        public int PullingSwordTimer;
        public Point STX = Point.Zero;
        public int PullingSwordCount;
        private bool pullingSwordDeath;
        public int pullingSwordForced = 4;
        public int pullingSwordTimerTimer;
        public int SongTimer;
        public int SongStartWait;
        public bool RidingHorse;
        public int HorseFrame;
        public int HorseTimer;
        public int HorseJumpState;
        public Vector3 HorsePosition = Vector3.Zero;
        private Vector3 HorseJumpPosition = Vector3.Zero;
        public int horseFlipTimer;
        public bool CombatMove_Pound;
        public bool CombatMove_Spin;
        public bool CombatMove_Roll;
        public bool CombatMove_Blast;
        public int DashTimer;
        public bool KeyPiece1;
        public bool KeyPiece2;
        public bool KeyPiece3;
        public int CanResurrectState;
        private int roundhouseEverOther;
        public int ghostTimer;
        private float ghostY;
        public int stoneTimer;
        public int RollDirection;
        /// <summary>
        /// Starts as the ordered sequence 1, 2, 3, 4.
        /// </summary>
        public int[] FloorTilePuzzle = new int[] { 1, 2, 3, 4 };
        public Vector3 LastSafePosition = new Vector3(0f, 0f, 0f);
        public int FloorTilePuzzleInt;

        public float Grappling;
        public int SecondTimer;
        public bool InMineCart;
        public int MineCartX;
        public int MineCartY;
        public int MineCartPre;
        public int MineCartPreX;
        public int MineCartPreZ;
        public int MineCartCount;
        public int MineCartID;
        public int MineCartID_atLoad;
        public int LaserDelayTimer;

        private int MusicWait;
        public int MusicSuccessful;

        public int RexTeleport_Timer;
        public Vector2 RexTeleport_Position = Vector2.Zero;
        public int RexTeleport_Frame;
        public int RexTeleport_State;
        public int RexTeleport_LifeTimer;

        private Vector2 LastFireRagePosition = Vector2.Zero;

        public int DoubleDamageTimer;
        public int ReduceMagicCostTimer;
        public int FireRageTimer;

        public int RefillHearts;
        public int RefillAFewHearts;
        public int RefillMagic;

        public int LureHeldDown;
        public int LureState;
        private bool LureBigThrow;
        public EquipableItem.IngredientList fishingIngredient;
        public Vector3 LurePosition = Vector3.Zero;
        public Vector3 LureVelocity = Vector3.Zero;
        public List<Vector2> RopePositions = new List<Vector2>();
        private float RopeStartRotation;
        private List<float> RopeRotations = new List<float>();
        private bool backswing;
        private bool dodust;

        public int TorchOut;
        public float TorchLightAlpha;
        private int torchParticleTimer;

        private int lureFrame;
        private int lureTimer;
        private int lureWaitTimer;
        private int lureCount;

        public bool PuppetMode;
        public int PuppetFrame;
        public int PuppetRow;
        public int PuppetSwordFrame = -1;
        public int PuppetTimer;
        public bool OnlyInteract;

        public int ButtFallTimer;

        public bool ChoseGuitar;
        public bool ChosePig;
        public bool Died;

        public int idleTimer;
        private int idleFrame;
        private int idleCount;
        private int idleWait = 5000;
        private int idleRow;
        public float Alpha = 1.0f;
        private int idleFps = 80;
        public int DoorZ;

        public bool killInteractButton;

        public int comboType;

        //SHIELDS
        public int bubbleShieldTimer;
        private int bubbleShieldCount;
        private float shieldAlpha;
        private float shieldScale;
        public List<B_PlayerOrb> shieldOrbs = new List<B_PlayerOrb>();
        private int bubbleShieldDamage;
        public int DragonheartTimer;
        public int SpeedsterTimer;

        //DIALOGS
        public int noDialogBuffer;

        //TELEPORATION
        public bool FakeTeleport;
        public int giveNewItemDescription;

        private int ChargeLoopSfxTimer;
        private bool hasPlayedChargeUpSfx;

        public int ShovelingCount;
        public int StupidFuckingReseting;
        public int SwordLevel = 2;
        public int ShieldLevel = 2;
        public int Combo_Timer;
        public List<int> Combo_Times = new List<int>();
        public bool fuckingNotComboRoundhouse;
        public bool StraightTurnReset;

        public List<int> MusicSong = new List<int>();

        private bool AUTOREGEN;

        private string konamiCode = "";
        private string doorCode = "";
        private bool konamiCodeActivated;

        public int tapDirectionTimer;
        public bool BowUpgrade;
        public bool BombUpgrade;
        public bool HasFlippers;
        public bool HasChargeSword;
        public bool HasSwordBeams;
        public int SwordBeamTimer;
        public int SwordBeamDirection;

        public int Count_Honeycombs;
        public int Count_CanyonBones;
        public int Count_CombatScrolls;
        public int Count_MinotaurCoins;
        public int Count_TreeSeeds;
        public int Count_Gems;

        public int TomahawkUpgrade = 2;

        public int PotionIndex;

        public int Gold;
        public int Keys_Gold;
        public int QuarterHearts;
        public int QuarterCrystals;
        public int EnemiesKilled;

        private int EnergyWait;
        public int EnergySubtraction;
        public bool DeathRegening;
        public bool LockDirection;
        public bool LockPosition;
        public bool SlowPlayer;
        public bool SlipperyFloor;
        public bool RemovePlayerControls;
        public bool StopDrawing;
        public bool StopUpdating;
        public bool HoldingBomb;

        public bool ShowDialogButton;

        public bool ShowOpenButton;
        public bool ShowReadButton;
        public bool ShowTeleportButton;
        public bool ShowPetButton;
        public bool ShowBrewButton;
        public bool ShowPortalButton;
        public bool ShowCartJump;
        public bool ShowDragButton;
        public bool DraggingObject;
        public LevelObject DraggedObject;
        public bool ShowPickUpButton;
        public bool PickedUpObject;
        public bool PuttingDown;
        public LevelObject PickedObject;
        public bool ShowPickCropButton;
        public bool ShowMountButton;
        public bool Rolling;
        public bool WaterRolling;
        public List<EquipableItem.ItemList> Inventory = new List<EquipableItem.ItemList>();
        public List<EquipableItem.IngredientList> Ingredients = new List<EquipableItem.IngredientList>();
        public List<EquipableItem.ItemList> Inventory_NE = new List<EquipableItem.ItemList>();
        /// <summary>
        /// Both ability slots start as E_Empty placeholders rather than null, and AbilityIndex
        /// pairs index 0 and 1 with them, so the two arrays share length 2.
        /// </summary>
        public EquipableItem[] Ability = new EquipableItem[] { new E_Empty(), new E_Empty() };
        public int[] AbilityIndex = new int[] { 0, 1 };
        public EquipableItem.ItemList PotionType = EquipableItem.ItemList.Empty;
        public Vector2 CamOffset = new Vector2(0.0f);
        public int WaterCan = 5;
        /// <summary>
        /// Fixed length of 60: any item index used with it must lie in 0..59, or the array access
        /// throws IndexOutOfRangeException.
        /// </summary>
        public int[] Items_Count = new int[60];
        /// <summary>
        /// Energy starts equal to MaxEnergy, and GameOverReset sets it back to MaxEnergy whatever
        /// value MaxEnergy has by then.
        /// </summary>
        public float Energy = 80f;
        public float MaxEnergy = 80f;
        public int ShadowFrame = -1;
        public int HoldDownSwordTimer = -1;
        public List<int> FrameOrder = new List<int>();
        public List<int> ShadowOrder = new List<int>();
        public int GetItemInt;
        public int GetItemFrame;
        public bool TeleportOut;
        public bool EnteringDoor;
        public int EnteringDoorDirection = 1;
        public int EnteringDoorAmount = 32;
        public int InWaterTimer;
        public bool InWater;
        public bool InWater_Blue;
        private bool OnStairs;
        private bool OnSideStairs;
        public float InGrass;
        public int InGrassRow;
        private int grassFrame;
        private bool InGrass_Mire;
        private bool InGrass_Snow;
        private bool InGrass_Waste;
        public bool OnWall;
        public bool SkipWallX;
        public bool tempSlow;
        public int ShowDialogButtonNum;
        public int ElectrocuteTimer;
        public int PitDeathTimer;
        public Vector3 PitDeathPosition = Vector3.Zero;
        private int DraggingTimer;
        private int FlippingTimer;
        public int FlippingAmount = 6;
        public int FlipBufferTimer;
        public int FlipDirection;
        public bool FlipBig = true;
        public int PushBlockTimer;
        public bool PushingBlock;
        public bool MoveToTarget;
        public int MoveToTargetDirection;
        public Vector3 TargetPosition = Vector3.Zero;
        public Action completion;
        public Action tempAction;

        public bool ChargingSword;

        private const int ChargeSwordWait = 800;

        public int SwordSwingWait;
        public int SwordSwipeNumber;
        public int SwordSwipeNumberObj;
        public bool HasMoved;

        public int FakePessingA;

        public bool SecondTime;

        public bool PerformingSpell;
        public int SpellTimer;

        /// <summary>
        /// Starts fully opaque at 1.
        /// </summary>
        float teleportAlpha = 1f;

        private float swordChargeAlpha;
        private float swordChargeScale = 4f;
        private bool displaySwordCharge;
        public Tweener tweener = new Tweener();
        Tweener swordTweener = new Tweener();
        /// <summary>
        /// Despite its name, GhostMe also uses this tweener for the ghostY bob.
        /// </summary>
        Tweener shieldTweener = new Tweener();
        public Animations CurrentAnimation = Animations.Run_Down;
        int extraTimer;
        int extraFrame;
        public bool IsRoundHouse;
        public string LastFishName = "";

        /// <summary>
        /// Sets the spawn defaults: position (600, 0, 300), a 12 by 14 by 8 collision size,
        /// direction 3, draw scale 4 and six of six health. It also starts the looping laser width
        /// tween once for the object's whole lifetime.
        /// </summary>
        public Player()
        {
            this.Position = new Vector3(600f, 0f, 300f);
            this.Size = new Vector3(12f, 14f, 8f);
            this.Direction = 3;
            base.Scale = 4f;
            this.MaxHealth = 6;
            this.Health = 6;
            laserTweener.Tween(this, new { laserWidth = 0.4f }, 0.05f, 0f).Ease(new Func<float, float>(Ease.SineInOut)).Reflect().Repeat(-1);
        }

        /// <summary>
        /// Starts a fade-out with the HUD hidden, marks the player Died and refills energy; health
        /// is not changed here. In the colosseum the fade target is also redirected to the interior
        /// level through door 2, entered with direction 3, and the colosseum state is set to 4.
        /// </summary>
        public void GameOverReset()
        {
            // An exact, case-sensitive string comparison, so only the level named exactly
            // "colosseum.tmx" gets the redirect; every other level fades with whatever FadeNew
            // settings were already set.
            if (Game1.LevelName == "colosseum.tmx")
            {
                Game1.FadeNewLevelName = "colosseum-interior.tmx";
                Game1.FadeNewDoorType = 0;
                Game1.FadeNewDoorNumber = 2;
                this.EnteringDoorDirection = 3;
                Game1.Globals.Colosseum_State = 4;
            }
            Game1.FadeOut = true;
            // FadeAlpha is reset together with setting FadeOut, so the fade starts from 0 rather
            // than from an alpha left over from an earlier fade.
            Game1.FadeAlpha = 0;
            Game1.Gui.HideHud = true;
            this.Died = true;
            this.Energy = this.MaxEnergy;
        }

        /// <summary>
        /// Places a GameOverFlower 16 units to one side of the player, runs its animation, then
        /// puts the player into the death-regen state with Timer set negative. The flower goes into
        /// the shared Game1.rflower slot, so calling this again replaces the earlier flower.
        /// </summary>
        public void Ressurection()
        {
            // Direction 4 puts the flower on the left and any other direction puts it on the
            // right: with the player at x = 600, direction 4 gives x = 584, while directions such
            // as 1 or 3 give x = 616.
            if (this.Direction == 4)
            {
                Game1.rflower = new GameOverFlower(this.Position - new Vector3(16f, 0f, 0f));
            }
            else
            {
                Game1.rflower = new GameOverFlower(this.Position + new Vector3(16f, 0f, 0f));
            }
            Game1.rflower.RunAnimation();
            this.DeathRegening = true;
            this.Timer = -3000;
            // This writes through Game1.player rather than this, so it resets this object's
            // CanResurrectState only when this object is the one stored in Game1.player.
            Game1.player.CanResurrectState = 0;
        }

        /// <summary>
        /// Turns the player into a ghost: it records the level, plays the burst effects, starts a
        /// 20000 ghostTimer and the Ghost animation, and makes ghostY bob. Calling it again while
        /// already a ghost restarts the timer and rebuilds the bob.
        /// </summary>
        public void GhostMe()
        {
            // The level name is stored before anything else changes, so Globals keeps the level
            // where the ghosting happened.
            Game1.Globals.lastGhoulixerLevelName = Game1.LevelName;
            Game1.playSoundCue("blank188");
            Game1.makeLightOrb(this.Position, 20, 1f, 0f, 0f);
            Game1.makeParticleExplosion(this.Position, Color.White, 20, 10, 0.5f);
            Game1.makeRadialLight(this.Position, Color.White, 12, 1f, 0f, 1f);
            Game1.Camera.Shake(12f, 0.95f);
            this.ghostTimer = 20000;
            this.CurrentAnimation = Animations.Ghost;
            this.ghostY = 0f;
            // shieldTweener is shared, so whatever it was running is cancelled and completed
            // first; after that the new ghostY tween is the one that drives it.
            this.shieldTweener.CancelAndComplete();
            // ghostY moves from 0 toward 10 over 2 after a 0.1 delay, and Reflect plus Repeat make
            // it swing back and forth instead of stopping at 10.
            this.shieldTweener.Tween(this, new { ghostY = 10 }, 2f, 0.1f).Ease(new Func<float, float>(Ease.SineInOut)).Reflect().Repeat(-1);
            Game1.makeLightOrb(this.Position, 4, 0.5f, 0f, 4f);
        }

        /// <summary>
        /// Plays the same burst of sound, light, particles and shake as GhostMe, then ends ghost
        /// form by zeroing ghostTimer and handing the rest of the reset to ClearPlayer.
        /// </summary>
        public void DeGhostMe()
        {
            Game1.playSoundCue("blank188");
            Game1.makeLightOrb(this.Position, 20, 1f, 0f, 0f);
            Game1.makeParticleExplosion(this.Position, Color.White, 20, 10, 0.5f);
            Game1.makeRadialLight(this.Position, Color.White, 12, 1f, 0f, 1f);
            Game1.Camera.Shake(12f, 0.95f);
            this.ghostTimer = 0;
            this.ClearPlayer();
        }

        /// <summary>
        /// Stones the player only when stoneTimer is below 1, so repeated calls while already
        /// stoned cost no extra health and do not restart the timer.
        /// </summary>
        public void StoneMe()
        {
            if (this.stoneTimer < 1)
            {
                // Health drops by 2 with no lower bound here: 6 becomes 4, but 1 becomes -1.
                this.Health -= 2;
                this.stoneTimer = 8000;
                Game1.playSoundCue("blank186");
                Game1.makeRadialLight(this.Position, Color.White, 8, 1f, 0f, 0.1f);
                Game1.makeLightOrb(this.Position, 4, 0.5f, 0f, 4f);
            }
        }

        /// <summary>
        /// Leaves stone form with no check on stoneTimer. Zeroing the timer reopens the guard in
        /// StoneMe, so the next StoneMe call will stone the player again and take 2 health.
        /// </summary>
        public void DeStoneMe()
        {
            this.stoneTimer = 0;
            this.ClearPlayer();
            Game1.playSoundCue("blank146");
            Game1.makeLightOrb(this.Position, 4, 0.5f, 0f, 4f);
        }
    }
}
