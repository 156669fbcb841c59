/*
 * Turns an animation asset name such as "labyrinth/torch-15x19x8" into a configured AnimTile, and
 * holds a catalogue of such names grouped by area. ReturnTile reads the frame size and frame count
 * from the name's suffix and derives default collision, offset and anchor values from that size.
 * It then overrides them per name: from Maps/AnimationTypes.xml when Game1.EDITING_MODE is set, or
 * from a large hard-coded switch otherwise. Last, it attaches texture data: an atlas offset from
 * Game1.TextureOffsets when Game1.USE_TAOS is set, or else a Texture2D loaded through
 * Game1.content. groupnames and animatedtiles are parallel static tables that ReturnTile itself
 * never reads.
 */
using Microsoft.Xna.Framework;
using System;
using System.Xml;
using System.Linq;

namespace BlossomTales2
{
	/// <summary>
	/// Holds only static data and one static factory. Nothing here depends on an instance, so every
	/// caller sees the same tables and the same per-name rules.
	/// </summary>
	public class AnimationsTypes
	{

		public static AnimTile cursorTarget;

        /// <summary>
        /// Group labels in the same order as the sub-arrays of animatedtiles. Both hold fifteen
        /// entries, so groupnames[i] goes with animatedtiles[i]: index 0 "labyrinth" with the
        /// labyrinth list, index 14 "BT2" with the last list. Adding, removing or reordering a
        /// group in one array but not the other puts every later label on the wrong list. Labels
        /// need not match folder prefixes: "jungle" pairs with names under "jungles/", and "BT2"
        /// with names that are mostly under "flowers/".
        /// </summary>
        public static string[] groupnames = new string[]
            {
				"labyrinth",
"darklandsDungeon",
"houseDecor3",
"darklands",
"temple",
"canyonlands",
"turtle",
"houseDecor2",
"HouseDecor",
"effects",
"Overworld",
"graveyard",
"cutscenes",
"jungle",
"BT2"
            };

		/// <summary>
		/// Jagged array of asset names, one sub-array per group. Each name has the form ReturnTile
		/// expects: a content path under Sprites/Animations, then a dash and a "WxH" or "WxHxN"
		/// suffix, so "labyrinth/slimeFall-16x16x8" is a 16 by 16 frame with 8 frames. The
		/// houseDecor2, graveyard and cutscenes lists are sorted once, at type initialization, by
		/// their lowercased text, so at run time their order ignores case and differs from the
		/// written order. The other lists keep their written order. Names are case-sensitive, both
		/// as switch keys and as content paths.
		/// </summary>
		public static string[][] animatedtiles = new string[][]

             {
				 new string[]
             {
				 //labyrinth
				"labyrinth/mkStatue-63x86x1",
			"labyrinth/frontBricks-56x31x1",
			"labyrinth/backBricks-72x55x1",
			"labyrinth/castleBrick-16x11x1",
			"labyrinth/throneHolder-120x87x1",
			"labyrinth/slimePillar-7x29x1",
			"labyrinth/slimeFall-16x16x8",
			"labyrinth/brick-10x7x1",
			"labyrinth/brickBit-3x4x1",
			"labyrinth/brickBit-4x4x1",
			"labyrinth/brickBit-5x5x1",
			"labyrinth/rubble1-224x22x1",
			"labyrinth/rubble-15x17x1",
			"labyrinth/wallSconce-16x24x8",
			"labyrinth/lgBottom-60x31x1",
			"labyrinth/lgTop-60x66x1",
			"labyrinth/midBottom-60x27x1",
			"labyrinth/midTop-60x56x1",
			"labyrinth/smBottom-50x25x1",
			"labyrinth/smTop-50x47x1",
			"labyrinth/waterFall-16x16x8",
			"labyrinth/slimeWaterPipe-28x30x1",
			"labyrinth/waterPipe-28x30x1",
			"labyrinth/gateS-62x58x1",
			"labyrinth/castleTower-194x160x1",

			"labyrinth/bridge-69x65x1",
			"labyrinth/castleDoor-40x64x1",
				"labyrinth/castleGate-122x88x1",
			"labyrinth/castleShadow-259x156x1",

			"labyrinth/eyeFlame-16x16x8",
"labyrinth/minotaurSkull-92x79x1",
			"labyrinth/shield-32x29x1",

				"labyrinth/gate-150x113x1",
				"labyrinth/statuePlatform-52x35x1",
				"labyrinth/wallAlcove-96x81x1",
				"labyrinth/torch-15x19x8",
				"labyrinth/labStatue-61x99x1",
				"labyrinth/sconce-12x18x4",
				"labyrinth/cellWall-126x36x1",

				"labyrinth/axe-16x23x1",
				"labyrinth/blueTree-19x42x1",
				"labyrinth/bone-15x15x1",
				"labyrinth/bonePile-14x13x1",
				"labyrinth/campFire-32x32x6",
				"labyrinth/fencePeg-10x12x1",
				"labyrinth/fire-16x16x6",
				"labyrinth/fire-16x32x6",
				"labyrinth/firepit-22x23x1",
				"labyrinth/grass-14x7x1",
				"labyrinth/mace-9x22x1",
				"labyrinth/moonBanner-25x28x1",

				"labyrinth/shackle1-26x15x1",
				"labyrinth/shackle2-19x15x1",
				"labyrinth/shackle3-26x15x1",
				"labyrinth/shackle4-19x15x1",
				"labyrinth/shackle-12x21x1",
				"labyrinth/shackle-20x21x1",
				"labyrinth/shackleO-12x22x1",

				"labyrinth/shackles-28x35x1",
				"labyrinth/skull-16x13x1",
				"labyrinth/skull-25x19x1",
				"labyrinth/skull-29x20x1",
				"labyrinth/spikeAni-7x15x7",
				"labyrinth/spikeFloorPanel-27x25x1",
				"labyrinth/tree-54x39x1",
				"labyrinth/vines-7x23x1",
				"labyrinth/vines-21x21x1",
				"labyrinth/wallPost-22x56x1",


				"labyrinth/wallTorch-16x16x6",
				"labyrinth/wheel-22x17x1",


				"labyrinth/tree-57x56x1",
"labyrinth/treeShadow-52x24x1",
			   },

               //darklandsDungeon
                 new string[]
             {


"darklandsDungeon/table-176x33x1",
"darklandsDungeon/pig-26x16x1",
"darklandsDungeon/fireplace-78x99x1",
"darklandsDungeon/carpetTrackBottom-16x16",
"darklandsDungeon/carpetTrackMid-16x16",
"darklandsDungeon/carpetTrackTop-16x16",
"darklandsDungeon/statueBase-24x12x1",
"darklandsDungeon/bookShelf-20x32x1",
"darklandsDungeon/bookShelf-31x32x1",
"darklandsDungeon/groundTorch-16x21x5",
"darklandsDungeon/wallTorch-10x21x8",

               },
//houseDecor3
                 new string[]
             {



				"houseDecor3/perch-18x18x1",
"houseDecor3/window-32x29x1",
"houseDecor3/teleScope-46x38x1",
"houseDecor3/birdCage-19x25x1",
"houseDecor3/bookPile-30x16x1",
"houseDecor3/bookShelf-32x37x1",
"houseDecor3/caliper-12x16x1",
"houseDecor3/magicPowder-12x11x1",
"houseDecor3/mapThing-27x18x1",
"houseDecor3/orbStand-21x33x1",
"houseDecor3/scales-24x19x1",
"houseDecor3/emptyFlowerPot-16x19x1",
"houseDecor3/bed-29x42x1",
"houseDecor3/clock-20x33x1",
"houseDecor3/carpet-47x51x1",
"houseDecor3/jar-6x11x3",
"houseDecor3/carpet-40x29x1",
"houseDecor3/carpet-26x14x1",
"houseDecor3/blueBed-24x38x1",
"houseDecor3/bookShelf-21x31x1",
"houseDecor3/candleStick-11x16x4",
"houseDecor3/chain-7x19x1",
"houseDecor3/chainSeg-7x11x1",
"houseDecor3/chair-22x25x1",
"houseDecor3/fireplaceBack-16x14x1",
"houseDecor3/fireplaceFront-34x24x1",
"houseDecor3/lilTable-19x12x1",
"houseDecor3/redBed-24x39x1",
"houseDecor3/table-31x28x1",
"houseDecor3/trophy-18x17x1",
"houseDecor3/vampirePic-18x19x1",
"houseDecor3/bigVampPic-24x25x1",


               },
//darklands
                 new string[]
             {


"darklands/spout-44x45x6",
"darklands/mill-48x81x1",
"darklands/millBlades-60x60x1",
"darklands/millCenter-8x8x1",
"darklands/millShadow-60x32x1",
"darklands/millSideHouse-16x41x1",
"darklands/brokeEgg1-30x20x1",
"darklands/brokeEgg2-28x22x1",
"darkLands/mausoleumShadow-56x29x1",
"darkLands/mausoleumTop-56x60x1",
"darkLands/glowEyes-3x2x11",
"darklands/greenTop-47x34x1",
"darklands/blueBase-10x8x1",
"darklands/blueShadow-42x20x1",
"darklands/blueTop-41x38x1",
"darklands/rockPile-16x17x1",
"darklands/tree-58x67x1",
"darklands/fence-9x13x1",
"darklands/fence-20x13x1",
"darklands/grave-17x17x1",
"darklands/hutShadow-96x40x1",
"darklands/lantern-25x29x4",
"darklands/tree-18x17x1",
"darklands/witchHut-88x69x1",
"darklands/bigHsShadow-68x17x1",
"darklands/fence-6x13x1",
"darklands/fence-11x13x1",
"darklands/grave1-18x28x1",
"darklands/grave2-17x17x1",
"darklands/grave3-16x20x1",
"darklands/grave4-17x14x1",
"darklands/hsSign-15x11x1",
"darklands/medHouse-64x50x1",
"darklands/medHsShadow-64x26x1",
"darklands/mushShadow-46x25x1",
"darklands/mushStalk-12x11x1",
"darklands/mushTop-47x34x1",
"darklands/smHs-56x44x1",
"darklands/smHsShadow-56x17x1",
"darklands/bigHs-68x80x1",

			   },
//temple
                 new string[]
             {



"temple/canyonBossDoor-38x60x1",
"temple/symbols-18x18x4",
"temple/torchPot-16x20x4",
"temple/wallTorch-16x23x4",
			   },

//canyonlands
                 new string[]
             {



"canyonLands/canyonWindmill-29x48x1",
"canyonLands/windmillBlades-39x39x1",
"canyonLands/canyonRock-35x48x1",
"canyonLands/canyonRock-27x37x1",
"canyonLands/whitePillar-16x37x1",
"canyonLands/carpet-24x20x1",
				"canyonLands/pan-11x10x1",
				"canyonLands/dojoHouse-78x76x1",
				"canyonLands/pillar-16x41x1",
				"canyonLands/scroll-14x18x1",
				"canyonLands/dojoEntry-48x40x1",

				"canyonLands/rib-60x24x1",
				"canyonLands/rib-66x27x1",
				"canyonLands/skull-70x43x1",
				"canyonLands/boneRib-70x31x1",
				"canyonLands/bossDoor-86x59x1",
				"canyonLands/flagPost-4x25x1",
				"canyonLands/smhouseShadow-64x22x1",
				"canyonLands/house-90x74x1",
				"canyonLands/smHouse-64x55x1",
				"canyonLands/rockbox1-17x17x1",
				"canyonLands/waterOasis-19x50x4",
				"canyonLands/well-22x25x1",
				"canyonLands/fenceRope-18x7x1",
				"canyonLands/flag-19x22x6",
				"canyonLands/houseShadow-88x27x1",
				"canyonLands/mayorHouse-90x94x1",
				"canyonLands/post-6x9x1",
				"canyonLands/post-10x17x1",
				"canyonLands/torch-16x17x4",

				"canyonLands/rock2-8x7x1",
				"canyonLands/rock3-11x9x1",
				"canyonLands/rock4-13x12x1",
				"canyonLands/rock5-11x10x1",
				"canyonLands/rock6-9x7x1",
				"canyonLands/rock1-5x5x1",

				"canyonlands/canyonTree-58x64x1",
"canyonlands/canyonTree2-58x64x1",
				"canyonLands/rock1-36x38x1",
				"canyonLands/rock-9x9x1",
"canyonLands/rock-18x18x1",
"canyonLands/rock-20x14x1",
"canyonLands/rock-34x37x1",
"canyonLands/rock-36x38x1",
"canyonLands/rock-38x60x1",

"canyonLands/rock-41x68x1",
			   },


//turtle
                 new string[]
             {
"turtle/vine-21x30x1",
"turtle/vine-26x24x1",
"turtle/vine-27x28x1",
"turtle/morklaTorch-15x20x8",
"turtle/slimeBubble-6x4x5",
"turtle/slimeBubble-16x16x10",
"turtle/slimeDrip1-3x16x11",
"turtle/slimeDrip2-7x59x13",
"turtle/slimeDrip3-5x31x8",
"turtle/slimeDrip4-1x20x7",
"turtle/slimeDrip5-1x44x14",
"turtle/slimeDrip6-1x33x14",
"turtle/vine-20x31x1",
"turtle/vine-22x46x1",
"turtle/vine-25x38x1",
"turtle/vine-25x66x1",
"turtle/vine-30x41x1",
"turtle/vine-33x45x1",
"turtle/pipeDoorTop-30x32x1",

			   },

//houseDecor2
                 new string[]
             {				 
"houseDecor2/emptyBox-16x18x1",
"houseDecor2/cookingPot-30x26x10",
"houseDecor2/fireBase-35x15x1",

"houseDecor2/grassPot-16x15x1",
"houseDecor2/motar-16x19x1",
"houseDecor2/wallChilis-9x21x1",
"houseDecor2/wallFeathers-31x16x1",
"houseDecor2/wallHerbs-24x13x1",
"houseDecor2/witchBox-16x18x1",
				 
"houseDecor2/bed-25x38x1",
"houseDecor2/broom-10x26x1",
"houseDecor2/cloverBox-16x20x1",
"houseDecor2/tanBed-26x45x1",
"houseDecor2/bed-28x45x1",
"houseDecor2/bedGrn-24x43x1",
"houseDecor2/bedPurple-26x43x1",
"HouseDecor/bedPnk-28x39x1",
"HouseDecor/bed-34x47x1",
"HouseDecor/bedGreen-34x47x1",
"houseDecor2/blueBench-34x17x1",
"houseDecor2/bookShelfSm-26x19x1",
"houseDecor2/box-19x19x1",
"houseDecor2/boxRound-16x16x1",

				"HouseDecor/carpet-16x7x1",
"HouseDecor/carpet-42x19x1",
"HouseDecor/carpetRed-16x7x1",
"HouseDecor/carpetBlue-21x9x1",
"houseDecor/carpet-112x64x1",
"HouseDecor/carpetBlk-66x38x1",
"HouseDecor/carpet-30x13x1",
"HouseDecor/carpet-28x29x1",
"HouseDecor/carpet-96x65x1",
"HouseDecor/carpet-30x74x1",
"HouseDecor/carpetRoundRed-72x72x1",
"HouseDecor/carpetDarkPurp-93x51x1",
"HouseDecor/carpetPurp-42x73x1",
"HouseDecor/carpetRedT-72x43x1",
"HouseDecor/carpet-48x49x1",
				
				"houseDecor2/cabinet-23x19x1",
"houseDecor2/candle-10x13x1",
"houseDecor2/clock-17x17x1",
"houseDecor2/closet-26x34x1",
"houseDecor2/fireplace1-40x58x2",
"houseDecor2/locker-17x29x1",
"houseDecor2/painting-16x17x1",
"houseDecor2/paintingB-14x14x1",
"houseDecor2/paintingB-14x15x1",
"houseDecor2/paintingO-16x17x1",
"houseDecor2/paintingR-13x14x1",
"houseDecor2/paintingS-13x15x1",
"houseDecor2/paintingS-15x16x1",
"houseDecor2/plantAloe-22x19x1",
"houseDecor2/plantCactus-16x21x1",
"houseDecor2/plantGrass-16x12x1",
"houseDecor2/plantLongGrass-18x14x1",
"houseDecor2/shoesG-15x11x1",
"houseDecor2/shoesR-15x11x1",
"houseDecor2/tableBed-17x17x1",
"houseDecor2/tableThin-26x17x1",
"houseDecor2/bannerGR-28x28x1",
"houseDecor2/bannerPB-25x23x1",


			   }.OrderBy((x)=>{return x.ToLower();}).ToArray(),

			   //HouseDecor
                 new string[]
             {				 
				"HouseDecor/rolledRug-10x17x1",
"HouseDecor/carpet-36x37x1",
"HouseDecor/flagPost-4x25x1",
"HouseDecor/pickaxe-15x17x1",
"HouseDecor/anvil-19x14x1",
"HouseDecor/arrowPad-19x21x1",
"HouseDecor/bannerPost-25x44x1",
"HouseDecor/barrel-15x16x1",
"HouseDecor/box-15x20x1",
"HouseDecor/bucket-15x17x1",
"HouseDecor/hammer-8x12x1",
"HouseDecor/fence-5x11x1",
"HouseDecor/fenceD-5x11x1",
"HouseDecor/fenceM-8x11x1",
"HouseDecor/fireWood-20x10x1",
"HouseDecor/laundryLine-26x21x1",
"HouseDecor/postSm-5x10x1",
"HouseDecor/shopBasket1-20x13x1",
"HouseDecor/shopBasket-20x13x1",
"HouseDecor/sign-14x17x1",
"HouseDecor/standPost-5x28x1",

"HouseDecor/table-22x9x1",
				"houseDecor/bench-18x10x1",
				"houseDecor/raisedFlowerBed-25x14x2",
				"houseDecor/brazier-16x18x4",
				"HouseDecor/torch-14x24x8",
				"houseDecor/wallSconce-16x16x4",
				"HouseDecor/crummyBed-32x16x1",
				"HouseDecor/gems-8x11x4",
				"HouseDecor/potions-16x18x6",
				"HouseDecor/shelf-24x9x1",
				"HouseDecor/table-13x29x1",
				"HouseDecor/table-30x21x1",
				"HouseDecor/table-32x17x1",
				"HouseDecor/bowl-14x13x1",
				"HouseDecor/brazier-16x18x4",
				"HouseDecor/candle1-9x10x2",
				"HouseDecor/candle-7x14x2",
				"HouseDecor/table-11x10x1",
				"HouseDecor/feather-11x11x1",
				"HouseDecor/paper-10x8x1",
				"HouseDecor/skull-11x12x1",
				"HouseDecor/crystalBall-20x20x4",
				"HouseDecor/shield-10x13x1",
				"HouseDecor/shield-12x13x1",
				"HouseDecor/sqShield-10x13x1",
				"HouseDecor/barrier-12x18x1",
"HouseDecor/woodFloorSquare-16x16x1",
				"HouseDecor/sword-7x19x1",
"HouseDecor/sword-16x17x1",
				"HouseDecor/backpack-13x15x1",
				"HouseDecor/banner-25x29x1",
				"HouseDecor/bookRedSide-11x8x1",
				"HouseDecor/bookShelf-26x33x1",
				"HouseDecor/candleOut-9x9x1",
				"HouseDecor/chairBlue-10x10x1",
				"HouseDecor/cup-9x8x1",
				"HouseDecor/firePlace-16x16x2",
				"HouseDecor/fireplace-50x44x1",
				"HouseDecor/fishWall-18x10x1",
				"HouseDecor/flowerVase-9x14x1",
				"HouseDecor/plant-15x15x1",
				"HouseDecor/plate-17x9x1",
				"HouseDecor/shieldBlue-14x14x1",
				"HouseDecor/shieldRed-12x13x1",
				"HouseDecor/stool-14x14x1",
				"HouseDecor/sword-22x7x1",
				"HouseDecor/tableWood-31x24x1",
				"HouseDecor/tableLil-11x13x1",
				"HouseDecor/flagGreen-26x25x1",
				"HouseDecor/jarButterFly-15x20x1",
				"HouseDecor/table-16x19x1",
				"HouseDecor/tableEnd-16x16x1",
				"HouseDecor/tableFlipTop-16x18x1",
				"HouseDecor/tableItemSpot-14x12x1",
				"HouseDecor/tableMid-16x16x1",
				"HouseDecor/tableSideEnd-16x19x1",
				"HouseDecor/tableSideMid-16x19x1",
				"HouseDecor/tableTopEnd-16x19x1",
				"HouseDecor/broom-8x24x1",
			"HouseDecor/barLEnd-16x18x1",
				"HouseDecor/barMid-16x18x1",
				"HouseDecor/barREnd-16x18x1",
				"HouseDecor/barStool-10x15x1",
				"HouseDecor/benchRedSide-10x37x1",
				"HouseDecor/caskLg-25x42x1",
				"HouseDecor/caskNoLegs-19x27x1",
				"HouseDecor/caskWLegs-19x30x1",
				"HouseDecor/cupEmpty-9x10x1",
				"HouseDecor/cupFull-9x10x1",
				"HouseDecor/firewoodHolder-16x12x1",
				"HouseDecor/longRedCloth-40x10x1",
				"HouseDecor/tableTavern-26x25x1",
				"HouseDecor/tavernFireplace-48x51x1",
				"HouseDecor/tableLongSide-26x49x1",
				"HouseDecor/tavernTableLSide-50x25x1",
			"HouseDecor/plate-8x7x1",
				"HouseDecor/fork-3x5x1",
				"HouseDecor/knife-1x5x1",
				"HouseDecor/forge-40x64x5",
				"HouseDecor/halfAxe-7x21x1",
				"HouseDecor/newAnvil-19x15x1",
				"HouseDecor/shieldBlu-14x15x1",
				"HouseDecor/shieldRndBlu-17x18x1",
				"HouseDecor/spear-6x26x1",
				"HouseDecor/swordLg-10x24x1",
				"HouseDecor/swordLil-8x20x1",
				"HouseDecor/tongs-11x15x1",
				"HouseDecor/waterBarrel-15x16x5",
				"HouseDecor/weaponRack-34x27x1",
				"HouseDecor/axe-12x21x1",
				"HouseDecor/bow-8x19x1",
				"HouseDecor/inkBottle-8x11x1",
				"HouseDecor/letter-3x12x1",
				"HouseDecor/letter-4x12x1",
				"HouseDecor/letter-10x7x1",
				"HouseDecor/letterFront-14x9x1",
				"HouseDecor/mailboxes-84x44x1",
				"HouseDecor/package-13x14x1",
				"HouseDecor/quill-11x11x1",
				"HouseDecor/writtenLetter-15x14x1",
				"HouseDecor/letterSide-8x13x1"
			   },

               //effects
                 new string[]
             {
             
				 "effects/squareShadow-50x28x1",
				 "effects/entranceShadow-16x16x1",
				  "effects/blackOverlay-16x15x1",
"effects/shadowSquare-16x16x1",
"effects/blackOverlay-182x183",
				 "effects/flame5-31x32x8",
				 "effects/tinyFlame-3x5x4",

			   },

                //Overworld
                 new string[]
             {

				 "Overworld/potionSign-16x20x1",
				 "Overworld/caveEntrance-38x25x1",
"Overworld/chipmunkKingAni-10x12x7",
				 "Overworld/chipThrone-22x29x1",
				 "Overworld/chipmunk-14x14x2",
				 "Overworld/gabbyHouse-64x45x1",
				 "Overworld/houseShadow-56x15x1",
				 "Overworld/stump-34x16x1",
				 "Overworld/beehive-30x34x1",
				 "Overworld/shrineShadow-16x25x1",
				 "Overworld/combatShrine-68x70x1",
				 "Overworld/shrineSide1-82x20x1",
				 "Overworld/shrineSide2-82x20x1",
			"Overworld/largeSword-32x51x1",
				 "Overworld/bridgeUnderC-32x38x1",
				 "Overworld/singlePillar-7x29x1",
				 "Overworld/lumber-21x28x1",
				 "Overworld/toolBox-9x15x1",
				 "Overworld/hammer-8x10x1",
				 "Overworld/fence-33x23x1",
				 "Overworld/fishHutTop-51x57x1",

			"Overworld/flagO-14x7x4",
				 "Overworld/arrowTable1-89x48x1",
				 "Overworld/arrow2-91x59x1",
			    "Overworld/stanCart-42x35x1",
			    "Overworld/shadowWiz-70x31x1",
				 "Overworld/wizHouse-70x76x1",
				 "Overworld/flowerShop-66x54x1",
				 "Overworld/hengeStones-48x37x1",
				 "Overworld/stumpSmall-16x11x1",

				 "Overworld/darkWindow-4x5x1",
				 "Overworld/bridge-110x38x1",
				 "Overworld/pillarsWithRope-82x29x1",
				 "Overworld/pillarsWithRope-119x29x1",
				 "Overworld/waterRocks-10x13x6",
				 "Overworld/waterRocks-14x16x6",
				 "Overworld/waterRocks-7x9x6",
				 "Overworld/waterRocks-8x10x6",
				 "Overworld/door-14x14x1",
				 "Overworld/fairPlatform-85x56x1",
				 "Overworld/tree-60x64x1",
"Overworld/bigTree-75x90x1",
				 "Overworld/houseSm-46x43x1",
				 "Overworld/dirt-16x16x1",
				 "Overworld/doorFloor-16x18x1",
				 "Overworld/houseLg-68x59x1",
				 "Overworld/houseMd-64x43x1",
				 "Overworld/houseShadowSm-46x14x1",
				 "Overworld/houseShadowLg-68x25x1",
				 "Overworld/houseShadowMd-64x14x1",
				 "Overworld/houseStore-66x53x1",
				 "Overworld/houseTavern-88x51x1",
				 "Overworld/lilyHouse-68x59x1",
				 "Overworld/shadowBlacksmith-79x21x1",
				 "Overworld/shadowPostOffice-54x22x1",
				 "Overworld/houseBlackSmith-95x59x1",
				 "Overworld/housePostOffice-54x48x1",
				 "Overworld/mailbox-16x21x1",
			    "Overworld/festivalRibbonPosts-64x45x1",
				"Overworld/flag-14x7x4",
				 "Overworld/flagB-14x7x4",
				 "Overworld/flagG-14x7x4",
				 "Overworld/flagP-14x7x4",
				 "Overworld/flagR-14x7x4",
				 "Overworld/floorShadow-42x24x1",
				 "Overworld/flowerP-7x8x1",
				 "Overworld/flowerW-7x8x1",
				 "Overworld/flowers-7x8x7",
				 "Overworld/grass-14x7x1",
				 "Overworld/grass-1x5x1",
				 "Overworld/grass-3x6x1",
				 "Overworld/grass-6x6x1",
				 "Overworld/grass-12x10x1",
				 "Overworld/grass-13x9x1",
			"Overworld/grass-16x11x6",
				 "Overworld/postShadow-66x5x1",
				 "Overworld/rock-32x37x1",
				 "Overworld/rock-16x15x1",
				 "Overworld/rock-16x16x1",
				 "Overworld/rock-32x28x1",
				 "Overworld/shadow-16x16x5",
				 "Overworld/standShadow-38x19x1",
				 "Overworld/standTop-30x15x4",
				 "Overworld/tent-40x48x4",
				 "Overworld/waterGrass-3x13x1",
				 "Overworld/waterGrass-8x11x1",
				 "Overworld/waterGrass-8x16x1",
				 "Overworld/waterGrass-3x10x1",
				 "Overworld/waterGrass-7x9x1",
				 "Overworld/waterGrass-9x11x1",
				 "Overworld/waterFall-9x11x6",
				 "Overworld/waterFallTop-24x6x6",
				 "Overworld/waterWave-5x3x13",
				 "Overworld/bridgeTwoWide-40x21x1",
				 "Overworld/pFenceSide-3x12x1",
				 "Overworld/pFenceEnd-7x11x1",
				 "Overworld/pFenceMid-8x11x1",
				 "Overworld/laundryPost-31x22x1",
				"Overworld/rock-9x5x1",
				"Overworld/rock-13x9x1",
				"Overworld/rock-22x18x1",
				 "Overworld/stump-16x12x1",
				 "Overworld/flowers-22x18x1",

			   },

				 //graveyard
                 new string[]
             {
"graveyard/cemetaryStatue-20x28x1",
"graveyard/tombStatue-19x34x1",
				 "graveyard/orchidWindow-16x33x1",
"graveyard/orchidWindow-37x37x1",
				 "graveyard/gate-41x40x1",
				 "graveyard/gatePost-24x62x4",
				 "graveyard/vine-15x43x1",
				 "graveyard/vine-17x40x1",
				 "graveyard/vine-21x52x1",
				 "graveyard/fenceEnd-18x50x1",
				 "graveyard/fenceSide-9x46x1",

				 "graveyard/grave-20x21x1",
				 "graveyard/grave-20x27x1",
				 "graveyard/grave-30x19x1",

				 "graveyard/graveDecor-12x12x1",
				 "graveyard/lantern-11x12x3",
"graveyard/lightPost-22x37x3",
				 "graveyard/post-7x40x1",
				 "graveyard/tombOverlay2-16x48x1",
				 "graveyard/grave-10x14x1",
				 "graveyard/grave-16x17x1",
				 "graveyard/grave-16x18x1",
				 "graveyard/doorSlab-28x23x1",
				 "graveyard/graveDoor-48x38x1",
				 "graveyard/tomb-24x38x1",
				 "graveyard/tombBase-46x23x1",
				 "graveyard/skull-12x11x1",

			   }.OrderBy((x)=>{return x.ToLower();}).ToArray(),

				 		 //cutscenes
                 new string[]
             {

			"cutscenes/star-30x30x5",
			"cutscenes/blinker-1x1x9",

			 	"cutscenes/teleportPlatform-52x30x1",

			"cutscenes/windowStuff-23x14x1",
				"cutscenes/soot-22x21x1",
"cutscenes/soot-12x11x1",
"cutscenes/soot-15x18x1",
"cutscenes/soot-18x15x1",
			"cutscenes/treeLordTop-114x89x1",
			"cutscenes/treeLordBase-60x48x1",
"cutscenes/treeLordFace-28x22x9",
			"cutscenes/treeLordShadow-121x51x1",

			"cutscenes/intro/campfireFront-320x88x1","cutscenes/intro/campfireLights-82x28x1"
			,"cutscenes/intro/clouds-48x32x7","cutscenes/intro/moon-17x18x1","cutscenes/intro/star-5x5x4"
			,"cutscenes/intro/campfire-16x20x15","cutscenes/intro/sky-10x36x1",
				 
			   }.OrderBy((x)=>{return x.ToLower();}).ToArray(),

				//jungle
                 new string[]
             {
				 "jungles/skullWater-46x39x1",
				  "jungles/tent-40x48x1",
				 "jungles/lighthouse-46x37x1",
				 "jungles/lighthouse-58x54x1",
				 "jungles/lightHouse-64x36x1",
				 "jungles/shipHole-34x33x1",
				 "jungles/waterMid-16x32x4",
				 "jungles/waterCorner-16x32x4",
				 "jungles/waterEdge-16x32x4",
				 "jungles/fireBack-21x14x3",
				 "jungles/fireFront-21x14x3",
				 "jungles/tents-24x31x3",
				 "jungles/flag-79x75x7",
				 "jungles/rock1-32x32x2",
				 "jungles/rock2-32x32x2",
				 "jungles/rock3-32x32x2",
				 "jungles/rock4-32x32x2",
				 "jungles/rock5-32x32x2",
				 "jungles/rock6-32x32x2",
				 "jungles/rock7-32x32x2",
				 "jungles/rock8-32x32x2",
				 "jungles/shipBottom-143x46x1",
				 "jungles/shipTop-167x115x1",
				 
				 "jungles/anchor-17x22x1",
				 "jungles/bowl-14x14x1",
				 "jungles/bunkBed-34x42x1",
				 "jungles/carpet-30x23x1",
				 "jungles/carpet-34x25x1",
				 "jungles/carpet-35x29x1",
				 "jungles/carpet-46x30x1",
				 "jungles/chain-5x6x1",
				 "jungles/chain-5x22x1",
				 "jungles/chain-13x12x1",
				 "jungles/chain-30x8x1",
				 "jungles/coral-13x12x1",
				 "jungles/fish1-15x14x1",
				 "jungles/fish2-18x12x1",
				 "jungles/fish3-17x11x1",
				 "jungles/fish4-11x10x1",
				 "jungles/fish5-13x9x1",
				 "jungles/fish6-18x13x1",
				 "jungles/fish7-14x10x1",
				 "jungles/fish8-12x10x1",
				 "jungles/fish9-13x16x1",
				 "jungles/fish10-17x16x1",
				 "jungles/fishBones-14x11x1",
				 "jungles/fishTrap-18x24x1",
				 "jungles/hook-6x8x1",
				 "jungles/mountFull-24x16x1",
				 "jungles/mountFullV-16x24x1",
				 "jungles/mountMid-6x16x1",
				 "jungles/mountSide-6x16x1",
				 "jungles/net-21x27x1",
				 "jungles/net-33x29x1",
				 "jungles/rope-18x16x1",
				 "jungles/seaWeed-11x13x1",
				 "jungles/shell1-12x15x1",
				 "jungles/shell2-17x14x1",
				 "jungles/shell3-15x15x1",
				 "jungles/shell4-16x14x1",
				 "jungles/spear-7x28x1",
				 "jungles/starFish-16x16x1",
				 "jungles/stove-21x67x4",
				 "jungles/trap-18x19x1",

				 "jungles/tikiTorch-10x29x6",
				 "jungles/tree-42x42x1",

				 "jungles/rock-21x21x1",
				 "jungles/fencePost-8x19x2",
				 "jungles/grass-4x9x1",
				 "jungles/grass-4x11x1",
				 "jungles/grass-11x14x1",
				 "jungles/houseBase-48x15x1",
				 "jungles/housebase-66x16x1",
				 "jungles/housePost-10x7x2",
				 "jungles/houseShadow-56x23x1",
				 "jungles/houseTop-56x42x1",
				 "jungles/houseTop-76x45x1",
				 "jungles/lilyPad-15x9x2",
				 "jungles/post-6x13x1",
				 "jungles/rock-21x21x1",
				 "jungles/rock-32x28x1",
				 "jungles/steps-16x15x1",
				 "jungles/watergrass-4x7x1",
				 "jungles/cutLog-20x16x1",
				 "jungles/cutLogWAxe-21x20x1",
				 "jungles/fallenLog-26x60x1",
				 "jungles/fallenLog-54x26x1",
				 "jungles/anchor-49x43x2"
			   },

             new string[]
             {

"BT2/cauldron-32x28x11",
				 
"flowers/flower1-16x16x1",
"flowers/flower2-16x16x1",
"flowers/flower3-16x16x1",
"flowers/flower4-16x16x1",
"flowers/flower5-16x16x1",
"flowers/flower6-16x16x1",
"flowers/flower7-16x16x1",
"flowers/flower8-16x16x1",
"flowers/flower9-16x16x1",
"flowers/flower10-16x16x1",
"flowers/flower11-16x16x1",
"flowers/flower12-16x16x1",
"flowers/flower13-16x16x1",
"flowers/flower14-16x16x1",
"flowers/flower15-16x16x1",
"flowers/flower16-16x16x1",

			   }




    };

		/// <summary>
		/// Empty. Every member is static, so an instance has no state of its own and adds nothing
		/// the static members don't already give.
		/// </summary>
		public AnimationsTypes()
		{
		}

		/// <summary>
		/// Builds a new AnimTile on each call. Nothing is cached or shared, so the caller owns the
		/// result and may change it. The name must end in a dash followed by "W x H" digits,
		/// optionally "xN". The text after the last dash is split on 'x' and parsed, so
		/// "labyrinth/boxy" (no dash) splits into "labyrinth/bo" and "y" and throws
		/// FormatException. The steps always run in this order: parsed size, derived defaults,
		/// per-name overrides (XML or switch), texture lookup. Each step overwrites what the
		/// earlier ones set.
		/// </summary>
		public static AnimTile ReturnTile(string type)
		{


			// tile.name keeps the whole string, folder prefix included. It is the key for the XML
			// match, for the switch, for the atlas lookup and for the content path below.
			AnimTile tile=new AnimTile();
			tile.name=type;

			// Only the last dash-separated piece is used, so earlier dashes do no harm. For
			// "cutscenes/intro/campfire-16x20x15", dash[dash.Length-1] is "16x20x15".
			string[] dash=type.Split('-');

			// Example: "16x20x15" gives {"16","20","15"}, so width 16, height 20 and totalFrames
			// 15. A two-part suffix such as "darklandsDungeon/carpetTrackBottom-16x16" sets only
			// width and height, and totalFrames keeps AnimTile's initial value.
			string[] sizes=dash[dash.Length-1].Split('x');

			if(sizes.Length>0)
				tile.width=Convert.ToInt32(sizes[0]);

			if(sizes.Length>1)
				tile.height=Convert.ToInt32(sizes[1]);

			// Convert.ToInt32 on a string throws FormatException for text that is not digits and
			// OverflowException outside the int range. A malformed suffix therefore stops tile
			// creation here instead of producing a zero size.
			if(sizes.Length>2)
				tile.totalFrames=Convert.ToInt32(sizes[2]);

			// The default collision box uses the full width and half the height, with integer
			// division. A 63x86 sprite such as "labyrinth/mkStatue-63x86x1" gets collWidth 63 and
			// collHeight 43; for an odd height such as 87, the remainder is dropped and the result
			// is also 43.
			tile.collWidth=tile.width;
			tile.collHeight=tile.height/2;
			// The default offset is (0, collHeight), which is (0, 43) for the 63x86 example. These
			// defaults come from the parsed size only once: if width or height is changed later
			// from XML, collWidth, collHeight, offset and center are not recomputed.
			tile.offset=new Point(0,tile.collHeight);
			// The default anchor is the bottom centre in pixels. width/2 is integer division done
			// before the conversion to float, so a 63-wide sprite gets center.X 31, not 31.5.
			// center.Y is the full height, 86 in the example.
			tile.center=new Vector2(tile.width/2,tile.height);


			// The two sources of per-name overrides exclude each other. In editing mode the switch
			// below is skipped entirely, so every name needs its values in the XML file. Otherwise
			// the XML is never opened and only the switch applies. A value tuned in one source
			// does not reach the other.
			if(Game1.EDITING_MODE)
			{


				// The file is read and parsed again on every ReturnTile call in editing mode.
				// Edits to it therefore apply to the next tile created without a restart, at the
				// cost of one full file load per tile.
				XmlDocument xmlDocument =new XmlDocument();
				// With XmlResolver set to null, Load does not fetch external DTDs or entities that
				// the document refers to.
				xmlDocument.XmlResolver=null;

				// A relative path, resolved against the process's current directory. A missing
				// file makes Load throw FileNotFoundException or DirectoryNotFoundException, and
				// malformed XML throws XmlException. In editing mode, every tile creation depends
				// on this file.
				xmlDocument.Load("Maps/AnimationTypes.xml");
				// The file must have a fixed layout. Start at the document's second top-level node
				// (index 1) and take its first child; each child of that node is one tile entry.
				// Index 1 passes over whatever node comes first at document level. XmlNodeList
				// returns null for an index past its end, so a file with a single top-level node,
				// or one whose second node has no children, throws NullReferenceException here.
				foreach(XmlNode gnode in xmlDocument.ChildNodes[1].ChildNodes[0].ChildNodes)
				{
					// Entries match by exact, case-sensitive comparison of their name attribute
					// with tile.name. The loop keeps going after a match, so entries that share a
					// name are all applied, in file order, and the last one wins for any property
					// they both set. An entry with no name attribute makes the indexer return null
					// and throws here.
					if(gnode.Attributes["name"].Value.ToString()==tile.name)
					{
						// An entry with no children leaves the derived defaults as they are,
						// without any error.
						if (gnode.ChildNodes.Count > 0)
						{

							// Only the entry's first child is read. Its children are the property
							// nodes, each with a name and a value attribute; any further children
							// of the entry are ignored.
							foreach(XmlNode child in gnode.ChildNodes[0].ChildNodes)
							{

				// Property names match case-sensitively, and a name with no case is skipped
				// without error. Properties apply in file order, which matters for startRandom and
				// frameOrder. Integers go through int.Parse in the current culture, while floats
				// use InvariantCulture, so decimals must be written with a dot on any machine. A
				// property node with no value attribute throws NullReferenceException at .Value.
				switch (child.Attributes["name"].Value.ToString())
				{

				// Changing height or width here changes only that field. collWidth, collHeight,
				// offset and center were derived from the name's size earlier and keep those
				// values unless their own properties follow.
				case "height":
						tile.height=int.Parse(child.Attributes["value"].Value.ToString());
					break;
						case "width":
						tile.width=int.Parse(child.Attributes["value"].Value.ToString());
					break;
				// The same value goes into both the current frame and the stored start frame, so
				// the tile starts on that frame.
				case "startFrame":
					tile.frame=int.Parse(child.Attributes["value"].Value.ToString());
						tile.startFrame=int.Parse(child.Attributes["value"].Value.ToString());
					break;
				// This and a frameOrder with more than one entry both set totalFrames, and
				// whichever comes later in the file decides the final count.
				case "totalFrames":
					tile.totalFrames=int.Parse(child.Attributes["value"].Value.ToString());
					break;
				case "fps":
					tile.fps=int.Parse(child.Attributes["value"].Value.ToString());
					break;
				// Parsed with InvariantCulture, so "1.5" reads as 1.5 whatever the machine's
				// regional settings. The same holds for rotationSpeed, zDepth, opacity, addzdepth
				// and scale.
				case "rotation":
					tile.rotation=float.Parse(child.Attributes["value"].Value.ToString(),System.Globalization.CultureInfo.InvariantCulture);
					break;
				// Convert.ToBoolean accepts "true" or "false" in any letter case, with surrounding
				// whitespace allowed. "1", "yes" or an empty value throw FormatException. The same
				// holds for every boolean property in this switch.
				case "doesRotate":
					tile.doesRotate=Convert.ToBoolean(child.Attributes["value"].Value.ToString());
					break;
				case "rotationSpeed":
					tile.rotationSpeed=float.Parse(child.Attributes["value"].Value.ToString(),System.Globalization.CultureInfo.InvariantCulture);
					break;

						// An integer, set in the hard-coded cases only for light sources (for
						// example 85 for the HouseDecor torch). It has no further effect in this
						// method.
						case "flickerPercent":
							tile.flickerPercent =  int.Parse(child.Attributes["value"].Value.ToString());


						break;
						case "pingPong":
							tile.pingPong =  Convert.ToBoolean(child.Attributes["value"].Value.ToString());

						break;
						case "collidable":
							tile.collidable =  Convert.ToBoolean(child.Attributes["value"].Value.ToString());

						break;
						case "flipHorizontally":
							tile.flipHorizontally =  Convert.ToBoolean(child.Attributes["value"].Value.ToString());

						break;
						case "flipVertically":
							tile.flipVertically =  Convert.ToBoolean(child.Attributes["value"].Value.ToString());

						break;

						// zDepth sets the depth directly. addzdepth further down sets
						// additionalZdepth, a separate field, which is the one the hard-coded
						// cases use.
						case "zDepth":
							tile.zDepth =  float.Parse(child.Attributes["value"].Value.ToString(),System.Globalization.CultureInfo.InvariantCulture);

						break;
						// Apart from storing the flag, a true value picks a random starting frame
						// from 0 up to totalFrames-1, using totalFrames as it stands at this
						// point. If totalFrames, or a frameOrder with several entries, appears
						// later in the file, the frame was drawn from the earlier count, for
						// example 0 to 7 for an "x8" name. A false value leaves frame as it is.
						case "startRandom":
							tile.startRandom =  Convert.ToBoolean(child.Attributes["value"].Value.ToString());

							// The same string is converted a second time, so the branch follows
							// exactly what was just stored in startRandom.
							if( Convert.ToBoolean(child.Attributes["value"].Value.ToString())==true)
							{
								// Random.Next(0, n) returns 0 to n-1: 1 gives only 0, and 0 also
								// returns 0. Game1.RandomNumber is a static member, so each call
								// takes the next value from that one random sequence.
								tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);

							}

						break;

						// offsetX, offsetY, centerX and centerY each replace one coordinate. The
						// other coordinate keeps its derived default, so a file that gives only
						// offsetY keeps offset.X at 0.
						case "offsetX":
						tile.offset.X=int.Parse(child.Attributes["value"].Value.ToString());
					break;
						case "offsetY":
						tile.offset.Y=int.Parse(child.Attributes["value"].Value.ToString());
					break;
						// Comma-separated integers. "0,1,2,1" becomes {0,1,2,1} and sets
						// totalFrames to 4. A single value such as "3" is stored as a one-element
						// order but leaves totalFrames unchanged. An empty piece, as in "1,,2",
						// makes int.Parse throw.
						case "frameOrder":
							tile.frameOrder=System.Array.ConvertAll(child.Attributes["value"].Value.ToString().Split(',').ToArray(), int.Parse);

							if(tile.frameOrder.Length>1)
							tile.totalFrames=tile.frameOrder.Length;
							break;
						
						// collHeight and collWidth replace the half-height and full-width defaults
						// derived from the name.
						case "collHeight":
						tile.collHeight=int.Parse(child.Attributes["value"].Value.ToString());
					break;
						case "collWidth":
						tile.collWidth=int.Parse(child.Attributes["value"].Value.ToString());
					break;
						// An integer. The hard-coded cases that set flickerPercent also set dim to
						// 0 together with it.
						case "dim":
						tile.dim=int.Parse(child.Attributes["value"].Value.ToString());
					break;
						case "opacity":
						tile.opacity=float.Parse(child.Attributes["value"].Value.ToString(),System.Globalization.CultureInfo.InvariantCulture);
					break;
						// center is a Vector2, but centerX and centerY are parsed as integers, so
						// a fractional value such as "12.5" throws FormatException.
						case "centerX":
						tile.center.X=int.Parse(child.Attributes["value"].Value.ToString());
					break;
						case "centerY":
						tile.center.Y=int.Parse(child.Attributes["value"].Value.ToString());
					break;
				// The XML key is lowercase "addzdepth", while the field is additionalZdepth. Keys
				// match exactly, so "addZdepth" or "additionalZdepth" in the file is ignored.
				case "addzdepth":
					tile.additionalZdepth=float.Parse(child.Attributes["value"].Value.ToString(),System.Globalization.CultureInfo.InvariantCulture);
					break;
				// Only the uniform scale can be set from XML. The scaleY field, which the
				// cutscenes star case sets, has no key here.
				case "scale":
					tile.scale=float.Parse(child.Attributes["value"].Value.ToString(),System.Globalization.CultureInfo.InvariantCulture);
					break;

						// saveVariables and saveToMap can be set only through this XML path; none
						// of the hard-coded cases assigns them. Outside editing mode they keep
						// AnimTile's initial values.
						case "saveVariables":
					tile.saveVariables=Convert.ToBoolean(child.Attributes["value"].Value.ToString());
					break;
						case "saveToMap":
					tile.saveToMap=Convert.ToBoolean(child.Attributes["value"].Value.ToString());
					break;

				}
							}
						}
					}
				}

			}
			else
			{
			// Exact, case-sensitive match on the whole name. A name with no case keeps the
			// defaults derived from its size. Because of case sensitivity, several cases carry two
			// labels (for example "HouseDecor/..." and "houseDecor/...") so both spellings get the
			// same values. Each case writes fixed values and ends in break, so nothing carries
			// over from one case to the next. Renaming an asset changes both the parsed size and
			// whether its label still matches, so the label has to be renamed with it.
			switch(type)
					  {
				  // The derived defaults would be a 60x32 box at (0,32) with center (30,64). This
				  // case uses a 48x48 box starting at (6,16) and keeps center at (30,64). It also
				  // sets additionalZdepth to -32. totalFrames 1 repeats the name's own count, as
				  // it does in almost every case.
				  case "BT2/tree-60x64x1":

					tile.collidable=true;
					tile.offset.X=6;
					tile.offset.Y=16;
					tile.totalFrames=1;
					tile.collWidth=48;
					tile.collHeight=48;
					tile.opacity=1;
					tile.additionalZdepth=-32;
					  tile.center.X=30;
					  tile.center.Y=64;
					  break;
					 // Defaults for 68x59 are a 68x29 box at (0,29) with center (34,59). This case
					 // keeps collHeight and offset the same, narrows collWidth to 26, and moves
					 // center.Y up to 49. It also marks the tile collidable.
					 case "Overworld/houseLg-68x59x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=29;
					tile.totalFrames=1;
					tile.collWidth=26;
					tile.collHeight=29;
					tile.opacity=1;
					  tile.center.X=34;
					  tile.center.Y=49;
					  break;
					 // Defaults for 46x43 are a 46x21 box at (0,21) with center (23,43). This case
					 // shifts the box to x 2, narrows it to 14, and sets center.Y to 38.
					 case "Overworld/houseSm-46x43x1":

					tile.collidable=true;
					tile.offset.X=2;
					tile.offset.Y=21;
					tile.totalFrames=1;
					tile.collWidth=14;
					tile.collHeight=21;
					tile.opacity=1;
					  tile.center.X=23;
					  tile.center.Y=38;
					  break; 
					 // This shadow keeps the derived box (68 wide, 25/2 = 12 high, at y 12) and
					 // sets no collidable flag, so that flag keeps AnimTile's initial value.
					 // center.Y is -4: above row 0 of the frame, where the default would be 25, at
					 // the bottom edge.
					 case "Overworld/houseShadowLg-68x25x1":

					tile.offset.X=0;
					tile.offset.Y=12;
					tile.totalFrames=1;
					tile.collWidth=68;
					tile.collHeight=12;
					tile.opacity=1;
					  tile.center.X=34;
					  tile.center.Y=-4;
					  break;
					 // Same pattern as the large shadow: derived box kept (14/2 = 7), and center.Y
					 // moved to -8, above the frame. center.X 23 is 46/2, the default.
					 case "Overworld/houseShadowSm-46x14x1":

					tile.offset.X=0;
					tile.offset.Y=7;
					tile.totalFrames=1;
					tile.collWidth=46;
					tile.collHeight=7;
					tile.opacity=1;
					  tile.center.X=23;
					  tile.center.Y=-8;
					  break;

					 // Box derived as for the other house shadows (64 wide, 7 high at y 7).
					 // center.Y is -10, the most negative of the three house shadows.
					 case "Overworld/houseShadowMd-64x14x1":

					tile.offset.X=0;
					tile.offset.Y=7;
					tile.totalFrames=1;
					tile.collWidth=64;
					tile.collHeight=7;
					tile.opacity=1;
					  tile.center.X=32;
					  tile.center.Y=-10;
					  break;
					 // Defaults for 64x43 are a 64x21 box at (0,21) with center (32,43). This case
					 // keeps collHeight 21 and center.X 32, moves the box to x 1 with width 24,
					 // and sets center.Y to 38.
					 case "Overworld/houseMd-64x43x1":

					tile.collidable=true;
					tile.offset.X=1;
					tile.offset.Y=21;
					tile.totalFrames=1;
					tile.collWidth=24;
					tile.collHeight=21;
					tile.opacity=1;
					  tile.center.X=32;
					  tile.center.Y=38;
					  break;
				  // Every value except fps and the random frame equals what the name already
				  // gives: 9/2 = 4 for center.X, 11/2 = 5 for collHeight and offset.Y, and 6
				  // frames.
				  case "Overworld/waterFall-9x11x6":
					tile.fps=12;
					tile.offset.X=0;
					tile.offset.Y=5;
					tile.totalFrames=6;
					tile.collWidth=9;
					tile.collHeight=5;
					tile.opacity=1;
					  tile.center.X=4;
					  tile.center.Y=11;

					// The draw comes after totalFrames is set to 6, so it lands in 0 to 5.
					// Separate tiles of this name therefore usually start on different frames.
					tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);
					  break;
				// Unlike the waterfall body, this sets no fps, so fps keeps AnimTile's initial
				// value. pingPong is set and opacity is just under 0.6. center.Y is -5, above the
				// 6-pixel frame. No random start frame is drawn.
				case "Overworld/waterFallTop-24x6x6":
					tile.offset.X=0;
					tile.offset.Y=3;
					tile.pingPong=true;
					tile.totalFrames=6;
					tile.collWidth=24;
					tile.collHeight=3;
					tile.opacity=0.5999999f;
					  tile.center.X=12;
					  tile.center.Y=-5;
					  break;
				  // Thirteen frames at fps 5. 3/2 = 1 gives collHeight and offset.Y of 1. center.Y
				  // is 2 instead of the default 3.
				  case "Overworld/waterWave-5x3x13":
					tile.fps=5;
					tile.offset.X=0;
					tile.offset.Y=1;
					tile.totalFrames=13;
					tile.collWidth=5;
					tile.collHeight=1;
					tile.opacity=1;
					  tile.center.X=2;
					  tile.center.Y=2;

					// Random start in 0 to 12, drawn after totalFrames is set to 13.
					tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);
					  break;

				  // Defaults for 60x64 are a 60x32 box at (0,32) with center (30,64). This case
				  // uses a 48x32 box at (6,31), raises center.Y to 56, and adds a fractional
				  // negative depth adjustment.
				  case "Overworld/tree-60x64x1":
					tile.collidable=true;
					tile.offset.X=6;
					tile.offset.Y=31;
					tile.totalFrames=1;
					tile.collWidth=48;
					tile.collHeight=32;
					tile.opacity=1;
					tile.additionalZdepth=-9.634666f;
					  tile.center.X=30;
					  tile.center.Y=56;
					  break;
				  // Each waterGrass case keeps the derived box (9 wide, 11/2 = 5 high, at y 5
				  // here) and sets no collidable flag. It changes only center.Y, which moves a few
				  // pixels above the bottom: 8 instead of 11 for this sprite.
				  case "Overworld/waterGrass-9x11x1":
					tile.offset.X=0;
					tile.offset.Y=5;
					tile.totalFrames=1;
					tile.collWidth=9;
					tile.collHeight=5;
					tile.opacity=1;
					  tile.center.X=4;
					  tile.center.Y=8;
					  break;

				  // 13/2 = 6 gives collHeight and offset.Y. center is (1,11), where the default
				  // would be (1,13).
				  case "Overworld/waterGrass-3x13x1":
					tile.offset.X=0;
					tile.offset.Y=6;
					tile.totalFrames=1;
					tile.collWidth=3;
					tile.collHeight=6;
					tile.opacity=1;
					  tile.center.X=1;
					  tile.center.Y=11;
					  break;
				  // 9/2 = 4 for the box height. center.Y is 7, two pixels above the default 9.
				  case "Overworld/waterGrass-7x9x1":
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=7;
					tile.collHeight=4;
					tile.opacity=1;
					  tile.center.X=3;
					  tile.center.Y=7;
					  break;
				  // 10/2 = 5 for the box height. center.Y is 8, two pixels above the default 10.
				  case "Overworld/waterGrass-3x10x1":
					tile.offset.X=0;
					tile.offset.Y=5;
					tile.totalFrames=1;
					tile.collWidth=3;
					tile.collHeight=5;
					tile.opacity=1;
					  tile.center.X=1;
					  tile.center.Y=8;
					  break;
				  // 16/2 = 8 for the box height. center.Y is 13, three pixels above the default
				  // 16.
				  case "Overworld/waterGrass-8x16x1":
					tile.offset.X=0;
					tile.offset.Y=8;
					tile.totalFrames=1;
					tile.collWidth=8;
					tile.collHeight=8;
					tile.opacity=1;
					  tile.center.X=4;
					  tile.center.Y=13;
					  break;
				  // Same height split as the 9x11 variant (5 at y 5) and the same center.Y 8. Only
				  // the width, 8, differs.
				  case "Overworld/waterGrass-8x11x1":
					tile.offset.X=0;
					tile.offset.Y=5;
					tile.totalFrames=1;
					tile.collWidth=8;
					tile.collHeight=5;
					tile.opacity=1;
					  tile.center.X=4;
					  tile.center.Y=8;
					  break;
				  // The default box would be 25x22 at y 22. This case uses a 12x4 box at (6,38);
				  // offset.Y plus collHeight is 42, inside the 44-pixel height. center.Y is 41.
				  case "HouseDecor/bannerPost-25x44x1":

					tile.collidable=true;
					tile.offset.X=6;
					tile.offset.Y=38;
					tile.totalFrames=1;
					tile.collWidth=12;
					tile.collHeight=4;
					tile.opacity=1;
					tile.center.X=12;
					tile.center.Y=41;
					break;
				  // A 19x5 box at y 14 instead of the default 19x10 at y 10. offset.Y plus
				  // collHeight is 19, inside the 21-pixel height.
				  case "HouseDecor/arrowPad-19x21x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=14;
					tile.totalFrames=1;
					tile.collWidth=19;
					tile.collHeight=5;
					tile.opacity=1;
					  tile.center.X=9;
					  tile.center.Y=18;
					  break;
				  // The box matches the defaults for 15x20 (15 wide, 10 high at y 10). Only
				  // center.Y moves, to 16, and the tile is marked collidable.
				  case "HouseDecor/box-15x20x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=10;
					tile.totalFrames=1;
					tile.collWidth=15;
					tile.collHeight=10;
					tile.opacity=1;
					  tile.center.X=7;
					  tile.center.Y=16;
					  break;


				  // Defaults kept for the box (16/2 = 8 at y 8); center.Y set to 12 and the tile
				  // marked collidable.
				  case "HouseDecor/barrel-15x16x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=8;
					tile.totalFrames=1;
					tile.collWidth=15;
					tile.collHeight=8;
					tile.opacity=1;
					  tile.center.X=7;
					  tile.center.Y=12;
					  break;
				  // The same box as the barrel (15x8 at y 8), even though the bucket is one pixel
				  // taller. center.Y is 13.
				  case "HouseDecor/bucket-15x17x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=8;
					tile.totalFrames=1;
					tile.collWidth=15;
					tile.collHeight=8;
					tile.opacity=1;
					  tile.center.X=7;
					  tile.center.Y=13;
					  break;

				  // A 16x5 box at (2,3). The height equals the default 10/2, but the box is
				  // shifted in from both sides and moved up. center.Y is 7.
				  case "HouseDecor/fireWood-20x10x1":
					tile.collidable=true;
					tile.offset.X=2;
					tile.offset.Y=3;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=5;
					tile.opacity=1;
					  tile.center.X=10;
					  tile.center.Y=7;
					  break;
				  // Box height 4 instead of the default 11/2 = 5, at y 5, so offset.Y plus
				  // collHeight is 9. center.Y 9.
				  case "HouseDecor/fence-5x11x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=5;
					tile.totalFrames=1;
					tile.collWidth=5;
					tile.collHeight=4;
					tile.opacity=1;
					  tile.center.X=2;
					  tile.center.Y=9;
					  break;
				  // A thin 26x3 box at y 17, far below the default 10 at y 10. center.Y is 18.
				  case "HouseDecor/laundryLine-26x21x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=17;
					tile.totalFrames=1;
					tile.collWidth=26;
					tile.collHeight=3;
					tile.opacity=1;
					  tile.center.X=13;
					  tile.center.Y=18;
					  break;

				  // A 5x3 box at y 6 instead of the default 5 at y 5. center.Y is 8.
				  case "HouseDecor/postSm-5x10x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=6;
					tile.totalFrames=1;
					tile.collWidth=5;
					tile.collHeight=3;
					tile.opacity=1;
					  tile.center.X=2;
					  tile.center.Y=8;
					  break;
				  // A 14x4 box at y 12 rather than the default 14x8 at y 8. center.Y 15 sits two
				  // pixels above the 17-pixel bottom.
				  case "HouseDecor/sign-14x17x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=12;
					tile.totalFrames=1;
					tile.collWidth=14;
					tile.collHeight=4;
					tile.opacity=1;
					  tile.center.X=7;
					  tile.center.Y=15;
					  break;
				  // A 5x4 box at y 23, near the base of the 28-pixel sprite. The default would be
				  // 14 high at y 14.
				  case "HouseDecor/standPost-5x28x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=23;
					tile.totalFrames=1;
					tile.collWidth=5;
					tile.collHeight=4;
					tile.opacity=1;
					  tile.center.X=2;
					  tile.center.Y=25;
					  break;
				  // Box height 4 at y 4, from the default 9/2. Only collidable and center.Y 7
				  // differ from the derived values.
				  case "HouseDecor/table-22x9x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=22;
					tile.collHeight=4;
					tile.opacity=1;
					  tile.center.X=11;
					  tile.center.Y=7;
					  break;

				  // Not collidable. The box keeps the defaults (16 wide, 7/2 = 3 at y 3). center.Y
				  // is -6, above the frame.
				  case "HouseDecor/carpetRed-16x7x1":

					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=3;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=-6;
					  break;
				  // Derived box (42 wide, 19/2 = 9 at y 9) and center.Y -2.
				  case "HouseDecor/carpet-42x19x1":
					tile.offset.X=0;
					tile.offset.Y=9;
					tile.totalFrames=1;
					tile.collWidth=42;
					tile.collHeight=9;
					tile.opacity=1;
					  tile.center.X=21;
					  tile.center.Y=-2;
					  break;

				  // Same size and box as carpetRed-16x7x1, but center.Y is -1 instead of -6. The
				  // two differ only in that field.
				  case "HouseDecor/carpet-16x7x1":

					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=3;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=-1;
					  break;

				  // Derived box (42 wide, 24/2 = 12 at y 12), not collidable. center.Y is -9.
				  case "Overworld/floorShadow-42x24x1":
					tile.offset.X=0;
					tile.offset.Y=12;
					tile.totalFrames=1;
					tile.collWidth=42;
					tile.collHeight=12;
					tile.opacity=1;
					  tile.center.X=21;
					  tile.center.Y=-9;
					  break;
				  // Derived box (38 wide, 19/2 = 9 at y 9). This case adds a small positive
				  // additionalZdepth of 0.003 and sets center.Y to -3.
				  case "Overworld/standShadow-38x19x1":
					tile.offset.X=0;
					tile.offset.Y=9;
					tile.totalFrames=1;
					tile.collWidth=38;
					tile.collHeight=9;
					tile.opacity=1;
						tile.additionalZdepth=0.003f;
						  tile.center.X=19;
					  tile.center.Y=-3;
					  break;
				  // Four frames but no fps and no random start, so fps keeps AnimTile's initial
				  // value. center.Y is 30, twice the sprite's 15-pixel height.
				  case "Overworld/standTop-30x15x4":
					tile.offset.X=0;
					tile.offset.Y=7;
					tile.totalFrames=4;
					tile.collWidth=30;
					tile.collHeight=7;
					tile.opacity=1;
					  tile.center.X=15;
					  tile.center.Y=30;
					  break;
				  // Derived box (66 wide, 5/2 = 2 at y 2). Opacity is just under 0.3 and
				  // additionalZdepth is 0.005. center.Y 8 lies below the 5-pixel frame.
				  case "Overworld/postShadow-66x5x1":
					tile.offset.X=0;
					tile.offset.Y=2;
					tile.totalFrames=1;
					tile.collWidth=66;
					tile.collHeight=2;
					tile.opacity=0.2999999f;
						tile.additionalZdepth=0.005f;
						tile.center.X=33;
					  tile.center.Y=8;
					  break;
				  // A 5x4 box at (1,40) inside a 64x45 sprite, so the collidable area covers only
				  // a small patch at x 1 to 6. center stays at (32,43).
				  case "Overworld/festivalRibbonPosts-64x45x1":

					tile.collidable=true;
					tile.offset.X=1;
					tile.offset.Y=40;
					tile.totalFrames=1;
					tile.collWidth=5;
					tile.collHeight=4;
					  tile.opacity=1;
					  tile.center.X=32;
					  tile.center.Y=43;
					  break;
				  // A 40x5 box at y 16, so offset.Y plus collHeight reaches 21, the full height.
				  // center.Y is 3, near the top of the sprite.
				  case "Overworld/bridgeTwoWide-40x21x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=16;
					tile.totalFrames=1;
					tile.collWidth=40;
					tile.collHeight=5;
					tile.opacity=1;
					tile.center.X=20;
					tile.center.Y=3;
					break;
				  // Collidable, 4 frames, no fps. The box is 12 wide and 17 high at y 31; 31 + 17
				  // = 48, the sprite's full height.
				  case "Overworld/tent-40x48x4":
					  tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=31;
					tile.totalFrames=4;
					tile.collWidth=12;
					tile.collHeight=17;
					tile.opacity=1;
					tile.center.X=20;
					tile.center.Y=39;
					break;

				  // The base flag uses fps 5 and center.Y 30. The coloured variants below use fps
				  // 3 and center.Y 31. All share a 14x3 box at y 3, which is 7/2.
				  case "Overworld/flag-14x7x4":
					tile.fps=5;
					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=4;
					tile.collWidth=14;
					tile.collHeight=3;
					tile.opacity=1;
					tile.center.X=7;
					tile.center.Y=30;

					// Random start in 0 to 3, drawn after totalFrames is set to 4.
					tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);
					break;
				  // Same values as flagG and flagP, with fps 3 and center.Y 31.
				  case "Overworld/flagB-14x7x4":
					tile.fps=3;
					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=4;
					tile.collWidth=14;
					tile.collHeight=3;
					tile.opacity=1;
					tile.center.X=7;
					tile.center.Y=31;

					tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);
					break;
				  case "Overworld/flagG-14x7x4":
					tile.fps=3;
					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=4;
					tile.collWidth=14;
					tile.collHeight=3;
					tile.opacity=1;
					tile.center.X=7;
					tile.center.Y=31;
					tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);
					break;
				  case "Overworld/flagP-14x7x4":
					tile.fps=3;
					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=4;
					tile.collWidth=14;
					tile.collHeight=3;
					tile.opacity=1;
					tile.center.X=7;
					tile.center.Y=31;
					tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);
					break;
				  // The two single-flower sprites differ only in center.Y: -2 here, -3 for
				  // flowerP.
				  case "Overworld/flowerW-7x8x1":
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=7;
					tile.collHeight=4;
					tile.opacity=1;
					  tile.center.X=3;
					  tile.center.Y=-2;
					  break;
				  case "Overworld/flowerP-7x8x1":
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=7;
					tile.collHeight=4;
					tile.opacity=1;
					  tile.center.X=3;
					  tile.center.Y=-3;
					  break;
				  // Derived box (6 wide, 6/2 = 3 at y 3). center.Y 5 is one pixel above the
				  // bottom.
				  case "Overworld/grass-6x6x1":
					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=1;
					tile.collWidth=6;
					tile.collHeight=3;
					tile.opacity=1;
					  tile.center.X=3;
					  tile.center.Y=5;
					  break;
				  case "Overworld/grass-3x6x1":
					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=1;
					tile.collWidth=3;
					tile.collHeight=3;
					tile.opacity=1;
					  tile.center.X=1;
					  tile.center.Y=5;
					  break;
				  // A 1-pixel-wide sprite: 1/2 = 0 for center.X, and 5/2 = 2 for the box height
				  // and offset.
				  case "Overworld/grass-1x5x1":
					tile.offset.X=0;
					tile.offset.Y=2;
					tile.totalFrames=1;
					tile.collWidth=1;
					tile.collHeight=2;
					tile.opacity=1;
					  tile.center.X=0;
					  tile.center.Y=4;
					  break;
				  case "Overworld/grass-13x9x1":
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=13;
					tile.collHeight=4;
					tile.opacity=1;
					  tile.center.X=6;
					  tile.center.Y=7;
					  break;

				  // Defaults for 32x28 would be a 32x14 box at y 14. This case keeps the height 14
				  // but moves the box up to y 10, so it ends at 24. center.Y is 19.
				  case "Overworld/rock-32x28x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=10;
					tile.totalFrames=1;
					tile.collWidth=32;
					tile.collHeight=14;
					tile.opacity=1;
					  tile.center.X=16;
					  tile.center.Y=19;
					  break;

				  // A 32x15 box at y 17, ending at 32 in a 37-pixel sprite, where the default
				  // would be 18 high at y 18. center.Y is 28.
				  case "Overworld/rock-32x37x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=17;
					tile.totalFrames=1;
					tile.collWidth=32;
					tile.collHeight=15;
					tile.opacity=1;
					  tile.center.X=16;
					  tile.center.Y=28;
					  break;

				  // collHeight 7, the same as 15/2, but offset.Y moves up from 7 to 5. center.Y is
				  // 12.
				  case "Overworld/rock-16x15x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=5;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=7;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=12;
					  break;

				  // collHeight 8, the same as 16/2, but offset.Y is 5 instead of 8. center.Y 9 is
				  // lower than for the 16x15 rock.
				  case "Overworld/rock-16x16x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=5;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=8;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=9;
					  break;

				  // Not collidable. Derived box (21 wide, 9/2 = 4 at y 4). center.X 10 is 21/2,
				  // and center.Y is -3.
				  case "HouseDecor/carpetBlue-21x9x1":

					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=21;
					tile.collHeight=4;
					tile.opacity=1;

					tile.center.X=10;
					tile.center.Y=-3;
					break;

				  // The two shop baskets share a size but differ by a pixel: here the box is 8
				  // high at y 4, for basket1 it is 9 high at y 3. Both end at y 12. center.Y is 8
				  // here and 7 there.
				  case "HouseDecor/shopBasket-20x13x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=20;
					tile.collHeight=8;
					tile.opacity=1;

					  tile.center.X=10;
					  tile.center.Y=8;
					  break;

				  case "HouseDecor/shopBasket1-20x13x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=1;
					tile.collWidth=20;
					tile.collHeight=9;
					tile.opacity=1;

					  tile.center.X=10;
					  tile.center.Y=7;
					  break;

				  // A 19x7 box at y 4, ending at 11 in a 14-pixel sprite. center (9,9) has X from
				  // 19/2.
				  case "HouseDecor/anvil-19x14x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=19;
					tile.collHeight=7;
					tile.opacity=1;
					  tile.center.X=9;
					  tile.center.Y=9;
					  break;
				  // A 16x4 box at y 15 instead of the default 16x10 at y 10. center.Y is 17.
				  case "Overworld/mailbox-16x21x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=15;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=4;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=17;
					  break;
					  
				  // The picket-fence end and middle pieces use a 2-pixel box at y 7. The side
				  // piece below keeps 12/2 = 6 at y 6.
				  case "Overworld/pFenceEnd-7x11x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=7;
					tile.totalFrames=1;
					tile.collWidth=7;
					tile.collHeight=2;
					tile.opacity=1;
					  tile.center.X=3;
					  tile.center.Y=8;
					  break;
				  case "Overworld/pFenceMid-8x11x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=7;
					tile.totalFrames=1;
					tile.collWidth=8;
					tile.collHeight=2;
					tile.opacity=1;
					  tile.center.X=4;
					  tile.center.Y=8;
					  break;
				  case "Overworld/pFenceSide-3x12x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=6;
					tile.totalFrames=1;
					tile.collWidth=3;
					tile.collHeight=6;
					tile.opacity=1;
					  tile.center.X=1;
					  tile.center.Y=9;
					  break;
				  // A 31x5 box at y 17, ending at 22, the full height. center.Y is 19.
				  case "Overworld/laundryPost-31x22x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=17;
					tile.totalFrames=1;
					tile.collWidth=31;
					tile.collHeight=5;
					tile.opacity=1;
					  tile.center.X=15;
					  tile.center.Y=19;
					  break;

				  // Two labels because the names are matched case-sensitively; both spellings get
				  // a 25x7 box at y 7 and two frames.
				  case "HouseDecor/raisedFlowerBed-25x14x2":
				  case "houseDecor/raisedFlowerBed-25x14x2":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=7;
					tile.totalFrames=2;
					tile.collWidth=25;
					tile.collHeight=7;
					tile.opacity=1;
					tile.center.X=12;
					tile.center.Y=9;
					break;

				  // Collidable light with flickerPercent 85, dim 0 and fps 4 over 8 frames. No
				  // random start, so every torch of this name starts on the same frame.
				  case "HouseDecor/torch-14x24x8":
					tile.collidable=true;
					tile.flickerPercent=85;
					tile.fps=4;
					tile.offset.X=0;
					tile.offset.Y=19;
					tile.totalFrames=8;
					tile.collWidth=14;
					tile.collHeight=4;
					tile.dim=0;
					tile.opacity=1;
					  tile.center.X=7;
					  tile.center.Y=21;
					  break;
				  // The same numbers as "HouseDecor/fence-5x11x1", but without the collidable
				  // assignment, so that flag keeps AnimTile's initial value.
				  case "HouseDecor/fenceD-5x11x1":
					tile.offset.X=0;
					tile.offset.Y=5;
					tile.totalFrames=1;
					tile.collWidth=5;
					tile.collHeight=4;
					tile.opacity=1;
					  tile.center.X=2;
					  tile.center.Y=9;
					  break;
				  // Like fenceD, this sets no collidable flag. The box is 8 wide and 4 high at y
				  // 5.
				  case "HouseDecor/fenceM-8x11x1":
					tile.offset.X=0;
					tile.offset.Y=5;
					tile.totalFrames=1;
					tile.collWidth=8;
					tile.collHeight=4;
					tile.opacity=1;
					  tile.center.X=4;
					  tile.center.Y=9;
					  break;
				  case "Overworld/grass-14x7x1":
					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=1;
					tile.collWidth=14;
					tile.collHeight=3;
					tile.opacity=1;
					  tile.center.X=7;
					  tile.center.Y=5;
					  break;
				  // center.Y 4 is less than half of the 10-pixel height, while the box keeps the
				  // defaults (10/2 = 5 at y 5).
				  case "Overworld/grass-12x10x1":
					tile.offset.X=0;
					tile.offset.Y=5;
					tile.totalFrames=1;
					tile.collWidth=12;
					tile.collHeight=5;
					tile.opacity=1;
					  tile.center.X=6;
					  tile.center.Y=4;
					  break;
				  // Two labels for the two spellings of the folder. Both get flicker 85, fps 3, a
				  // 14x9 box at (1,6), and a random start in 0 to 3.
				  case "HouseDecor/brazier-16x18x4":
				  case "houseDecor/brazier-16x18x4":
					tile.collidable=true;
					tile.flickerPercent=85;
					tile.fps=3;
					tile.offset.X=1;
					tile.offset.Y=6;
					tile.totalFrames=4;
					tile.collWidth=14;
					tile.collHeight=9;
					tile.dim=0;
					tile.opacity=1;
					tile.center.X=8;
					  tile.center.Y=10;
					  tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);
					  break;
				  // Two labels again. The box is derived (112 wide, 64/2 = 32 at y 32), the tile
				  // is not collidable, and center.Y is -6.
				  case "HouseDecor/carpet-112x64x1":
				  case "houseDecor/carpet-112x64x1":
					tile.offset.X=0;
					tile.offset.Y=32;
					tile.totalFrames=1;
					tile.collWidth=112;
					tile.collHeight=32;
					tile.opacity=1;
					  tile.center.X=56;
					  tile.center.Y=-6;
					  break;

				  // 65/2 = 32 gives the box height and offset, so the odd pixel is dropped.
				  // center.Y is -7.
				  case "HouseDecor/carpet-96x65x1":
					tile.offset.X=0;
					tile.offset.Y=32;
					tile.totalFrames=1;
					tile.collWidth=96;
					tile.collHeight=32;
					tile.opacity=1;
					  tile.center.X=48;
					  tile.center.Y=-7;
					  break;
				  // An 11-high box at y 5, ending at 16, the full height. center.Y 11.
				  case "HouseDecor/crummyBed-32x16x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=5;
					tile.totalFrames=1;
					tile.collWidth=32;
					tile.collHeight=11;
					tile.opacity=1;
					  tile.center.X=16;
					  tile.center.Y=11;
					  break;
				  case "HouseDecor/table-32x17x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=32;
					tile.collHeight=12;
					tile.opacity=1;
					  tile.center.X=16;
					  tile.center.Y=11;
					  break;
				  // A tall 13x24 box at y 4, so the box ends at 28 in a 29-pixel sprite. center.Y
				  // 5 is close to the top.
				  case "HouseDecor/table-13x29x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=13;
					tile.collHeight=24;
					tile.opacity=1;
					  tile.center.X=6;
					  tile.center.Y=5;
					  break;
				  case "HouseDecor/table-11x10x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=2;
					tile.totalFrames=1;
					tile.collWidth=11;
					tile.collHeight=6;
					tile.opacity=1;
					  tile.center.X=5;
					  tile.center.Y=5;
					  break;
				  // fps 1 with a random start in 0 to 1. center.Y 15 is one pixel below the
				  // 14-pixel frame.
				  case "HouseDecor/candle-7x14x2":
					tile.fps=1;
					tile.offset.X=0;
					tile.offset.Y=7;
					tile.totalFrames=2;
					tile.collWidth=7;
					tile.collHeight=7;
					tile.opacity=1;
					  tile.center.X=3;
					  tile.center.Y=15;

					tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);
					  break;
				  // Six frames but no fps and no random start. center.Y 20 is below the 18-pixel
				  // frame.
				  case "HouseDecor/potions-16x18x6":
					tile.offset.X=0;
					tile.offset.Y=9;
					tile.totalFrames=6;
					tile.collWidth=16;
					tile.collHeight=9;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=20;
					  break;
				  // Same fps 1 and 2 frames as candle-7x14x2, but no random start frame is drawn
				  // here, so every copy starts on frame 0 or on AnimTile's initial frame.
				  case "HouseDecor/candle1-9x10x2":
					tile.fps=1;
					tile.offset.X=0;
					tile.offset.Y=5;
					tile.totalFrames=2;
					tile.collWidth=9;
					tile.collHeight=5;
					tile.opacity=1;
					  tile.center.X=4;
					  tile.center.Y=10;
					  break;

				  case "HouseDecor/table-30x21x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=1;
					tile.collWidth=30;
					tile.collHeight=15;
					tile.opacity=1;
					  tile.center.X=15;
					  tile.center.Y=5;
					  break;
				  // Only fps 2 differs from the derived values: center (10,20) and the 20x10 box
				  // at y 10 all come from the name.
				  case "HouseDecor/crystalBall-20x20x4":
					tile.fps=2;
					tile.offset.X=0;
					tile.offset.Y=10;
					tile.totalFrames=4;
					tile.collWidth=20;
					tile.collHeight=10;
					tile.opacity=1;
					  tile.center.X=10;
					  tile.center.Y=20;
					  break;
				  // Derived box (30 wide, 74/2 = 37 at y 37), not collidable, and center.Y -4.
				  case "HouseDecor/carpet-30x74x1":
					tile.offset.X=0;
					tile.offset.Y=37;
					tile.totalFrames=1;
					tile.collWidth=30;
					tile.collHeight=37;
					tile.opacity=1;
					  tile.center.X=15;
					  tile.center.Y=-4;
					  break;
				  case "HouseDecor/carpet-28x29x1":
					tile.offset.X=0;
					tile.offset.Y=14;
					tile.totalFrames=1;
					tile.collWidth=28;
					tile.collHeight=14;
					tile.opacity=1;
					  tile.center.X=14;
					  tile.center.Y=-3;
					  break;
				  // bedGreen and bed-34x47x1 get identical values: a 34x32 box at y 14 and center
				  // (17,13).
				  case "HouseDecor/bedGreen-34x47x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=14;
					tile.totalFrames=1;
					tile.collWidth=34;
					tile.collHeight=32;
					tile.opacity=1;
					  tile.center.X=17;
					  tile.center.Y=13;
					  break;
				  case "HouseDecor/bed-34x47x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=14;
					tile.totalFrames=1;
					tile.collWidth=34;
					tile.collHeight=32;
					tile.opacity=1;
					  tile.center.X=17;
					  tile.center.Y=13;
					  break;

				  case "HouseDecor/tableLil-11x13x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=6;
					tile.totalFrames=1;
					tile.collWidth=11;
					tile.collHeight=6;
					tile.opacity=1;
					  tile.center.X=5;
					  tile.center.Y=8;
					  break;
				  case "HouseDecor/plant-15x15x1":
					tile.offset.X=0;
					tile.offset.Y=7;
					tile.totalFrames=1;
					tile.collWidth=15;
					tile.collHeight=7;
					tile.opacity=1;
					  tile.center.X=7;
					  tile.center.Y=19;
					  break;
				  // Box and offset equal the defaults (44/2 = 22); the case adds collidable and
				  // moves center.Y to 34.
				  case "HouseDecor/fireplace-50x44x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=22;
					tile.totalFrames=1;
					tile.collWidth=50;
					tile.collHeight=22;
					tile.opacity=1;
					tile.center.X=25;
					  tile.center.Y=34;
					  break;
				  case "HouseDecor/stool-14x14x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=14;
					tile.collHeight=7;
					tile.opacity=1;
					  tile.center.X=7;
					  tile.center.Y=5;
					  break;
				  case "HouseDecor/tableWood-31x24x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=1;
					tile.collWidth=31;
					tile.collHeight=18;
					tile.opacity=1;
					  tile.center.X=15;
					  tile.center.Y=7;
					  break;
				  // A distinct label from "HouseDecor/fireplace-50x44x1": the case of 'P' differs
				  // and the exact match keeps them apart. fps 1 over 2 frames.
				  case "HouseDecor/firePlace-16x16x2":
					tile.fps=1;
					tile.offset.X=0;
					tile.offset.Y=8;
					tile.totalFrames=2;
					tile.collWidth=16;
					tile.collHeight=8;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=16;
					  break;
				  // An 11-high box at y 21 in a 33-pixel sprite, ending at 32. center.Y 27.
				  case "HouseDecor/bookShelf-26x33x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=21;
					tile.totalFrames=1;
					tile.collWidth=26;
					tile.collHeight=11;
					tile.opacity=1;
					  tile.center.X=13;
					  tile.center.Y=27;
					  break;
				  case "HouseDecor/table-16x19x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=14;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=7;
					  break;
				  // Not collidable. center.Y 11 lies below the 8-pixel frame.
				  case "HouseDecor/bookRedSide-11x8x1":
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=11;
					tile.collHeight=4;
					tile.opacity=1;
					  tile.center.X=5;
					  tile.center.Y=11;
					  break;
				  // The three bar pieces (REnd, Mid, LEnd) get identical values: a 16x12 box at y
				  // 4 and center (8,6).
				  case "HouseDecor/barREnd-16x18x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=12;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=6;
					  break;
				  case "HouseDecor/barMid-16x18x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=12;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=6;
					  break;
				  case "HouseDecor/barLEnd-16x18x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=12;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=6;
					  break;
				  case "HouseDecor/tableTavern-26x25x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=26;
					tile.collHeight=19;
					tile.opacity=1;
					  tile.center.X=13;
					  tile.center.Y=8;
					  break;
				  // The box runs from y 4 to 47 in a 49-pixel sprite (collHeight 43), almost the
				  // whole length. center.Y 8.
				  case "HouseDecor/tableLongSide-26x49x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=26;
					tile.collHeight=43;
					tile.opacity=1;
					  tile.center.X=13;
					  tile.center.Y=8;
					  break;
				  // A 10x33 box at y 3, ending at 36 in a 37-pixel sprite. center.Y 5 sits near
				  // the top.
				  case "HouseDecor/benchRedSide-10x37x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=1;
					tile.collWidth=10;
					tile.collHeight=33;
					tile.opacity=1;
					  tile.center.X=5;
					  tile.center.Y=5;
					  break;
				  case "HouseDecor/tavernTableLSide-50x25x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=50;
					tile.collHeight=19;
					tile.opacity=1;
					  tile.center.X=25;
					  tile.center.Y=6;
					  break;
				  // Box equal to the defaults (51/2 = 25 at y 25); collidable, and center.Y 40.
				  case "HouseDecor/tavernFireplace-48x51x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=25;
					tile.totalFrames=1;
					tile.collWidth=48;
					tile.collHeight=25;
					tile.opacity=1;
					  tile.center.X=24;
					  tile.center.Y=40;
					  break;
				  case "HouseDecor/firewoodHolder-16x12x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=5;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=6;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=5;
					  break;
				  case "HouseDecor/caskLg-25x42x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=13;
					tile.totalFrames=1;
					tile.collWidth=25;
					tile.collHeight=25;
					tile.opacity=1;
					  tile.center.X=12;
					  tile.center.Y=27;
					  break;
				  // Two labels. pingPong with fps 2 over 4 frames, and a random start in 0 to 3.
				  case "HouseDecor/wallSconce-16x16x4":
				  case "houseDecor/wallSconce-16x16x4":
					tile.fps=2;
					tile.offset.X=0;
					tile.offset.Y=8;
					tile.pingPong=true;
					tile.totalFrames=4;
					tile.collWidth=16;
					tile.collHeight=8;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=16;
					  tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);
					  break;
				  case "HouseDecor/weaponRack-34x27x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=17;
					tile.totalFrames=1;
					tile.collWidth=34;
					tile.collHeight=8;
					tile.opacity=1;
					  tile.center.X=17;
					  tile.center.Y=23;
					  break;
				  // Collidable, pingPong at fps 2 over 5 frames, box derived from 16/2 = 8. No
				  // random start.
				  case "HouseDecor/waterBarrel-15x16x5":
					tile.collidable=true;
					tile.fps=2;
					tile.offset.X=0;
					tile.offset.Y=8;
					tile.pingPong=true;
					tile.totalFrames=5;
					tile.collWidth=15;
					tile.collHeight=8;
					tile.opacity=1;
					  tile.center.X=7;
					  tile.center.Y=11;
					  break;
				  // The only hard-coded case besides the beehive that sets doesRotate. It also
				  // sets pingPong at fps 2 over 5 frames and keeps the derived box (40 wide, 32 at
				  // y 32).
				  case "HouseDecor/forge-40x64x5":
					tile.collidable=true;
					tile.doesRotate=true;
					tile.fps=2;
					tile.offset.X=0;
					tile.offset.Y=32;
					tile.pingPong=true;
					tile.totalFrames=5;
					tile.collWidth=40;
					tile.collHeight=32;
					tile.opacity=1;
					  tile.center.X=20;
					  tile.center.Y=47;
					  break;

				  // Not collidable. center.Y 20 lies below the 17-pixel frame.
				  case "HouseDecor/sword-16x17x1":

					tile.offset.X=0;
					tile.offset.Y=8;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=8;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=20;
					  break;
				  case "HouseDecor/newAnvil-19x15x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=7;
					tile.totalFrames=1;
					tile.collWidth=19;
					tile.collHeight=7;
					tile.opacity=1;
					  tile.center.X=9;
					  tile.center.Y=9;
					  break;
				  case "HouseDecor/tableSideEnd-16x19x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=15;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=5;
					  break;
				  // collHeight 29 equals 58/2, but offset.Y is 23 instead of 29, so the box ends
				  // at 52. fps 1 over 2 frames.
				  case "houseDecor2/fireplace1-40x58x2":
					tile.collidable=true;
					tile.fps=1;
					tile.offset.X=0;
					tile.offset.Y=23;
					tile.totalFrames=2;
					tile.collWidth=40;
					tile.collHeight=29;
					tile.opacity=1;
					  tile.center.X=20;
					  tile.center.Y=43;
					  break;
				  case "houseDecor2/bed-28x45x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=15;
					tile.totalFrames=1;
					tile.collWidth=28;
					tile.collHeight=29;
					tile.opacity=1;
					  tile.center.X=14;
					  tile.center.Y=12;
					  break;
				  case "houseDecor2/tableThin-26x17x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=26;
					tile.collHeight=11;
					tile.opacity=1;
					  tile.center.X=13;
					  tile.center.Y=6;
					  break;
				  // shoesR and shoesG (further down) share the box 15x7 at y 3 and differ only in
				  // center.Y: 4 here, 5 there.
				  case "houseDecor2/shoesR-15x11x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=1;
					tile.collWidth=15;
					tile.collHeight=7;
					tile.opacity=1;
					  tile.center.X=7;
					  tile.center.Y=4;
					  break;
				  case "houseDecor2/closet-26x34x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=24;
					tile.totalFrames=1;
					tile.collWidth=26;
					tile.collHeight=8;
					tile.opacity=1;
					  tile.center.X=13;
					  tile.center.Y=26;
					  break;
				  case "houseDecor2/bedGrn-24x43x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=13;
					tile.totalFrames=1;
					tile.collWidth=24;
					tile.collHeight=29;
					tile.opacity=1;
					  tile.center.X=12;
					  tile.center.Y=15;
					  break;
				  case "houseDecor2/bookShelfSm-26x19x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=9;
					tile.totalFrames=1;
					tile.collWidth=26;
					tile.collHeight=9;
					tile.opacity=1;
					  tile.center.X=13;
					  tile.center.Y=11;
					  break;
				  case "houseDecor2/blueBench-34x17x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=34;
					tile.collHeight=11;
					tile.opacity=1;
					  tile.center.X=17;
					  tile.center.Y=6;
					  break;
				  case "houseDecor2/bedPurple-26x43x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=14;
					tile.totalFrames=1;
					tile.collWidth=26;
					tile.collHeight=27;
					tile.opacity=1;
					  tile.center.X=13;
					  tile.center.Y=16;
					  break;
				  // A 12x6 box at (5,12), inset from both sides of the 22-pixel width. center.X 11
				  // is the default 22/2.
				  case "houseDecor2/plantAloe-22x19x1":
					tile.collidable=true;
					tile.offset.X=5;
					tile.offset.Y=12;
					tile.totalFrames=1;
					tile.collWidth=12;
					tile.collHeight=6;
					tile.opacity=1;
					  tile.center.X=11;
					  tile.center.Y=14;
					  break;
				  case "houseDecor2/locker-17x29x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=19;
					tile.totalFrames=1;
					tile.collWidth=17;
					tile.collHeight=9;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=21;
					  break;
				  case "HouseDecor/bedPnk-28x39x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=14;
					tile.totalFrames=1;
					tile.collWidth=28;
					tile.collHeight=24;
					tile.opacity=1;
					  tile.center.X=14;
					  tile.center.Y=16;
					  break;
				  case "HouseDecor/tableItemSpot-14x12x1":
					tile.offset.X=0;
					tile.offset.Y=6;
					tile.totalFrames=1;
					tile.collWidth=14;
					tile.collHeight=6;
					tile.opacity=1;
					  tile.center.X=7;
					  tile.center.Y=1;
					  break;

				  case "houseDecor2/plantCactus-16x21x1":

					tile.collidable=true;
					tile.offset.X=2;
					tile.offset.Y=13;
					tile.totalFrames=1;
					tile.collWidth=12;
					tile.collHeight=7;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=15;
					  break;
				  // additionalZdepth -100, the largest negative adjustment among these cases. The
				  // box is derived (8/2 = 4 at y 4).
				  case "HouseDecor/dummyBase-14x8x1":
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=14;
					tile.collHeight=4;
					tile.opacity=1;
					tile.additionalZdepth=-100;
					  tile.center.X=7;
					  tile.center.Y=8;
					  break;

				  // pingPong at fps 10 over 4 frames with a random start in 0 to 3. center.Y -2
				  // lies above the 5-pixel frame.
				  case "cutscenes/intro/star-5x5x4":
					tile.fps=10;
					tile.offset.X=0;
					tile.offset.Y=2;
					tile.pingPong=true;
					tile.totalFrames=4;
					tile.collWidth=5;
					tile.collHeight=2;
					tile.opacity=1;
					  tile.center.X=2;
					  tile.center.Y=-2;
					  tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);
					  break;
				  case "graveyard/fenceEnd-18x50x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=33;
					tile.totalFrames=1;
					tile.collWidth=18;
					tile.collHeight=17;
					tile.opacity=1;
					  tile.center.X=9;
					  tile.center.Y=35;
					  break;
				  case "graveyard/gate-41x40x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=29;
					tile.totalFrames=1;
					tile.collWidth=41;
					tile.collHeight=10;
					tile.opacity=1;
					  tile.center.X=20;
					  tile.center.Y=31;
					  break;
				  // Collidable with fps 1 over 4 frames. The box is 24x14 at y 46, so it ends at
				  // 60 in the 62-pixel sprite.
				  case "graveyard/gatePost-24x62x4":

					tile.collidable=true;
					tile.fps=1;
					tile.offset.X=0;
					tile.offset.Y=46;
					tile.totalFrames=4;
					tile.collWidth=24;
					tile.collHeight=14;
					tile.opacity=1;
					  tile.center.X=12;
					  tile.center.Y=48;
					  break;
				  // Seven frames but no fps set. The box is 50x10 at y 60, narrower than the
				  // 57-pixel width and starting at x 0.
				  case "graveyard/gateSwing-57x79x7":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=60;
					tile.totalFrames=7;
					tile.collWidth=50;
					tile.collHeight=10;
					tile.opacity=1;
					  tile.center.X=28;
					  tile.center.Y=62;
					  break;
				  // collHeight 57 and center.Y 57 both go past the sprite's 46-pixel height.
				  // offset.Y 4 plus 57 gives 61.
				  case "graveyard/fenceSide-9x46x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=9;
					tile.collHeight=57;
					tile.opacity=1;
					  tile.center.X=4;
					  tile.center.Y=57;
					  break;
				  // Not collidable. Derived box (40/2 = 20 at y 20), and center.Y -3.
				  case "graveyard/post-7x40x1":
					tile.offset.X=0;
					tile.offset.Y=20;
					tile.totalFrames=1;
					tile.collWidth=7;
					tile.collHeight=20;
					tile.opacity=1;
					  tile.center.X=3;
					  tile.center.Y=-3;
					  break;
				  // pingPong at fps 3 over 3 frames, with a random start in 0 to 2.
				  case "graveyard/lantern-11x12x3":
					tile.fps=3;
					tile.offset.X=0;
					tile.offset.Y=6;
					tile.pingPong=true;
					tile.totalFrames=3;
					tile.collWidth=11;
					tile.collHeight=6;
					tile.opacity=1;
					  tile.center.X=5;
					  tile.center.Y=12;
					  tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);
					  break;
				  // Four frames but no fps and no random start. The box is 26x17 at (1,10).
				  case "graveyard/graveyardBrazier-28x29x4":

					tile.collidable=true;
					tile.offset.X=1;
					tile.offset.Y=10;
					tile.totalFrames=4;
					tile.collWidth=26;
					tile.collHeight=17;
					tile.opacity=1;
					tile.center.X=14;
					  tile.center.Y=12;
					  break;

				  case "graveyard/grave-30x19x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=9;
					tile.totalFrames=1;
					tile.collWidth=30;
					tile.collHeight=9;
					tile.opacity=1;
					  tile.center.X=15;
					  tile.center.Y=11;
					  break;
				  case "graveyard/grave-20x27x1":
					tile.collidable=true;
					tile.offset.X=1;
					tile.offset.Y=7;
					tile.totalFrames=1;
					tile.collWidth=18;
					tile.collHeight=18;
					tile.opacity=1;
					  tile.center.X=10;
					  tile.center.Y=9;
					  break;
				  case "graveyard/grave-16x17x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=9;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=8;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=11;
					  break;
				  case "graveyard/grave-16x18x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=12;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=7;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=14;
					  break;
				  case "graveyard/grave-20x21x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=13;
					tile.totalFrames=1;
					tile.collWidth=20;
					tile.collHeight=8;
					tile.opacity=1;
					  tile.center.X=10;
					  tile.center.Y=15;
					  break;
				  case "graveyard/grave-10x14x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=7;
					tile.totalFrames=1;
					tile.collWidth=10;
					tile.collHeight=6;
					tile.opacity=1;
					  tile.center.X=5;
					  tile.center.Y=14;
					  break;
				  // Not collidable. A 9x14 box at y 3 in a 12-wide sprite, and center.Y -3.
				  case "HouseDecor/barrier-12x18x1":

					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=1;
					tile.collWidth=9;
					tile.collHeight=14;
					tile.opacity=1;
					  tile.center.X=6;
					  tile.center.Y=-3;
					  break;
				  // Apart from fps 8, every value equals what the name gives: center (15,32), box
				  // 31 wide and 32/2 = 16 high at y 16.
				  case "effects/flame5-31x32x8":
					tile.fps=8;
					tile.offset.X=0;
					tile.offset.Y=16;
					tile.totalFrames=8;
					tile.collWidth=31;
					tile.collHeight=16;
					tile.opacity=1;
					  tile.center.X=15;
					  tile.center.Y=32;
					  break;

				  // Collidable, with pingPong at fps 2 over 3 frames and a random start in 0 to 2.
				  // The box is 18x7 at (3,31).
				  case "graveyard/lightPost-22x37x3":
					tile.collidable=true;
					tile.fps=2;
					tile.offset.X=3;
					tile.offset.Y=31;
					tile.pingPong=true;
					tile.totalFrames=3;
					tile.collWidth=18;
					tile.collHeight=7;
					tile.opacity=1;
					  tile.center.X=11;
					  tile.center.Y=33;
					  tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);
					  break;
				  // The same box height as the defaults (30/2 = 15 at y 15), with no collidable
				  // assignment, unlike "HouseDecor/caskLg-25x42x1".
				  case "HouseDecor/caskWLegs-19x30x1":
					tile.offset.X=0;
					tile.offset.Y=15;
					tile.totalFrames=1;
					tile.collWidth=19;
					tile.collHeight=15;
					tile.opacity=1;
					  tile.center.X=9;
					  tile.center.Y=23;
					  break;

				  case "graveyard/tomb-24x38x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=8;
					tile.totalFrames=1;
					tile.collWidth=24;
					tile.collHeight=30;
					tile.opacity=1;
					  tile.center.X=12;
					  tile.center.Y=10;
					  break;

				  // pingPong at fps 6 over 4 frames, with no random start. The other values match
				  // the defaults: center (6,18), box at y 9.
				  case "labyrinth/sconce-12x18x4":
					tile.fps=6;
					tile.offset.X=0;
					tile.offset.Y=9;
					tile.pingPong=true;
					tile.totalFrames=4;
					tile.collWidth=12;
					tile.collHeight=9;
					tile.opacity=1;
					  tile.center.X=6;
					  tile.center.Y=18;
					  break;

				  // Derived box (126 wide, 36/2 = 18 at y 18), not collidable. center.Y 29.
				  case "labyrinth/cellWall-126x36x1":
					tile.offset.X=0;
					tile.offset.Y=18;
					tile.totalFrames=1;
					tile.collWidth=126;
					tile.collHeight=18;
					tile.opacity=1;
					tile.center.X=63;
					  tile.center.Y=29;
					  break;

				  case "Overworld/door-14x14x1":
					tile.collidable=true;

					tile.offset.X=0;
					tile.offset.Y=7;
					tile.totalFrames=1;
					tile.collWidth=14;
					tile.collHeight=7;
					tile.opacity=1;
					  tile.center.X=7;
					  tile.center.Y=9;
					  break;

				  // A 32x24 box at (5,18), ending at 42, the full height. center (21,42) equals
				  // the defaults.
				  case "jungles/tree-42x42x1":
					tile.collidable=true;
					tile.offset.X=5;
					tile.offset.Y=18;
					tile.totalFrames=1;
					tile.collWidth=32;
					tile.collHeight=24;
					tile.opacity=1;
					  tile.center.X=21;
					  tile.center.Y=42;
					  break;

				  // 5/2 = 2 for the box height and offset. center.Y is 2 as well.
				  case "Overworld/rock-9x5x1":

					tile.offset.X=0;
					tile.offset.Y=2;
					tile.totalFrames=1;
					tile.collWidth=9;
					tile.collHeight=2;
					tile.opacity=1;
					  tile.center.X=4;
					  tile.center.Y=2;
					  break;

				  case "Overworld/rock-13x9x1":

					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=13;
					tile.collHeight=4;
					tile.opacity=1;
					  tile.center.X=6;
					  tile.center.Y=4;
					  break;

				  // The four waterRocks sizes share fps 2, 6 frames and the derived box, and they
				  // place center.Y above the frame: -6, -4, -2 and -3.
				  case "Overworld/waterRocks-10x13x6":
					tile.fps=2;
					tile.offset.X=0;
					tile.offset.Y=6;
					tile.totalFrames=6;
					tile.collWidth=10;
					tile.collHeight=6;
					tile.opacity=1;
					tile.center.X=5;
					  tile.center.Y=-6;
					  break;

				  case "Overworld/waterRocks-14x16x6":
					tile.fps=2;
					tile.offset.X=0;
					tile.offset.Y=8;
					tile.totalFrames=6;
					tile.collWidth=14;
					tile.collHeight=8;
					tile.opacity=1;
					tile.center.X=7;
					  tile.center.Y=-4;
					  break;
				  case "Overworld/waterRocks-7x9x6":
					tile.fps=2;
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=6;
					tile.collWidth=7;
					tile.collHeight=4;
					tile.opacity=1;
					  tile.center.X=3;
					  tile.center.Y=-2;
					  break;
				  case "Overworld/waterRocks-8x10x6":
					tile.fps=2;
					tile.offset.X=0;
					tile.offset.Y=5;
					tile.totalFrames=6;
					tile.collWidth=8;
					tile.collHeight=5;
					tile.opacity=1;
					  tile.center.X=4;
					  tile.center.Y=-3;
					  break;

				  // Collidable pingPong at fps 5 over 4 frames. The box is 15x9 at (3,20), ending
				  // at 29, the full height.
				  case "darklands/lantern-25x29x4":
					  tile.collidable=true;
					tile.fps=5;
					tile.offset.X=3;
					tile.offset.Y=20;
					tile.pingPong=true;
					tile.totalFrames=4;
					tile.collWidth=15;
					tile.collHeight=9;
					tile.opacity=1;

					  tile.center.X=12;
					  tile.center.Y=22;
					  break;

				  // Derived box (96 wide, 40/2 = 20 at y 20), opacity just under 0.3, and center.Y
				  // -8.
				  case "darklands/hutShadow-96x40x1":
					tile.offset.X=0;
					tile.offset.Y=20;
					tile.totalFrames=1;
					tile.collWidth=96;
					tile.collHeight=20;
					tile.opacity=0.2999999f;
					  tile.center.X=48;
					  tile.center.Y=-8;
					  break;
				  case "darklands/tree-18x17x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=7;
					tile.totalFrames=1;
					tile.collWidth=18;
					tile.collHeight=8;
					tile.opacity=1;
					  tile.center.X=9;
					  tile.center.Y=9;
					  break;

				  // Flicker 60 with dim 0, fps 3 over 4 frames, and a random start in 0 to 3.
				  // center.Y 10 is twice the 5-pixel height.
				  case "effects/tinyFlame-3x5x4":
					tile.flickerPercent=60;
					tile.fps=3;
					tile.offset.X=0;
					tile.offset.Y=2;
					tile.totalFrames=4;
					tile.collWidth=3;
					tile.collHeight=2;
					tile.dim=0;
					tile.opacity=1;
					  tile.center.X=1;
					  tile.center.Y=10;
					  tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);
					  break;

				  case "houseDecor2/emptyBox-16x18x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=5;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=11;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=7;
					  break;
				  // Collidable, flicker 45 with dim 0, fps 6 over 10 frames. The box is 30x22 at y
				  // 8, ending at 30 in a 26-pixel sprite.
				  case "houseDecor2/cookingPot-30x26x10":
					tile.collidable=true;
					tile.flickerPercent=45;
					tile.fps=6;
					tile.offset.X=0;
					tile.offset.Y=8;
					tile.totalFrames=10;
					tile.collWidth=30;
					tile.collHeight=22;
					tile.dim=0;
					tile.opacity=1;
					tile.center.X=15;
					  tile.center.Y=10;
					  break;

				  // Seven frames with no fps. The random pick in 0 to 6 chooses which frame each
				  // tile starts on.
				  case "Overworld/flowers-7x8x7":
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=7;
					tile.collWidth=7;
					tile.collHeight=4;
					tile.opacity=1;
					  tile.center.X=3;
					  tile.center.Y=8;
					  tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);
					  break;
				  // offset.Y is -24 and collHeight is 40, so the box runs from y -24 to 16 while
				  // the sprite is 22 high. additionalZdepth is 0.191.
				  case "Overworld/bigTreeBase-56x22x1":
					tile.collidable=true;
					tile.offset.X=5;
					tile.offset.Y=-24;
					tile.totalFrames=1;
					tile.collWidth=48;
					tile.collHeight=40;
					tile.opacity=1;
					tile.additionalZdepth=0.191f;
					tile.center.X=28;
					  tile.center.Y=22;
					  break;

				  case "Overworld/rock-22x18x1":
					tile.collidable=true;
					tile.offset.X=2;
					tile.offset.Y=7;
					tile.totalFrames=1;
					tile.collWidth=19;
					tile.collHeight=8;
					tile.opacity=1;
					  tile.center.X=11;
					  tile.center.Y=18;
					  break;

				  // center.Y 16 is the full height of this 16x16 sprite. The box is 9 high at y 6.
				  case "houseDecor2/boxRound-16x16x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=6;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=9;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=16;
					  break;

				  // center.Y 38 equals the sprite height, the same as the default, while the box
				  // is 24 high at y 13.
				  case "houseDecor2/bed-25x38x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=13;
					tile.totalFrames=1;
					tile.collWidth=25;
					tile.collHeight=24;
					tile.opacity=1;
					  tile.center.X=12;
					  tile.center.Y=38;
					  break;

				  // fps 1 over 2 frames, not collidable, box derived (7/2 = 3 at y 3).
				  case "jungles/housePost-10x7x2":
					tile.fps=1;
					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=2;
					tile.collWidth=10;
					tile.collHeight=3;
					tile.opacity=1;
					  tile.center.X=5;
					  tile.center.Y=7;
					  break;
				  case "jungles/post-6x13x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=6;
					tile.totalFrames=1;
					tile.collWidth=6;
					tile.collHeight=6;
					tile.opacity=1;
					  tile.center.X=3;
					  tile.center.Y=8;
					  break;

				  case "jungles/rock-21x21x1":
					tile.collidable=true;
					tile.offset.X=1;
					tile.offset.Y=8;
					tile.totalFrames=1;
					tile.collWidth=19;
					tile.collHeight=10;
					tile.opacity=1;
					  tile.center.X=10;
					  tile.center.Y=10;
					  break;

				  // A 21x52 box at (3,8), ending at 60, the full height. center.Y 10 is near the
				  // top.
				  case "jungles/fallenLog-26x60x1":
					tile.collidable=true;
					tile.offset.X=3;
					tile.offset.Y=8;
					tile.totalFrames=1;
					tile.collWidth=21;
					tile.collHeight=52;
					tile.opacity=1;
					  tile.center.X=13;
					  tile.center.Y=10;
					  break;

				  case "jungles/rock-32x28x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=10;
					tile.totalFrames=1;
					tile.collWidth=32;
					tile.collHeight=16;
					tile.opacity=1;
					  tile.center.X=16;
					  tile.center.Y=12;
					  break;

				  // center.Y 53 is below the 42-pixel frame. The box is derived (42/2 = 21 at y
				  // 21).
				  case "jungles/houseTop-56x42x1":
					tile.offset.X=0;
					tile.offset.Y=21;
					tile.totalFrames=1;
					tile.collWidth=56;
					tile.collHeight=21;
					tile.opacity=1;
					  tile.center.X=28;
					  tile.center.Y=53;
					  break;

				  // Derived box (15/2 = 7 at y 7) and center.Y -3.
				  case "jungles/houseBase-48x15x1":
					tile.offset.X=0;
					tile.offset.Y=7;
					tile.totalFrames=1;
					tile.collWidth=48;
					tile.collHeight=7;
					tile.opacity=1;
					  tile.center.X=24;
					  tile.center.Y=-3;
					  break;

				  case "jungles/steps-16x15x1":
					tile.offset.X=0;
					tile.offset.Y=7;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=7;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=-1;
					  break;

				  // A separate label from houseBase-48x15x1: the lowercase 'b' and the size
				  // differ, and matching is exact.
				  case "jungles/housebase-66x16x1":
					tile.offset.X=0;
					tile.offset.Y=8;
					tile.totalFrames=1;
					tile.collWidth=66;
					tile.collHeight=8;
					tile.opacity=1;
					  tile.center.X=33;
					  tile.center.Y=-3;
					  break;

				  // center.Y 59 is below the 45-pixel frame. The box is derived (45/2 = 22 at y
				  // 22).
				  case "jungles/houseTop-76x45x1":
					tile.offset.X=0;
					tile.offset.Y=22;
					tile.totalFrames=1;
					tile.collWidth=76;
					tile.collHeight=22;
					tile.opacity=1;
					  tile.center.X=38;
					  tile.center.Y=59;
					  break;

				  case "jungles/fallenLog-54x26x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=54;
					tile.collHeight=20;
					tile.opacity=1;
					  tile.center.X=27;
					  tile.center.Y=6;
					  break;

				  // The two cut logs share a 16x10 box at x 2 but sit at y 10 and y 6, each ending
				  // at the full height: 20 and 16.
				  case "jungles/cutLogWAxe-21x20x1":
					  tile.collidable = true;
					tile.offset.X = 2;
					tile.offset.Y = 10;
					tile.totalFrames = 1;
					tile.collWidth = 16;
					tile.collHeight = 10;
					tile.opacity = 1;
					tile.center.X = 10;
					  tile.center.Y = 20;
					  break;
				  case "jungles/cutLog-20x16x1":
					  tile.collidable = true;
					tile.offset.X = 2;
					tile.offset.Y = 6;
					tile.totalFrames = 1;
					tile.collWidth = 16;
					tile.collHeight = 10;
					tile.opacity = 1;
					tile.center.X = 10;
					  tile.center.Y = 16;
					  break;

				  // Only collidable and center.Y 23 differ from the derived values (42/2 = 21 box
				  // at y 21, center.X 17).
				  case "jungles/bunkBed-34x42x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=21;
					tile.totalFrames=1;
					tile.collWidth=34;
					tile.collHeight=21;
					tile.opacity=1;
					  tile.center.X=17;
					  tile.center.Y=23;
					  break;

				  // Collidable, with pingPong at fps 2 over 4 frames. The box is 21x14 at y 53,
				  // ending at the full 67-pixel height.
				  case "jungles/stove-21x67x4":
					tile.collidable=true;
					tile.fps=2;
					tile.offset.X=0;
					tile.offset.Y=53;
					tile.pingPong=true;
					tile.totalFrames=4;
					tile.collWidth=21;
					tile.collHeight=14;
					tile.opacity=1;
					  tile.center.X=10;
					  tile.center.Y=55;
					  break;

				  case "houseDecor2/tableBed-17x17x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=5;
					tile.totalFrames=1;
					tile.collWidth=17;
					tile.collHeight=11;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=5;
					  break;

				  // Derived box (16/2 = 8 at y 8), and center.Y -3.
				  case "jungles/mountFull-24x16x1":
					tile.offset.X=0;
					tile.offset.Y=8;
					tile.totalFrames=1;
					tile.collWidth=24;
					tile.collHeight=8;
					tile.opacity=1;
					  tile.center.X=12;
					  tile.center.Y=-3;
					  break;

				  // The eight jungle rock variants share size 32x32, 2 frames and fps 2, but each
				  // has its own collision box and center.Y. This one is 23x16 at (3,15), and
				  // center.Y is 17.
				  case "jungles/rock4-32x32x2":

					tile.collidable=true;
					tile.fps=2;
					tile.offset.X=3;
					tile.offset.Y=15;
					tile.totalFrames=2;
					tile.collWidth=23;
					tile.collHeight=16;
					tile.opacity=1;
					  tile.center.X=16;
					  tile.center.Y=17;
					  break;
				  case "jungles/rock6-32x32x2":

					tile.collidable=true;
					tile.fps=2;
					tile.offset.X=6;
					tile.offset.Y=14;
					tile.totalFrames=2;
					tile.collWidth=17;
					tile.collHeight=9;
					tile.opacity=1;
					  tile.center.X=16;
					  tile.center.Y=16;
					  break;
				  case "jungles/rock2-32x32x2":

					tile.collidable=true;
					tile.fps=2;
					tile.offset.X=3;
					tile.offset.Y=15;
					tile.totalFrames=2;
					tile.collWidth=25;
					tile.collHeight=11;
					tile.opacity=1;
					  tile.center.X=16;
					  tile.center.Y=17;
					  break;
				  case "jungles/rock5-32x32x2":

					tile.collidable=true;
					tile.fps=2;
					tile.offset.X=4;
					tile.offset.Y=16;
					tile.totalFrames=2;
					tile.collWidth=22;
					tile.collHeight=13;
					tile.opacity=1;
					  tile.center.X=16;
					  tile.center.Y=18;
					  break;
				  case "jungles/rock8-32x32x2":

					tile.collidable=true;
					tile.fps=2;
					tile.offset.X=6;
					tile.offset.Y=13;
					tile.totalFrames=2;
					tile.collWidth=18;
					tile.collHeight=10;
					tile.opacity=1;
					  tile.center.X=16;
					  tile.center.Y=15;
					  break;
				  case "jungles/rock3-32x32x2":

					tile.collidable=true;
					tile.fps=2;
					tile.offset.X=4;
					tile.offset.Y=15;
					tile.totalFrames=2;
					tile.collWidth=23;
					tile.collHeight=13;
					tile.opacity=1;
					  tile.center.X=16;
					  tile.center.Y=17;
					  break;
				  // Of the eight jungle rocks, this is the only one that keeps the full 32-pixel
				  // width and the derived 16-high box at y 16.
				  case "jungles/rock1-32x32x2":

					tile.collidable=true;
					tile.fps=2;
					tile.offset.X=0;
					tile.offset.Y=16;
					tile.totalFrames=2;
					tile.collWidth=32;
					tile.collHeight=16;
					tile.opacity=1;
					  tile.center.X=16;
					  tile.center.Y=18;
					  break;
				  case "jungles/rock7-32x32x2":

					tile.collidable=true;
					tile.fps=2;
					tile.offset.X=5;
					tile.offset.Y=15;
					tile.totalFrames=2;
					tile.collWidth=19;
					tile.collHeight=10;
					tile.opacity=1;
					  tile.center.X=16;
					  tile.center.Y=17;
					  break;

				  case "HouseDecor/tableSideMid-16x19x1":
					tile.offset.X=0;
					tile.offset.Y=9;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=9;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=5;
					  break;

				  case "HouseDecor/tableEnd-16x16x1":
					tile.offset.X=0;
					tile.offset.Y=8;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=8;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=1;
					  break;
				  // fireFront and fireBack share pingPong, fps 3 and 3 frames, but fireBack's box
				  // is 5 high at y 1 while this one is 7 high at y 6.
				  case "jungles/fireFront-21x14x3":

					tile.collidable=true;
					tile.fps=3;
					tile.offset.X=1;
					tile.offset.Y=6;
					tile.pingPong=true;
					tile.totalFrames=3;
					tile.collWidth=19;
					tile.collHeight=7;
					tile.opacity=1;
					  tile.center.X=10;
					  tile.center.Y=7;
					  break;

				  case "jungles/fireBack-21x14x3":

					tile.collidable=true;
					tile.fps=3;
					tile.offset.X=1;
					tile.offset.Y=1;
					tile.pingPong=true;
					tile.totalFrames=3;
					tile.collWidth=19;
					tile.collHeight=5;
					tile.opacity=1;
					  tile.center.X=10;
					  tile.center.Y=4;
					  break;
				  // Three frames with no fps set. The box is 14 high at y 15, one short of the
				  // default 31/2 = 15.
				  case "jungles/tents-24x31x3":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=15;
					tile.totalFrames=3;
					tile.collWidth=24;
					tile.collHeight=14;
					tile.opacity=1;
					  tile.center.X=12;
					  tile.center.Y=17;
					  break;
				  // Collidable light with flicker 40 and dim 0, fps 5 over 6 frames. The box is
				  // 10x5 at y 24, ending at 29, the full height.
				  case "jungles/tikiTorch-10x29x6":
					tile.collidable=true;
					tile.flickerPercent=40;
					tile.fps=5;
					tile.offset.X=0;
					tile.offset.Y=24;
					tile.totalFrames=6;
					tile.collWidth=10;
					tile.collHeight=5;
					tile.dim=0;
					tile.opacity=1;
					  tile.center.X=5;
					  tile.center.Y=24;
					  break;

				  // The three water tiles (edge, mid, corner) get identical values: pingPong at
				  // fps 3 over 4 frames, a derived 16x16 box at y 16, and center.Y 0.
				  case "jungles/waterEdge-16x32x4":

					tile.fps=3;
					tile.offset.X=0;
					tile.offset.Y=16;
					tile.pingPong=true;
					tile.totalFrames=4;
					tile.collWidth=16;
					tile.collHeight=16;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=0;
					  break;
				  case "jungles/waterMid-16x32x4":
					tile.fps=3;
					tile.offset.X=0;
					tile.offset.Y=16;
					tile.pingPong=true;
					tile.totalFrames=4;
					tile.collWidth=16;
					tile.collHeight=16;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=0;
					  break;
				  case "jungles/waterCorner-16x32x4":
					tile.fps=3;
					tile.offset.X=0;
					tile.offset.Y=16;
					tile.pingPong=true;
					tile.totalFrames=4;
					tile.collWidth=16;
					tile.collHeight=16;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=0;
					  break;

				  // fps 6 over 10 frames, with a random start in 0 to 9. center (8,16) equals the
				  // defaults.
				  case "turtle/slimeBubble-16x16x10":
					tile.fps=6;
					tile.offset.X=0;
					tile.offset.Y=8;
					tile.totalFrames=10;
					tile.collWidth=16;
					tile.collHeight=8;
					tile.opacity=1;
					tile.center.X=8;
					  tile.center.Y=16;
					  tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);
					  break;
				  case "turtle/slimeDrip1-3x16x11":
					tile.fps=6;
					tile.offset.X=0;
					tile.offset.Y=8;
					tile.totalFrames=11;
					tile.collWidth=3;
					tile.collHeight=8;
					tile.opacity=1;
					tile.center.X=1;
					  tile.center.Y=16;
					  tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);
					  break;
				  // fps 8 over 13 frames, with a random start in 0 to 12. center.Y 59 equals the
				  // sprite height.
				  case "turtle/slimeDrip2-7x59x13":
					tile.fps=8;
					tile.offset.X=0;
					tile.offset.Y=29;
					tile.totalFrames=13;
					tile.collWidth=7;
					tile.collHeight=29;
					tile.opacity=1;
					tile.center.X=3;
					  tile.center.Y=59;
					  tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);
					  break;

				  case "turtle/slimeDrip3-5x31x8":
					tile.fps=6;
					tile.offset.X=0;
					tile.offset.Y=15;
					tile.totalFrames=8;
					tile.collWidth=5;
					tile.collHeight=15;
					tile.opacity=1;
					  tile.center.X=2;
					  tile.center.Y=31;
					  tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);
					  break;
				  // fps 11 over 14 frames, with a random start in 0 to 13. center.X is 1/2 = 0.
				  case "turtle/slimeDrip5-1x44x14":
					tile.fps=11;
					tile.offset.X=0;
					tile.offset.Y=22;
					tile.totalFrames=14;
					tile.collWidth=1;
					tile.collHeight=22;
					tile.opacity=1;
					tile.center.X=0;
					  tile.center.Y=44;
					  tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);
					  break;
				  case "turtle/slimeDrip6-1x33x14":
					tile.fps=8;
					tile.offset.X=0;
					tile.offset.Y=16;
					tile.totalFrames=14;
					tile.collWidth=1;
					tile.collHeight=16;
					tile.opacity=1;
					tile.center.X=0;
					  tile.center.Y=33;
					  tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);
					  break;
				  // Flicker 15 with dim 0, fps 6 over 8 frames, and no random start.
				  case "turtle/morklaTorch-15x20x8":
					tile.collidable=true;
					tile.flickerPercent=15;
					tile.fps=6;
					tile.offset.X=0;
					tile.offset.Y=10;
					tile.totalFrames=8;
					tile.collWidth=15;
					tile.collHeight=9;
					tile.dim=0;
					tile.opacity=1;
					  tile.center.X=7;
					  tile.center.Y=12;
					  break;

				  // canyonTree and canyonTree2 get identical values: a 32x32 box at (13,32) and
				  // center (29,57).
				  case "canyonlands/canyonTree-58x64x1":

					tile.collidable=true;
					tile.offset.X=13;
					tile.offset.Y=32;
					tile.totalFrames=1;
					tile.collWidth=32;
					tile.collHeight=32;
					tile.opacity=1;
					  tile.center.X=29;
					  tile.center.Y=57;
					  break;

				  case "canyonlands/canyonTree2-58x64x1":

					tile.collidable=true;
					tile.offset.X=13;
					tile.offset.Y=32;
					tile.totalFrames=1;
					tile.collWidth=32;
					tile.collHeight=32;
					tile.opacity=1;
					  tile.center.X=29;
					  tile.center.Y=57;
					  break;

				  // Two labels cover both folder spellings, "canyonlands" and "canyonLands". The
				  // same pairing repeats for most canyon cases below.
				  case "canyonlands/rock-20x14x1":
				  case "canyonLands/rock-20x14x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=7;
					tile.totalFrames=1;
					tile.collWidth=20;
					tile.collHeight=7;
					tile.opacity=1;
					  tile.center.X=10;
					  tile.center.Y=9;
					  break;

				  // Collidable with a 19x11 box at (5,11). The box height equals 22/2, and
				  // center.Y is 13.
				  case "canyonlands/cactus-29x22x1":
					tile.collidable=true;
					tile.offset.X=5;
					tile.offset.Y=11;
					tile.totalFrames=1;
					tile.collWidth=19;
					tile.collHeight=11;
					tile.opacity=1;
					tile.center.X=14;
					  tile.center.Y=13;
					  break;

				  case "canyonlands/cactus-19x16x1":
					tile.collidable=true;
					tile.offset.X=2;
					tile.offset.Y=7;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=8;
					tile.opacity=1;
					tile.center.X=9;
					  tile.center.Y=9;
					  break;

				  case "canyonlands/rock-9x9x1":
				  case "canyonLands/rock-9x9x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=1;
					tile.collWidth=9;
					tile.collHeight=5;
					tile.opacity=1;
					  tile.center.X=4;
					  tile.center.Y=5;
					  break;

				  case "canyonlands/rock-34x37x1":
				  case "canyonLands/rock-34x37x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=17;
					tile.totalFrames=1;
					tile.collWidth=34;
					tile.collHeight=17;
					tile.opacity=1;
					  tile.center.X=17;
					  tile.center.Y=19;
					  break;

				  // A 38x24 box at (1,42), ending at 66 in a 68-pixel sprite. center.Y 44.
				  case "canyonlands/rock-41x68x1":
				  case "canyonLands/rock-41x68x1":
					tile.collidable=true;
					tile.offset.X=1;
					tile.offset.Y=42;
					tile.totalFrames=1;
					tile.collWidth=38;
					tile.collHeight=24;
					tile.opacity=1;
					  tile.center.X=20;
					  tile.center.Y=44;
					  break;

				  case "canyonlands/rock-36x38x1":
				  case "canyonLands/rock-36x38x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=20;
					tile.totalFrames=1;
					tile.collWidth=36;
					tile.collHeight=16;
					tile.opacity=1;
					  tile.center.X=18;
					  tile.center.Y=22;
					  break;

				  case "canyonlands/rock1-36x38x1":
				  case "canyonLands/rock1-36x38x1":
					tile.collidable=true;
					tile.offset.X=2;
					tile.offset.Y=19;
					tile.totalFrames=1;
					tile.collWidth=32;
					tile.collHeight=16;
					tile.opacity=1;
					  tile.center.X=18;
					  tile.center.Y=21;
					  break;

				  case "canyonlands/rock-18x18x1":
				  case "canyonLands/rock-18x18x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=7;
					tile.totalFrames=1;
					tile.collWidth=18;
					tile.collHeight=10;
					tile.opacity=1;
					  tile.center.X=9;
					  tile.center.Y=9;
					  break;

				  case "canyonlands/rock-38x60x1":
				  case "canyonLands/rock-38x60x1":
					tile.collidable=true;
					tile.offset.X=2;
					tile.offset.Y=37;
					tile.totalFrames=1;
					tile.collWidth=36;
					tile.collHeight=21;
					tile.opacity=1;
					  tile.center.X=19;
					  tile.center.Y=39;
					  break;

				  case "canyonlands/rock2-8x7x1":
				  case "canyonLands/rock2-8x7x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=1;
					tile.collWidth=8;
					tile.collHeight=3;
					tile.opacity=1;
					  tile.center.X=4;
					  tile.center.Y=5;
					  break;
				  case "canyonlands/rock3-11x9x1":
				  case "canyonLands/rock3-11x9x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=11;
					tile.collHeight=4;
					tile.opacity=1;
					  tile.center.X=5;
					  tile.center.Y=6;
					  break;
				  case "canyonlands/rock4-13x12x1":
				  case "canyonLands/rock4-13x12x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=6;
					tile.totalFrames=1;
					tile.collWidth=13;
					tile.collHeight=6;
					tile.opacity=1;
					  tile.center.X=6;
					  tile.center.Y=8;
					  break;
				  case "canyonlands/rock5-11x10x1":
				  case "canyonLands/rock5-11x10x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=5;
					tile.totalFrames=1;
					tile.collWidth=11;
					tile.collHeight=5;
					tile.opacity=1;
					  tile.center.X=5;
					  tile.center.Y=7;
					  break;
				  case "canyonlands/rock6-9x7x1":
				  case "canyonLands/rock6-9x7x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=1;
					tile.collWidth=9;
					tile.collHeight=3;
					tile.opacity=1;
					  tile.center.X=4;
					  tile.center.Y=5;
					  break;

				  // Collidable at fps 2 over 4 frames, with no flicker or dim set, unlike the
				  // temple torches.
				  case "canyonlands/torch-16x17x4":
				  case "canyonLands/torch-16x17x4":
					tile.collidable=true;
					tile.fps=2;
					tile.offset.X=0;
					tile.offset.Y=6;
					tile.totalFrames=4;
					tile.collWidth=16;
					tile.collHeight=9;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=8;
					  break;

				  // Box derived (27/2 = 13 at y 13) and center equal to the defaults (44,27). The
				  // additionalZdepth of 0.972 is the only real change.
				  case "canyonlands/houseShadow-88x27x1":
				  case "canyonLands/houseShadow-88x27x1":
					tile.offset.X=0;
					tile.offset.Y=13;
					tile.totalFrames=1;
					tile.collWidth=88;
					tile.collHeight=13;
					tile.opacity=1;
					tile.additionalZdepth=0.972f;
					tile.center.X=44;
					  tile.center.Y=27;
					  break;

				  // Not collidable. The box and center.X come from the defaults; center.Y is 62.
				  case "canyonlands/house-90x74x1":
				  case "canyonLands/house-90x74x1":
					tile.offset.X=0;
					tile.offset.Y=37;
					tile.totalFrames=1;
					tile.collWidth=90;
					tile.collHeight=37;
					tile.opacity=1;
					  tile.center.X=45;
					  tile.center.Y=62;
					  break;

				  // Flicker 10 with dim 0, fps 5 over 6 frames. center.Y 82 lies far below the
				  // 22-pixel frame.
				  case "canyonlands/flag-19x22x6":
				  case "canyonLands/flag-19x22x6":
					tile.flickerPercent=10;
					tile.fps=5;
					tile.offset.X=0;
					tile.offset.Y=11;
					tile.totalFrames=6;
					tile.collWidth=19;
					tile.collHeight=11;
					tile.dim=0;
					tile.opacity=1;
					  tile.center.X=9;
					  tile.center.Y=82;
					  break;

				  case "canyonlands/smhouseShadow-64x22x1":
				  case "canyonLands/smhouseShadow-64x22x1":
					tile.offset.X=0;
					tile.offset.Y=11;
					tile.totalFrames=1;
					tile.collWidth=64;
					tile.collHeight=11;
					tile.opacity=1;
					  tile.center.X=32;
					  tile.center.Y=4;
					  break;

				  case "canyonlands/smHouse-64x55x1":
				  case "canyonLands/smHouse-64x55x1":
					tile.offset.X=0;
					tile.offset.Y=27;
					tile.totalFrames=1;
					tile.collWidth=64;
					tile.collHeight=27;
					tile.opacity=1;
					  tile.center.X=32;
					  tile.center.Y=44;
					  break;

				  // The only hard-coded case that sets flipHorizontally. center.Y 75 lies far
				  // below the 25-pixel frame.
				  case "canyonlands/flagPost-4x25x1":
				  case "canyonLands/flagPost-4x25x1":
					tile.flipHorizontally=true;
					tile.offset.X=0;
					tile.offset.Y=12;
					tile.totalFrames=1;
					tile.collWidth=4;
					tile.collHeight=12;
					tile.opacity=1;
					  tile.center.X=2;
					  tile.center.Y=75;
					  break;

				  case "canyonlands/post-6x9x1":
				  case "canyonLands/post-6x9x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=6;
					tile.collHeight=4;
					tile.opacity=1;
					  tile.center.X=3;
					  tile.center.Y=6;
					  break;

				  // A 7x6 box at (2,10), ending at 16 in a 17-pixel sprite. center (5,12).
				  case "canyonlands/post-10x17x1":
				  case "canyonLands/post-10x17x1":

					tile.collidable=true;
					tile.offset.X=2;
					tile.offset.Y=10;
					tile.totalFrames=1;
					tile.collWidth=7;
					tile.collHeight=6;
					tile.opacity=1;
					  tile.center.X=5;
					  tile.center.Y=12;
					  break;

				  case "houseDecor2/cabinet-23x19x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=9;
					tile.totalFrames=1;
					tile.collWidth=23;
					tile.collHeight=9;
					tile.opacity=1;
					  tile.center.X=11;
					  tile.center.Y=11;
					  break;

				  // torchPot and wallTorch share flicker 30, dim 0 and fps 4 over 4 frames. Only
				  // torchPot is marked collidable.
				  case "temple/torchPot-16x20x4":
					tile.collidable=true;
					tile.flickerPercent=30;
					tile.fps=4;
					tile.offset.X=0;
					tile.offset.Y=10;
					tile.totalFrames=4;
					tile.collWidth=16;
					tile.collHeight=10;
					tile.dim=0;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=12;
					  break;

				  case "temple/wallTorch-16x23x4":
					tile.flickerPercent=30;
					tile.fps=4;
					tile.offset.X=0;
					tile.offset.Y=11;
					tile.totalFrames=4;
					tile.collWidth=16;
					tile.collHeight=11;
					tile.dim=0;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=23;
					  break;

				  // Opacity just under 0.3, derived box (25/2 = 12 at y 12), and center.Y 25 at
				  // the bottom edge.
				  case "darklands/mushShadow-46x25x1":
					tile.offset.X=0;
					tile.offset.Y=12;
					tile.totalFrames=1;
					tile.collWidth=46;
					tile.collHeight=12;
					tile.opacity=0.2999999f;
					  tile.center.X=23;
					  tile.center.Y=25;
					  break;
				  // offset.Y 0 with collHeight 11, so the box covers the whole 11-pixel height.
				  case "darklands/mushStalk-12x11x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=0;
					tile.totalFrames=1;
					tile.collWidth=12;
					tile.collHeight=11;
					tile.opacity=1;
					  tile.center.X=6;
					  tile.center.Y=9;
					  break;
				  // center.Y 47 is below the 34-pixel frame. The box is derived (34/2 = 17 at y
				  // 17).
				  case "darklands/mushTop-47x34x1":
					tile.offset.X=0;
					tile.offset.Y=17;
					tile.totalFrames=1;
					tile.collWidth=47;
					tile.collHeight=17;
					tile.opacity=1;
					  tile.center.X=23;
					  tile.center.Y=47;
					  break;

				  case "darklands/grave1-18x28x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=14;
					tile.totalFrames=1;
					tile.collWidth=18;
					tile.collHeight=14;
					tile.opacity=1;
					  tile.center.X=9;
					  tile.center.Y=16;
					  break;
				  case "darklands/grave4-17x14x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=7;
					tile.totalFrames=1;
					tile.collWidth=17;
					tile.collHeight=7;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=9;
					  break;
				  case "darklands/grave3-16x20x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=10;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=10;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=12;
					  break;
				  case "darklands/fence-11x13x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=6;
					tile.totalFrames=1;
					tile.collWidth=11;
					tile.collHeight=6;
					tile.opacity=1;
					  tile.center.X=5;
					  tile.center.Y=8;
					  break;
				  case "darklands/fence-20x13x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=6;
					tile.totalFrames=1;
					tile.collWidth=20;
					tile.collHeight=6;
					tile.opacity=1;
					  tile.center.X=10;
					  tile.center.Y=8;
					  break;
				  case "darklands/fence-6x13x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=6;
					tile.totalFrames=1;
					tile.collWidth=6;
					tile.collHeight=6;
					tile.opacity=1;
					  tile.center.X=3;
					  tile.center.Y=8;
					  break;
				  case "darklands/fence-9x13x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=6;
					tile.totalFrames=1;
					tile.collWidth=9;
					tile.collHeight=6;
					tile.opacity=1;
					  tile.center.X=4;
					  tile.center.Y=8;
					  break;
				  case "darklands/rockPile-16x17x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=8;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=8;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=10;
					  break;

				  case "houseDecor2/tanBed-26x45x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=16;
					tile.totalFrames=1;
					tile.collWidth=26;
					tile.collHeight=28;
					tile.opacity=1;
					  tile.center.X=13;
					  tile.center.Y=18;
					  break;
				  // A 48x32 box at (5,34) and a fractional negative additionalZdepth, like the
				  // Overworld and labyrinth trees.
				  case "darklands/tree-58x67x1":
					tile.collidable=true;
					tile.offset.X=5;
					tile.offset.Y=34;
					tile.totalFrames=1;
					tile.collWidth=48;
					tile.collHeight=32;
					tile.opacity=1;
					tile.additionalZdepth=-7.538667f;
					tile.center.X=29;
					  tile.center.Y=61;
					  break;
				  // offset.Y -1 with collHeight 9, so the box runs from y -1 to 8 in an 8-pixel
				  // sprite.
				  case "darklands/blueBase-10x8x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=-1;
					tile.totalFrames=1;
					tile.collWidth=10;
					tile.collHeight=9;
					tile.opacity=1;
					  tile.center.X=5;
					  tile.center.Y=4;
					  break;
				  case "darklands/blueTop-41x38x1":
					tile.offset.X=0;
					tile.offset.Y=19;
					tile.totalFrames=1;
					tile.collWidth=41;
					tile.collHeight=19;
					tile.opacity=1;
					  tile.center.X=20;
					  tile.center.Y=44;
					  break;
				  case "darklands/greenTop-47x34x1":
					tile.offset.X=0;
					tile.offset.Y=17;
					tile.totalFrames=1;
					tile.collWidth=47;
					tile.collHeight=17;
					tile.opacity=1;
					  tile.center.X=23;
					  tile.center.Y=45;
					  break;

				  // Opacity just under 0.3, derived box (26/2 = 13 at y 13), and center (32,26)
				  // equal to the defaults.
				  case "darklands/medHsShadow-64x26x1":
					tile.offset.X=0;
					tile.offset.Y=13;
					tile.totalFrames=1;
					tile.collWidth=64;
					tile.collHeight=13;
					tile.opacity=0.2999999f;
					  tile.center.X=32;
					  tile.center.Y=26;
					  break;

				  case "houseDecor3/table-31x28x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=1;
					tile.collWidth=31;
					tile.collHeight=23;
					tile.opacity=1;
					  tile.center.X=15;
					  tile.center.Y=5;
					  break;
				  // Not collidable. Flicker 40 with dim 0, fps 3 over 4 frames, and center (5,16)
				  // equal to the defaults.
				  case "houseDecor3/candleStick-11x16x4":
					tile.flickerPercent=40;
					tile.fps=3;
					tile.offset.X=0;
					tile.offset.Y=8;
					tile.totalFrames=4;
					tile.collWidth=11;
					tile.collHeight=8;
					tile.dim=0;
					tile.opacity=1;
					  tile.center.X=5;
					  tile.center.Y=16;
					  break;

				  case "houseDecor3/redBed-24x39x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=11;
					tile.totalFrames=1;
					tile.collWidth=24;
					tile.collHeight=26;
					tile.opacity=1;
					  tile.center.X=12;
					  tile.center.Y=13;
					  break;
				  case "houseDecor3/chair-22x25x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=12;
					tile.totalFrames=1;
					tile.collWidth=22;
					tile.collHeight=12;
					tile.opacity=1;
					tile.center.X=11;
					  tile.center.Y=14;
					  break;
				  case "houseDecor3/bookShelf-21x31x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=19;
					tile.totalFrames=1;
					tile.collWidth=21;
					tile.collHeight=12;
					tile.opacity=1;
					  tile.center.X=10;
					  tile.center.Y=21;
					  break;
				  case "houseDecor3/lilTable-19x12x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=4;
					tile.totalFrames=1;
					tile.collWidth=19;
					tile.collHeight=8;
					tile.opacity=1;
					tile.center.X=9;
					  tile.center.Y=6;
					  break;

				  // Collidable at fps 3 over 5 frames. The box is 12 high at y 9, ending at 21,
				  // the full height.
				  case "darklandsDungeon/groundTorch-16x21x5":
					  tile.collidable=true;
					tile.fps=3;
					tile.offset.X=0;
					tile.offset.Y=9;
					tile.totalFrames=5;
					tile.collWidth=16;
					tile.collHeight=12;
					tile.opacity=1;
					tile.center.X=8;
					  tile.center.Y=11;
					  break;
				  // fps 6 over 8 frames, with a random start in 0 to 7. center.Y 21 is the full
				  // height.
				  case "darklandsDungeon/wallTorch-10x21x8":
					tile.fps=6;
					tile.offset.X=0;
					tile.offset.Y=10;
					tile.totalFrames=8;
					tile.collWidth=10;
					tile.collHeight=10;
					tile.opacity=1;
					tile.center.X=5;
					  tile.center.Y=21;
					  tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);
					  break;
				  case "darklandsDungeon/bookShelf-31x32x1":
					  tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=16;
					tile.totalFrames=1;
					tile.collWidth=31;
					tile.collHeight=16;
					tile.opacity=1;
					tile.center.X=15;
					  tile.center.Y=18;
					  break;
				  case "darklandsDungeon/bookShelf-20x32x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=16;
					tile.totalFrames=1;
					tile.collWidth=20;
					tile.collHeight=16;
					tile.opacity=1;
					  tile.center.X=10;
					  tile.center.Y=18;
					  break;
				  // Not collidable. Derived box (12/2 = 6 at y 6), and center.Y 1.
				  case "darklandsDungeon/statueBase-24x12x1":
					tile.offset.X=0;
					tile.offset.Y=6;
					tile.totalFrames=1;
					tile.collWidth=24;
					tile.collHeight=6;
					tile.opacity=1;
					tile.center.X=12;
					  tile.center.Y=1;
					  break;
				  case "darklands/grave2-17x17x1":
					tile.collidable=true;
					tile.offset.X=1;
					tile.offset.Y=8;
					tile.totalFrames=1;
					tile.collWidth=15;
					tile.collHeight=8;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=10;
					  break;
				  // A 32x32 box at (13,24) and a fractional negative additionalZdepth.
				  case "labyrinth/tree-57x56x1":
					tile.collidable=true;
					tile.offset.X=13;
					tile.offset.Y=24;
					tile.totalFrames=1;
					tile.collWidth=32;
					tile.collHeight=32;
					tile.opacity=1;
					tile.additionalZdepth=-7.761333f;
					tile.center.X=28;
					  tile.center.Y=56;
					  break;

				  case "labyrinth/fencePeg-10x12x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=6;
					tile.totalFrames=1;
					tile.collWidth=10;
					tile.collHeight=6;
					tile.opacity=1;
					  tile.center.X=5;
					  tile.center.Y=8;
					  break;

				  case "labyrinth/firepit-22x23x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=1;
					tile.collWidth=22;
					tile.collHeight=18;
					tile.opacity=1;
					  tile.center.X=11;
					  tile.center.Y=5;
					  break;
				  // Collidable at fps 5 over 6 frames, with no random start. The box is 24x16 at
				  // (4,10).
				  case "labyrinth/campFire-32x32x6":
					tile.collidable=true;
					tile.fps=5;
					tile.offset.X=4;
					tile.offset.Y=10;
					tile.totalFrames=6;
					tile.collWidth=24;
					tile.collHeight=16;
					tile.opacity=1;
					tile.center.X=16;
					  tile.center.Y=12;
					  break;
				  case "labyrinth/wheel-22x17x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=8;
					tile.totalFrames=1;
					tile.collWidth=22;
					tile.collHeight=8;
					tile.opacity=1;
					  tile.center.X=11;
					  tile.center.Y=10;
					  break;
				  case "labyrinth/wallTorch-16x16x6":
					tile.fps=5;
					tile.offset.X=0;
					tile.offset.Y=8;
					tile.totalFrames=6;
					tile.collWidth=16;
					tile.collHeight=8;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=16;
					  break;
				  case "labyrinth/skull-25x19x1":
					tile.collidable=true;
					tile.offset.X=3;
					tile.offset.Y=8;
					tile.totalFrames=1;
					tile.collWidth=19;
					tile.collHeight=9;
					tile.opacity=1;
					  tile.center.X=12;
					  tile.center.Y=10;
					  break;
				  case "labyrinth/skull-29x20x1":
					tile.collidable=true;
					tile.offset.X=4;
					tile.offset.Y=8;
					tile.totalFrames=1;
					tile.collWidth=21;
					tile.collHeight=10;
					tile.opacity=1;
					  tile.center.X=14;
					  tile.center.Y=10;
					  break;
				  // fire-16x16x6 and fire-16x32x6 share fps 5 and 6 frames. Each keeps its derived
				  // box (8 or 16 high), and center.Y is 16 here and 27 for the taller one.
				  case "labyrinth/fire-16x16x6":
					tile.fps=5;
					tile.offset.X=0;
					tile.offset.Y=8;
					tile.totalFrames=6;
					tile.collWidth=16;
					tile.collHeight=8;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=16;
					  break;
				  // The same size as "Overworld/grass-14x7x1" with the same box, but center.Y here
				  // is -7 while there it is 5; the folder prefix decides which case applies.
				  case "labyrinth/grass-14x7x1":
					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=1;
					tile.collWidth=14;
					tile.collHeight=3;
					tile.opacity=1;
					  tile.center.X=7;
					  tile.center.Y=-7;
					  break;

				  case "labyrinth/fire-16x32x6":
					tile.fps=5;
					tile.offset.X=0;
					tile.offset.Y=16;
					tile.totalFrames=6;
					tile.collWidth=16;
					tile.collHeight=16;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=27;
					  break;
				  // A 22x11 box at (14,27), ending at 38 in a 39-pixel sprite. center (27,32).
				  case "labyrinth/tree-54x39x1":
					tile.collidable=true;
					tile.offset.X=14;
					tile.offset.Y=27;
					tile.totalFrames=1;
					tile.collWidth=22;
					tile.collHeight=11;
					tile.opacity=1;
					  tile.center.X=27;
					  tile.center.Y=32;
					  break;
				  case "labyrinth/wallPost-22x56x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=38;
					tile.totalFrames=1;
					tile.collWidth=22;
					tile.collHeight=17;
					tile.opacity=1;
					  tile.center.X=11;
					  tile.center.Y=46;
					  break;
				  // A 10x6 box at (11,15), reaching x 21, the right edge. additionalZdepth is
				  // 0.154.
				  case "labyrinth/vines-21x21x1":
					tile.collidable=true;
					tile.offset.X=11;
					tile.offset.Y=15;
					tile.totalFrames=1;
					tile.collWidth=10;
					tile.collHeight=6;
					tile.opacity=1;
					tile.additionalZdepth=0.154f;
					tile.center.X=10;
					  tile.center.Y=17;
					  break;
				  // A 7x6 box at y 17, ending at 23, the full height, with additionalZdepth
				  // 0.0748.
				  case "labyrinth/vines-7x23x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=17;
					tile.totalFrames=1;
					tile.collWidth=7;
					tile.collHeight=6;
					tile.opacity=1;
					tile.additionalZdepth=0.0748f;
					tile.center.X=3;
					  tile.center.Y=19;
					  break;
				  case "labyrinth/blueTree-19x42x1":
					tile.collidable=true;
					tile.offset.X=1;
					tile.offset.Y=34;
					tile.totalFrames=1;
					tile.collWidth=12;
					tile.collHeight=8;
					tile.opacity=1;
					  tile.center.X=9;
					  tile.center.Y=36;
					  break;
				  // A 52x30 box at y 5, ending at 35, the full height. center.Y 7.
				  case "labyrinth/statuePlatform-52x35x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=5;
					tile.totalFrames=1;
					tile.collWidth=52;
					tile.collHeight=30;
					tile.opacity=1;
					  tile.center.X=26;
					  tile.center.Y=7;
					  break;
				  // Box derived (81/2 = 40 at y 40) and made collidable. center.Y 72.
				  case "labyrinth/wallAlcove-96x81x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=40;
					tile.totalFrames=1;
					tile.collWidth=96;
					tile.collHeight=40;
					tile.opacity=1;
					tile.center.X=48;
					  tile.center.Y=72;
					  break;

				  case "labyrinth/bonePile-14x13x1":

					tile.offset.X=0;
					tile.offset.Y=6;
					tile.totalFrames=1;
					tile.collWidth=14;
					tile.collHeight=6;
					tile.opacity=1;
					  tile.center.X=7;
					  tile.center.Y=-3;
					  break;
				  // Collidable at fps 4 over 8 frames, with a random start in 0 to 7.
				  case "labyrinth/torch-15x19x8":
					tile.collidable=true;
					tile.fps=4;
					tile.offset.X=0;
					tile.offset.Y=8;
					tile.totalFrames=8;
					tile.collWidth=15;
					tile.collHeight=10;
					tile.opacity=1;
					tile.center.X=7;
					  tile.center.Y=12;
					  tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);
					  break;
				  case "labyrinth/bone-15x15x1":
					tile.offset.X=0;
					tile.offset.Y=7;
					tile.totalFrames=1;
					tile.collWidth=15;
					tile.collHeight=7;
					tile.opacity=1;
					tile.center.X=7;
					  tile.center.Y=-4;
					  break;
				  case "labyrinth/waterFall-16x16x8":
					tile.fps=4;
					tile.offset.X=0;
					tile.offset.Y=8;
					tile.totalFrames=8;
					tile.collWidth=16;
					tile.collHeight=8;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=16;
					  break;

				  // The three bottom pieces keep their derived boxes and put center.Y above the
				  // frame (-8, -5, -4). The matching top pieces further down put it below the
				  // frame (49, 59, 69).
				  case "labyrinth/smBottom-50x25x1":
					tile.offset.X=0;
					tile.offset.Y=12;
					tile.totalFrames=1;
					tile.collWidth=50;
					tile.collHeight=12;
					tile.opacity=1;
					  tile.center.X=25;
					  tile.center.Y=-8;
					  break;
				  case "labyrinth/midBottom-60x27x1":
					tile.offset.X=0;
					tile.offset.Y=13;
					tile.totalFrames=1;
					tile.collWidth=60;
					tile.collHeight=13;
					tile.opacity=1;
					  tile.center.X=30;
					  tile.center.Y=-5;
					  break;
				  case "labyrinth/lgBottom-60x31x1":
					tile.offset.X=0;
					tile.offset.Y=15;
					tile.totalFrames=1;
					tile.collWidth=60;
					tile.collHeight=15;
					tile.opacity=1;
					  tile.center.X=30;
					  tile.center.Y=-4;
					  break;
				  // center.Y 49 is two pixels below the 47-pixel frame.
				  case "labyrinth/smTop-50x47x1":
					tile.offset.X=0;
					tile.offset.Y=23;
					tile.totalFrames=1;
					tile.collWidth=50;
					tile.collHeight=23;
					tile.opacity=1;
					  tile.center.X=25;
					  tile.center.Y=49;
					  break;
				  case "labyrinth/midTop-60x56x1":
					tile.offset.X=0;
					tile.offset.Y=28;
					tile.totalFrames=1;
					tile.collWidth=60;
					tile.collHeight=28;
					tile.opacity=1;
					  tile.center.X=30;
					  tile.center.Y=59;
					  break;

				  case "labyrinth/lgTop-60x66x1":
					tile.offset.X=0;
					tile.offset.Y=33;
					tile.totalFrames=1;
					tile.collWidth=60;
					tile.collHeight=33;
					tile.opacity=1;
					  tile.center.X=30;
					  tile.center.Y=69;
					  break;

				  // fps 3 over 8 frames with no random start. The other values equal the defaults:
				  // center (8,24), box 12 high at y 12.
				  case "labyrinth/wallSconce-16x24x8":
					tile.fps=3;
					tile.offset.X=0;
					tile.offset.Y=12;
					tile.totalFrames=8;
					tile.collWidth=16;
					tile.collHeight=12;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=24;
					  break;

				  case "labyrinth/shackle2-19x15x1":

					tile.offset.X=0;
					tile.offset.Y=7;
					tile.totalFrames=1;
					tile.collWidth=19;
					tile.collHeight=7;
					tile.opacity=1;
					  tile.center.X=9;
					  tile.center.Y=-1;
					  break;
				  case "labyrinth/brick-10x7x1":

					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=1;
					tile.collWidth=10;
					tile.collHeight=3;
					tile.opacity=1;
					  tile.center.X=5;
					  tile.center.Y=6;
					  break;

				  // A 12x17 box at (2,18) inside a 48-wide sprite. center stays at (24,32).
				  case "Overworld/hengeStones-48x37x1":
					tile.collidable=true;
					tile.offset.X=2;
					tile.offset.Y=18;
					tile.totalFrames=1;
					tile.collWidth=12;
					tile.collHeight=17;
					tile.opacity=1;
					  tile.center.X=24;
					  tile.center.Y=32;
					  break;

				  // A 25x19 box at y 34 inside a 66-wide sprite. center (33,50).
				  case "Overworld/flowerShop-66x54x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=34;
					tile.totalFrames=1;
					tile.collWidth=25;
					tile.collHeight=19;
					tile.opacity=1;
					tile.center.X=33;
					  tile.center.Y=50;
					  break;

				  case "houseDecor3/emptyFlowerPot-16x19x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=5;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=12;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=6;
					  break;

				  case "Overworld/stanCart-42x35x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=19;
					tile.totalFrames=1;
					tile.collWidth=42;
					tile.collHeight=14;
					tile.opacity=1;
					tile.center.X=21;
					  tile.center.Y=24;
					  break;

				  // The canyon rib pieces use thin boxes, 5 or 6 high, near the sprite bottom:
				  // here 6 high at y 19 in a 27-pixel sprite.
				  case "canyonlands/rib-66x27x1":
				  case "canyonLands/rib-66x27x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=19;
					tile.totalFrames=1;
					tile.collWidth=66;
					tile.collHeight=6;
					tile.opacity=1;
					  tile.center.X=33;
					  tile.center.Y=21;
					  break;
				  case "canyonlands/rib-60x24x1":
				  case "canyonLands/rib-60x24x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=18;
					tile.totalFrames=1;
					tile.collWidth=60;
					tile.collHeight=5;
					tile.opacity=1;
					  tile.center.X=30;
					  tile.center.Y=20;
					  break;
				  case "canyonlands/boneRib-70x31x1":
				  case "canyonLands/boneRib-70x31x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=24;
					tile.totalFrames=1;
					tile.collWidth=70;
					tile.collHeight=6;
					tile.opacity=1;
					  tile.center.X=35;
					  tile.center.Y=26;
					  break;
				  // Unlike the rib pieces, not collidable. Derived box (43/2 = 21 at y 21), and
				  // center.Y 17.
				  case "canyonlands/skull-70x43x1":
				  case "canyonLands/skull-70x43x1":
					tile.offset.X=0;
					tile.offset.Y=21;
					tile.totalFrames=1;
					tile.collWidth=70;
					tile.collHeight=21;
					tile.opacity=1;
					  tile.center.X=35;
					  tile.center.Y=17;
					  break;

				  // additionalZdepth 80, the largest positive adjustment among these cases. fps 4
				  // over 4 frames with no random start.
				  case "Overworld/flagO-14x7x4":
					tile.fps=4;
					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=4;
					tile.collWidth=14;
					tile.collHeight=3;
					tile.opacity=1;
					tile.additionalZdepth=80;
					tile.center.X=7;
					  tile.center.Y=7;
					  break;

				  case "Overworld/lumber-21x28x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=8;
					tile.totalFrames=1;
					tile.collWidth=21;
					tile.collHeight=20;
					tile.opacity=1;
					  tile.center.X=10;
					  tile.center.Y=10;
					  break;

				  // Two labels. A 16x11 box at y 30, ending at 41, the full height.
				  case "canyonlands/pillar-16x41x1":
				  case "canyonLands/pillar-16x41x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=30;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=11;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=32;
					  break;

				  // Not collidable. Derived box (69/2 = 34 at y 34), and center.Y 67.
				  case "darklands/witchHut-88x69x1":
					tile.offset.X=0;
					tile.offset.Y=34;
					tile.totalFrames=1;
					tile.collWidth=88;
					tile.collHeight=34;
					tile.opacity=1;
					  tile.center.X=44;
					  tile.center.Y=67;
					  break;

				  // collHeight 0, below the derived 1/2 = 0 only in that it is written out
				  // explicitly. fps 5 over 9 frames, with a random start in 0 to 8.
				  case "cutscenes/blinker-1x1x9":
					tile.fps=5;
					tile.offset.X=0;
					tile.offset.Y=0;
					tile.totalFrames=9;
					tile.collWidth=1;
					tile.collHeight=0;
					tile.opacity=1;
					  tile.center.X=0;
					  tile.center.Y=1;
					  tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);
					  break;

				  // Two frames with no fps set. The random pick chooses frame 0 or 1.
				  case "Overworld/chipmunk-14x14x2":
					tile.offset.X=0;
					tile.offset.Y=7;
					tile.totalFrames=2;
					tile.collWidth=14;
					tile.collHeight=7;
					tile.opacity=1;
					  tile.center.X=7;
					  tile.center.Y=14;
					  tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);
					  break;

				  // Sets doesRotate, like the forge. The box is 20 high at y 12, ending at 32 in a
				  // 34-pixel sprite.
				  case "Overworld/beehive-30x34x1":
					tile.collidable=true;
					tile.doesRotate=true;
					tile.offset.X=0;
					tile.offset.Y=12;
					tile.totalFrames=1;
					tile.collWidth=30;
					tile.collHeight=20;
					tile.opacity=1;
					  tile.center.X=15;
					  tile.center.Y=14;
					  break;

				  // center.X is 12, not the default 28/2 = 14. center.Y 3 is near the top.
				  case "labyrinth/shackles-28x35x1":
					tile.offset.X=0;
					tile.offset.Y=17;
					tile.totalFrames=1;
					tile.collWidth=28;
					tile.collHeight=17;
					tile.opacity=1;
					tile.center.X=12;
					  tile.center.Y=3;
					  break;

				  case "darklands/grave-17x17x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=8;
					tile.totalFrames=1;
					tile.collWidth=17;
					tile.collHeight=8;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=17;
					  break;

				  case "houseDecor2/shoesG-15x11x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=1;
					tile.collWidth=15;
					tile.collHeight=7;
					tile.opacity=1;
					  tile.center.X=7;
					  tile.center.Y=5;
					  break;

				  case "houseDecor3/bed-29x42x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=13;
					tile.totalFrames=1;
					tile.collWidth=29;
					tile.collHeight=28;
					tile.opacity=1;
					  tile.center.X=14;
					  tile.center.Y=15;
					  break;

				  // The only case that sets scaleY, alongside a scale just above 1. pingPong at
				  // fps 5 over 5 frames, with a random start in 0 to 4.
				  case "cutscenes/star-30x30x5":
					tile.fps=5;
					tile.offset.X=0;
					tile.offset.Y=15;
					tile.pingPong=true;
					tile.totalFrames=5;
					tile.collWidth=30;
					tile.collHeight=15;
					tile.opacity=1;
					  tile.scale= 1.000002f;
					  tile.scaleY= 1.000002f;
					  tile.center.X=15;
					  tile.center.Y=30;

					tile.frame=Game1.RandomNumber.Next(0,tile.totalFrames);
					  break;

				  // Two labels. An 18x6 box at y 3, and center.Y 4.
				  case "HouseDecor/bench-18x10x1":
				  case "houseDecor/bench-18x10x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=1;
					tile.collWidth=18;
					tile.collHeight=6;
					tile.opacity=1;
					  tile.center.X=9;
					  tile.center.Y=4;
					  break;

				  case "houseDecor3/blueBed-24x38x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=12;
					tile.totalFrames=1;
					tile.collWidth=24;
					tile.collHeight=24;
					tile.opacity=1;
					  tile.center.X=12;
					  tile.center.Y=14;
					  break;

				  case "HouseDecor/bowl-14x13x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=6;
					tile.totalFrames=1;
					tile.collWidth=14;
					tile.collHeight=6;
					tile.opacity=1;
					  tile.center.X=7;
					  tile.center.Y=8;
					  break;
				  // Six frames with no fps and no random start. Derived box (11/2 = 5 at y 5).
				  case "Overworld/grass-16x11x6":
					tile.offset.X=0;
					tile.offset.Y=5;
					tile.totalFrames=6;
					tile.collWidth=16;
					tile.collHeight=5;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=6;
					  break;
				  case "labyrinth/castleBrick-16x11x1":
					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=3;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=8;
					tile.opacity=1;
					tile.center.X=8;
					  tile.center.Y=5;
					  break;
				  case "labyrinth/brickBit-4x4x1":
					tile.offset.X=0;
					tile.offset.Y=2;
					tile.totalFrames=1;
					tile.collWidth=4;
					tile.collHeight=2;
					tile.opacity=1;
					  tile.center.X=2;
					  tile.center.Y=2;
					  break;


				  // Two labels. A 16x12 box at y 25, ending at 37, the full height.
				  case "canyonlands/whitePillar-16x37x1":
				  case "canyonLands/whitePillar-16x37x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=25;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=12;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=27;
					  break;

				  // A 35x16 box at y 30, ending at 46 in a 48-pixel sprite. center.Y 36.
				  case "canyonlands/canyonRock-35x48x1":
				  case "canyonLands/canyonRock-35x48x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=30;
					tile.totalFrames=1;
					tile.collWidth=35;
					tile.collHeight=16;
					tile.opacity=1;
					  tile.center.X=17;
					  tile.center.Y=36;
					  break;
				  case "canyonlands/canyonRock-27x37x1":
				  case "canyonLands/canyonRock-27x37x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=22;
					tile.totalFrames=1;
					tile.collWidth=27;
					tile.collHeight=13;
					tile.opacity=1;
					  tile.center.X=13;
					  tile.center.Y=28;
					  break;

				  case "Overworld/potionSign-16x20x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=14;
					tile.totalFrames=1;
					tile.collWidth=16;
					tile.collHeight=5;
					tile.opacity=1;
					  tile.center.X=8;
					  tile.center.Y=16;
					  break;


				  // A 19x14 box at y 20, ending at 34, the full height. center.Y 24.
				  case "graveyard/tombStatue-19x34x1":

					tile.collidable=true;
					tile.offset.X=0;
					tile.offset.Y=20;
					tile.totalFrames=1;
					tile.collWidth=19;
					tile.collHeight=14;
					tile.opacity=1;
					  tile.center.X=9;
					  tile.center.Y=24;
					  break;
			  }
			}

            // The texture source is chosen by Game1.USE_TAOS. When it is set, only the atlas
            // offset is filled in and no Texture2D is loaded. Otherwise each call loads the sprite
            // by its own path.
            if (Game1.USE_TAOS){
                // The atlas is keyed by the name plus ".png". If that key is missing,
                // texture_offset keeps AnimTile's initial value and no error is raised.
                if (Game1.TextureOffsets.ContainsKey(tile.name + ".png")){
                    tile.texture_offset = Game1.TextureOffsets[tile.name + ".png"];
                }
            }
            else{
			// The path is "Sprites/Animations/" plus the full name, so "labyrinth/torch-15x19x8"
			// loads "Sprites/Animations/labyrinth/torch-15x19x8". ContentManager.Load throws
			// ContentLoadException if no asset exists at that path. It returns its cached
			// Texture2D when the same path is loaded again.
			tile.sprite=Game1.content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Sprites/Animations/"+tile.name);
            }
			// The same tile object that was built above is returned; the method keeps no reference
			// to it.
			return tile;
		}


	}

}
