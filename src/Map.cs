/*
 * Draws the pause-screen map in one of two modes chosen by Map_CurrentNum. For 0 it shows a grid
 * of overworld cells with undiscovered cells covered, teleporter balloons, a blinking frame around
 * the objective cell and the player marker. For 1 to 4 it shows a dungeon plan built from
 * rectangles copied out of a shared atlas. AssignMap must run whenever the map changes, because it
 * sets the visible cell window, Map_Size and, for dungeons, rebuilds Map_Sections, which Draw
 * reads on every call. Discovery state is read from Game1.Globals (FoundOW, FoundLevels,
 * Teleporters_Found), and sections, found levels, objectives and the current level are all matched
 * by level file name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
	public class Map
	{
		public bool Showing;

		/// <summary>
		/// Selects the draw mode: 0 is the overworld grid and any positive value is a dungeon plan.
		/// Only 1 to 4 have layouts in AssignMap.
		/// </summary>
		public int Map_CurrentNum;


		/// <summary>
		/// First overworld cell column and row shown in the top-left corner. Draw subtracts these
		/// from cell coordinates, so cell (15,16) lands at the map's origin.
		/// </summary>
		public int OW_StartX = 15;
		public int OW_StartY = 16;
		/// <summary>
		/// Visible overworld span in cells for map 0. For dungeons, AssignMap reuses these to hold
		/// the plan's pixel size instead.
		/// </summary>
		int OW_Width = 11;
		int OW_Height = 7;

		public Point Map_DrawCenter = new Point(290, 460);
		/// <summary>
		/// The constructor's AssignMap(0) overwrites this with 11*64 by 7*64 = 704x448.
		/// </summary>
		public Point Map_Size = new Point(582, 920);

		public float Map_Scale = 3f;

		/// <summary>
		/// Each entry names a level file and the rectangle it fills on the plan. A level may own
		/// several rectangles (morkla-1 has two, temple-17 three), and together they trace an
		/// outline that is not a single rectangle.
		/// </summary>
		public List<MapSection> Map_Sections = new List<MapSection>();

		public Map()
		{
			Map_CurrentNum = 0;

			// Loading map 0 here means the overworld layout is in place before any Draw call.
			AssignMap(Map_CurrentNum);
		}

		/// <summary>
		/// Numbers outside 0–4 only change Map_CurrentNum, leaving the bounds and sections from the
		/// previous assignment in place. Map 0 does not clear Map_Sections, but Draw never reads
		/// that list in overworld mode.
		/// </summary>
		public void AssignMap(int number)
		{
			Map_CurrentNum = number;

			Console.WriteLine ("Assigned map: " + number.ToString());
						
			if (number == 0)
			{
				OW_StartX = 15;
				OW_StartY = 16;
				OW_Width = 11;
				OW_Height = 7;

				// 64 pixels per overworld cell, so 11x7 cells give 704x448, the same size as the
				// background region Draw copies for map 0.
				Map_Size = new Point(OW_Width * (64), OW_Height * (64));
			}
			else if (number == 1)
			{
				OW_StartX = 0;
				OW_StartY = 0;
				OW_Width = 435;
				OW_Height = 342;

				// For dungeons the plan is measured directly in pixels rather than in cells.
				Map_Size = new Point(OW_Width, OW_Height);

				// Clearing first keeps a repeated AssignMap for the same dungeon from duplicating
				// every section.
				Map_Sections.Clear();

				// Start is the section's top-left pixel on the plan, and also its source position
				// in the dungeon atlas before Draw adds the per-dungeon offset. Here 20 + 24 + 20
				// puts it at y = 64, with a size of 52x96.
				Map_Sections.Add(new MapSection("morkla-16.tmx", new Point(10, 20 + 24 + 20), new Point(2 * 26, 48 * 2)));
				Map_Sections.Add(new MapSection("morkla-15.tmx", new Point(4, 40 * 4), new Point(4 * 16, 23 * 4 + 1)));
				Map_Sections.Add(new MapSection("morkla-14.tmx", new Point(4, 63 * 4 + 1), new Point(4 * 16, 55)));

				// The two morkla-1 rectangles outline one level. Draw reveals and frames both, but
				// puts the player marker only in this first one, at (176, 217) with size 50x121.
				Map_Sections.Add(new MapSection("morkla-1.tmx", new Point(44 * 4, 54 * 4 + 1), new Point(50, 121)));
				Map_Sections.Add(new MapSection("morkla-1.tmx", new Point(41 * 4 + 3, 54 * 4 + 1), new Point(68, 56)));

				Map_Sections.Add(new MapSection("morkla-2.tmx", new Point(31 * 4, 68 * 4 + 1), new Point(52, 62)));
				Map_Sections.Add(new MapSection("morkla-3.tmx", new Point(16 * 4 + 3, 52 * 4), new Point(58, 121)));
				Map_Sections.Add(new MapSection("morkla-4.tmx", new Point(16 * 4 + 3, 38 * 4 + 2), new Point(100, 54)));
				Map_Sections.Add(new MapSection("morkla-5.tmx", new Point(31 * 4, 52 * 4), new Point(43, 65)));
				Map_Sections.Add(new MapSection("morkla-17.tmx", new Point(15 * 4 + 1, 10 * 4 + 3), new Point(26 * 4 - 3, 56)));
				// Integer division makes 61/4*4+1 evaluate to 61 (61/4 = 15, 15*4 = 60).
				Map_Sections.Add(new MapSection("morkla-13.tmx", new Point((61/4*4+1), 98), new Point(105, 56)));

				Map_Sections.Add(new MapSection("morkla-pirateBoss.tmx", new Point(167, 35 * 4 + 3), new Point(68, 74)));
				Map_Sections.Add(new MapSection("morkla-9.tmx", new Point(162, 17 * 4 + 1), new Point(78, 74)));
				Map_Sections.Add(new MapSection("morkla-octopus.tmx", new Point(166, 4), new Point(70, 65)));
				Map_Sections.Add(new MapSection("morkla-10.tmx", new Point(58 * 4 + 3, 23 * 4 + 2), new Point(121, 66)));
				Map_Sections.Add(new MapSection("morkla-6.tmx", new Point(58 * 4 + 3, 40 * 4), new Point(57, 114)));
				Map_Sections.Add(new MapSection("morkla-11.tmx", new Point(73 * 4, 40 * 4), new Point(64, 66)));
				Map_Sections.Add(new MapSection("morkla-8.tmx", new Point(56 * 4 + 2, 68 * 4 + 1), new Point(67, 62)));
				Map_Sections.Add(new MapSection("morkla-7.tmx", new Point(73 * 4, 56 * 4 + 1), new Point(58, 100+4)));

				Map_Sections.Add(new MapSection("morkla-18.tmx", new Point(87 * 4 + 1, 72 * 4 + 2), new Point(26 * 2, 39)));
				Map_Sections.Add(new MapSection("morkla-12.tmx", new Point(88 * 4 + 2, 40 * 4), new Point(68, 70)));
				Map_Sections.Add(new MapSection("morkla-21.tmx", new Point(88 * 4 + 3, 23 * 4), new Point(76, 69)));
			}
			else if (number == 2) // TEMPLE
			{
				OW_StartX = 0;
				OW_StartY = 0;
				OW_Width = 378;
				OW_Height = 464;

				Map_Size = new Point(OW_Width, OW_Height);

				Map_Sections.Clear();

				// -- ENTRANCE POOL
				Map_Sections.Add(new MapSection("temple-1.tmx", new Point(11 * 4 + 3, 99 * 4 + 2), new Point(54, 60))); // 1

				// -- WEST POOL
				Map_Sections.Add(new MapSection("temple-2.tmx", new Point(1 * 4 + 3, 101 * 4 + 2), new Point(40, 44)));

				// -- EAST POOL
				Map_Sections.Add(new MapSection("temple-3.tmx", new Point(25 * 4 + 1, 100 * 4), new Point(36, 52)));

				// -- SOUTH
				Map_Sections.Add(new MapSection("temple-4.tmx", new Point(9 * 4 + 3, 88 * 4 + 2), new Point(112, 36)));
				// Second rectangle for temple-4. Entry order matters, because the player marker
				// uses only the first matching entry.
				Map_Sections.Add(new MapSection("temple-4.tmx", new Point(14 * 4 + 3, 84 * 4 + 1), new Point(38, 62))); 

				// -- MIDDLE
				Map_Sections.Add(new MapSection("temple-5.tmx", new Point(1 * 4 + 1, 71 * 4 + 2), new Point(34, 102)));  // 6

				// -- SHOP
				Map_Sections.Add(new MapSection("temple-5.tmx", new Point(9 * 4 + 3, 79 * 4 + 2), new Point(21, 36)));

				Map_Sections.Add(new MapSection("temple-6.tmx", new Point(9 * 4 + 3, 71 * 4 + 2), new Point(77, 51))); // 8

				// -- GENIE BOSS
				Map_Sections.Add(new MapSection("temple-7.tmx", new Point(29 * 4, 71 * 4 + 2), new Point(35, 68)));

				// -- POT SECTION
				Map_Sections.Add(new MapSection("temple-7.tmx", new Point(24 * 4, 78 * 4 + 3), new Point(55, 39)));  // 10

				// -- Boss Lair here
				Map_Sections.Add(new MapSection("temple-8.tmx", new Point(22 * 4 + 1, 42 * 4 + 1), new Point(83, 79))); // 11

				// -- Entrance to Lair
				Map_Sections.Add(new MapSection("temple-9.tmx", new Point(11 * 4 + 1, 44 * 4), new Point(44, 72)));

				// -- Entrance is a door here
				Map_Sections.Add(new MapSection("temple-10.tmx", new Point(11 * 4 + 1, 33 * 4 + 2), new Point(42, 42)));

				// -- W Lair
				Map_Sections.Add(new MapSection("temple-11.tmx", new Point(0 * 4 + 3, 44 * 4), new Point(42, 72)));

				// -- Final Lair
				Map_Sections.Add(new MapSection("temple-12.tmx", new Point(42 * 4 + 3, 46 * 4 + 2), new Point(42, 52)));

				// -- MID
				Map_Sections.Add(new MapSection("temple-13.tmx", new Point(21 * 4 + 3, 27 * 4), new Point(88, 62)));
				
				// -- EAST
				Map_Sections.Add(new MapSection("temple-14.tmx", new Point(29 * 4 + 1, 17 * 4 + 2), new Point(104, 68)));
				Map_Sections.Add(new MapSection("temple-15.tmx", new Point(40 * 4 + 2, 7 * 4 + 3), new Point(99, 40)));

				// -- EAST TOP
				Map_Sections.Add(new MapSection("temple-16.tmx", new Point(56 * 4 + 3, 27 * 4), new Point(46, 104)));
				// temple-17 spans this and the next two rectangles. temple-18 below starts at the
				// same point as the second one (312,120), so their revealed images overlap on the
				// plan.
				Map_Sections.Add(new MapSection("temple-17.tmx", new Point(68 * 4, 30 * 4), new Point(42, 88)));
				Map_Sections.Add(new MapSection("temple-17.tmx", new Point(78 * 4, 30 * 4), new Point(8, 58)));
				Map_Sections.Add(new MapSection("temple-17.tmx", new Point(79 * 4 + 1, 37 * 4 + 2), new Point(13, 28)));
				Map_Sections.Add(new MapSection("temple-18.tmx", new Point(78 * 4, 30 * 4), new Point(53, 88)));

				Map_Sections.Add(new MapSection("temple-19.tmx", new Point(67 * 4 + 3, 14 * 4 + 2), new Point(69, 63)));

				Map_Sections.Add(new MapSection("temple-genieBoss.tmx", new Point(69 * 4 + 1, 1 * 4 + 3), new Point(57, 51)));

				// Same rectangle as temple-8 above, so this level reveals that area. Draw pins its
				// player marker to a fixed spot inside it instead of tracking the player.
				Map_Sections.Add(new MapSection("temple-vultureBoss.tmx", new Point(22 * 4 + 1, 42 * 4 + 1), new Point(83, 79)));

				Map_Sections.Add(new MapSection("temple-7-8.tmx", new Point(27 * 4 + 2, 61 * 4 + 3), new Point(43, 39)));
				Map_Sections.Add(new MapSection("temple-15-16.tmx", new Point(57 * 4, 17 * 4 + 2), new Point(44, 39)));
			}
			else if (number == 3) // MANSION
			{
				OW_StartX = 0;
				OW_StartY = 0;
				OW_Width = 444;
				OW_Height = 480;

				Map_Size = new Point(OW_Width, OW_Height);

				Map_Sections.Clear();

				Map_Sections.Add(new MapSection("mansion-1.tmx", new Point(37 * 4+ 3, 98 * 4 + 3), new Point(97, 74))); // 1

				Map_Sections.Add(new MapSection("mansion-3.tmx", new Point(62 * 4, 99 * 4 + 1), new Point(63, 54)));   // 2
				Map_Sections.Add(new MapSection("mansion-4.tmx", new Point(77 * 4 + 3, 84 * 4 + 3), new Point(56, 112)));    // 3
				Map_Sections.Add(new MapSection("mansion-10.tmx", new Point(43 * 4 + 1, 83 * 4 + 3), new Point(131, 62)));   // 4

				Map_Sections.Add(new MapSection("mansion-2.tmx", new Point(22 * 4 + 2, 98 * 4 + 2), new Point(61, 59))); // 5
				Map_Sections.Add(new MapSection("mansion-5.tmx", new Point(7 * 4 + 1, 98 * 4 + 2), new Point(61, 59)));  // 6

				Map_Sections.Add(new MapSection("mansion-7.tmx", new Point(22 * 4 + 2, 83 * 4 + 2), new Point(61, 60)));   // 7
				Map_Sections.Add(new MapSection("mansion-6.tmx", new Point(7 * 4 + 1, 83 * 4 + 2), new Point(61, 60)));    // 8 

				Map_Sections.Add(new MapSection("mansion-8.tmx", new Point(7 * 4 + 1, 69 * 4 + 1), new Point(123, 57))); // 9
				Map_Sections.Add(new MapSection("mansion-8.tmx", new Point(20 * 4 + 3, 63 * 4 + 1), new Point(38, 25))); // 10

				Map_Sections.Add(new MapSection("mansion-9.tmx", new Point(38 * 4, 69 * 4 + 1), new Point(96, 59)));      // 11
				Map_Sections.Add(new MapSection("mansion-bossVampire.tmx", new Point(41 * 4 + 1, 57 * 4 + 2), new Point(69, 47)));      // 12

				Map_Sections.Add(new MapSection("mansion-11.tmx", new Point(91 * 4 + 3, 84 * 4 + 3), new Point(64, 53)));  // 13
				Map_Sections.Add(new MapSection("mansion-12.tmx", new Point(62 * 4, 66 * 4 + 1), new Point(179, 71)));   // 14
				Map_Sections.Add(new MapSection("mansion-13.tmx", new Point(76 * 4 + 1, 54 * 4 + 3), new Point(62, 46)));   // 15
				Map_Sections.Add(new MapSection("mansion-14.tmx", new Point(65 * 4, 42 * 4 + 1), new Point(107, 50))); // 16
				Map_Sections.Add(new MapSection("mansion-15.tmx", new Point(65 * 4, 29 * 4 + 2), new Point(107, 51)));    // 17

				Map_Sections.Add(new MapSection("mansion-15.tmx", new Point(79 * 4 + 1, 14 * 4 + 3), new Point(50, 78)));

				Map_Sections.Add(new MapSection("mansion-bossScientist.tmx", new Point(47 * 4 + 1, 19 * 4 + 3), new Point(69, 47)));

				Map_Sections.Add(new MapSection("mansion-24.tmx", new Point(46 * 4 + 3, 31 * 4 + 1), new Point(73, 100)));

				Map_Sections.Add(new MapSection("mansion-23.tmx", new Point(18 * 4 + 2, 43 * 4 + 3), new Point(56, 59)));
				// Both mansion-23 rectangles start at the same corner and differ only in size, so
				// together they cover the union of a 56x59 and a 113x38 area.
				Map_Sections.Add(new MapSection("mansion-23.tmx", new Point(18 * 4 + 2, 43 * 4 + 3), new Point(113, 38))); 

				Map_Sections.Add(new MapSection("mansion-22.tmx", new Point(2 * 4 + 3, 43 * 4 + 3), new Point(63, 59)));
				Map_Sections.Add(new MapSection("mansion-21.tmx", new Point(2 * 4 + 3, 28 * 4 + 3), new Point(63, 60)));
				Map_Sections.Add(new MapSection("mansion-20.tmx", new Point(2 * 4 + 3, 13 * 4 + 3), new Point(63, 60)));
				Map_Sections.Add(new MapSection("mansion-19.tmx", new Point(18 * 4 + 2, 13 * 4 + 3), new Point(67, 60)));
				Map_Sections.Add(new MapSection("mansion-18.tmx", new Point(18 * 4 + 2, 28 * 4 + 3), new Point(113, 60)));
				Map_Sections.Add(new MapSection("mansion-18.tmx", new Point(35 * 4 + 1, 21 * 4 + 1), new Point(46, 90)));

				Map_Sections.Add(new MapSection("mansion-17.tmx", new Point(35 * 4, 4 * 4), new Point(47, 71)));
				Map_Sections.Add(new MapSection("mansion-17.tmx", new Point(35 * 4 + 1, 4 * 4), new Point(117, 44)));

				Map_Sections.Add(new MapSection("mansion-16.tmx", new Point(64 * 4 + 2, 2 * 4 + 2), new Point(109, 49)));
			}
			else if (number == 4) // MINOTAUR CASTLE
			{
				OW_StartX = 0;
				OW_StartY = 0;
				OW_Width = 300;
				OW_Height = 880;

				Map_Size = new Point(OW_Width, OW_Height);

				Map_Sections.Clear();

				Map_Sections.Add(new MapSection("castle-1.tmx", new Point(30 * 4 + 2, 201 * 4), new Point(81, 75))); // 1

				Map_Sections.Add(new MapSection("castle-2.tmx", new Point(27 * 4 + 1, 171 * 4), new Point(106, 120))); // 2
				Map_Sections.Add(new MapSection("castle-3.tmx", new Point(0 * 4 + 1, 174 * 4), new Point(108, 91))); // 3
				Map_Sections.Add(new MapSection("castle-4.tmx", new Point(53 * 4 + 3, 174 * 4), new Point(78, 98))); // 4
				Map_Sections.Add(new MapSection("castle-5.tmx", new Point(27 * 4 + 1, 157 * 4), new Point(108, 56))); // 5

				Map_Sections.Add(new MapSection("castle-7.tmx", new Point(27 * 4, 139 * 4 + 2), new Point(110, 62))); // 6

				Map_Sections.Add(new MapSection("castle-9.tmx", new Point(19 * 4, 122 * 4 + 2), new Point(135, 60))); // 7

				Map_Sections.Add(new MapSection("castle-10.tmx", new Point(15 * 4 + 1, 103 * 4 + 1), new Point(82, 77))); // 8

				Map_Sections.Add(new MapSection("castle-8.tmx", new Point(35 * 4 + 3, 103 * 4 + 1), new Point(83, 77))); // 9

				Map_Sections.Add(new MapSection("castle-11.tmx", new Point(56 * 4 + 2, 105 * 4 + 1), new Point(69, 57))); // 10

				Map_Sections.Add(new MapSection("castle-13.tmx", new Point(20 * 4, 74 * 4 + 1), new Point(159, 108))); // 11
				Map_Sections.Add(new MapSection("castle-14.tmx", new Point(22 * 4 + 1, 49 * 4 + 2), new Point(141, 90))); // 12
				// 143 - 2 gives a width of 141, the same as castle-14 above.
				Map_Sections.Add(new MapSection("castle-15.tmx", new Point(22 * 4 + 1, 30 * 4), new Point(143 - 2, 78))); // 13
				Map_Sections.Add(new MapSection("castle-minotaurThrone.tmx", new Point(26 * 4 + 3, 0 * 4 + 3), new Point(102, 108))); // 14
			}

		}
		/// <summary>
		/// Loads Maps/ShipMap.tmx and re-parses one element as its own document, picked purely by
		/// position: the eleventh child of the document's second node. If either node is missing,
		/// the chained indexing throws.
		/// </summary>
		void populateLevel()
		{
			System.Xml.XmlDocument xmlMap = new System.Xml.XmlDocument();

			xmlMap.Load("Maps/ShipMap.tmx");

			System.Xml.XmlDocument tilesetsxml = new System.Xml.XmlDocument();

			tilesetsxml.LoadXml(xmlMap.ChildNodes[1].ChildNodes[10].OuterXml);
		}

		/// <summary>
		/// Never calls Begin or End, so it expects a SpriteBatch the caller has already begun.
		/// Every element is positioned from the map's top-left corner.
		/// </summary>
		public void Draw(SpriteBatch spriteBatch)
		{
			if (Map_CurrentNum == 0)
			{
				Microsoft.Xna.Framework.Vector2 vectorPlayer = Vector2.Zero;

				// Background for the 11x7 window: the 704x448 source region is drawn unscaled at
				// (4,4), the same 4-pixel inset used for every cell position below.
				spriteBatch.Draw(Game1.masterTileset, new Vector2(4, 4), new Rectangle(1344, 0, 704, 448), Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0);

				if (!Game1.EDITING_MODE)
				{
					// Inclusive bounds test Height+1 rows and Width+1 columns (8 by 12 for map 0).
					// Each undiscovered cell gets a 39x38 cover scaled by 2 to 78x76 and shifted
					// by -3. It reaches 7 pixels past its background cell left, right and top, and
					// 5 below.
					for (int y = OW_StartY; y < OW_StartY + OW_Height + 1; y++)
					{
						for (int x = OW_StartX; x < OW_StartX + OW_Width + 1; x++)
						{
							if (!Game1.Globals.FoundOW.Contains(new Point(x, y)))
								spriteBatch.Draw(Game1.masterTileset, new Vector2(-3, -3) + new Vector2((x - OW_StartX) * 64, (y - OW_StartY) * 64), new Rectangle(889, 323, 39, 38), Color.White, 0, new Vector2(0, 0), 2, SpriteEffects.None, 0);
						}
					}
				}

				// draw balloons
				if (!Game1.Pauser.ShowTeleportMap)
				{
					for (int i = 0; i < Game1.Globals.Teleporters_Found.Count; i++)
					{
						// BallonPosition returns coordinates at half this scale, hence the
						// doubling. The origin (10,16) anchors the 20x20 icon 10 pixels in from
						// its left edge and 16 down from its top.
						Point the_point = Game1.Pauser.BallonPosition(i);

						spriteBatch.Draw(Game1.masterTileset, new Vector2(4, 4) + new Vector2(the_point.X*2, the_point.Y*2), new Rectangle(1240, 624, 20, 20), Color.White, 0, new Vector2(10, 16), 1, SpriteEffects.None, 0);
					}
				}

				// -- Draw Objective --
				string objective_text = Game1.Globals.Return_ObjectiveMapNameOW((int)Game1.Globals.MainQuestObjective);

				// Cell coordinates come from the objective level's file name: two characters on
				// each side of the first 'x'. For "overworld-20x16.tmx", 'x' sits at index 12,
				// giving X = 20 from index 10 and Y = 16 from index 13. The name is expected to
				// hold two digits on each side. With no 'x', IndexOf gives -1 and Substring
				// throws.
				int txt_index = objective_text.IndexOf("x");
				int the_X = int.Parse(objective_text.Substring(txt_index - 2, 2));
				int the_Y = int.Parse(objective_text.Substring(txt_index + 1, 2));

				// Fully transparent unless Game1.OneSecondTimer is above 300, so the frame only
				// appears during that part of the timer.
				float the_Alpha = 0f;
				if (Game1.OneSecondTimer > 300)
					the_Alpha = 1;

				// Four 3-pixel yellow bars frame the objective cell, placed with the same (cell -
				// start) * 64 + 4 rule as the background. With X = 20 and OW_StartX = 15, the cell
				// starts at x = 324 and the left bar at 322.
				spriteBatch.Draw(Game1.square, new Vector2((the_X - OW_StartX) * (64) + 4 , (the_Y - OW_StartY) * (64) - 2 + 3), new Rectangle(0, 0, 64, 3), Color.Yellow * the_Alpha, 0, new Vector2(0, 0), 1f, SpriteEffects.None, 0);
				spriteBatch.Draw(Game1.square, new Vector2((the_X - OW_StartX) * (64) + 4, (the_Y - OW_StartY) * (64) + 64 + 3), new Rectangle(0, 0, 64, 3), Color.Yellow * the_Alpha, 0, new Vector2(0, 0), 1f, SpriteEffects.None, 0);
				spriteBatch.Draw(Game1.square, new Vector2((the_X - OW_StartX) * (64) - 2 + 4, (the_Y - OW_StartY) * (64) - 2 + 3), new Rectangle(0, 0, 3, 64 + 3 + 2), Color.Yellow * the_Alpha, 0, new Vector2(0, 0), 1f, SpriteEffects.None, 0);
				spriteBatch.Draw(Game1.square, new Vector2((the_X - OW_StartX) * (64) + 64 + 4, (the_Y - OW_StartY) * (64) - 2 + 3), new Rectangle(0, 0, 3, 64 + 3 + 2), Color.Yellow * the_Alpha, 0, new Vector2(0, 0), 1f, SpriteEffects.None, 0);
				// -- DONE --

				int Island = Game1.CurrentLevel.Name.Length - 1;
				// Island becomes the index of the first 'x' in the current level name, or the last
				// index when there is none, which lets the next test reject names without a
				// coordinate.
				if (Game1.CurrentLevel.Name.Contains("x"))
					Island = Game1.CurrentLevel.Name.IndexOf("x");

				// True when the current level is an overworld cell: two characters between a '-'
				// and the 'x' and two more before a '.', or one of three named variants. In that
				// case the marker follows the player's live position. Otherwise it uses
				// PlayerLastDoorX/Y. Both are scaled by 0.025, so 40 world units move the marker
				// one pixel inside the cell. The test indexes three characters either side of the
				// 'x', so the name must leave that much room.
				if (Game1.CurrentLevel.Name.Contains("x") && Island != Game1.CurrentLevel.Name.Length - 1 && ((Game1.CurrentLevel.Name[Island - 3] == '-' && Game1.CurrentLevel.Name[Island + 3] == '.') || Game1.CurrentLevel.Name == "overworld-20x20-festival.tmx" || Game1.CurrentLevel.Name == "overworld-20x20-invasion.tmx" || Game1.CurrentLevel.Name == "overworld-24x16-party.tmx"))
					vectorPlayer = new Vector2((Game1.Globals.OW_Current_X - OW_StartX) * (64) + 4 , (Game1.Globals.OW_Current_Y - OW_StartY) * (64) + 4) + new Vector2(Game1.player.Position.X * 0.025f, Game1.player.Position.Z * 0.025f);
				else
					vectorPlayer = new Vector2((Game1.Globals.OW_Current_X - OW_StartX) * (64) + 4 , (Game1.Globals.OW_Current_Y - OW_StartY) * (64) + 4) + new Vector2(Game1.Globals.PlayerLastDoorX * 0.025f, Game1.Globals.PlayerLastDoorY * 0.025f);


				// This layer only dims to half, and the second sprite is drawn at full opacity on
				// top, so the marker stays visible while it pulses.
				float the_A = 0.5f;
				if (Game1.OneSecondTimer > 300)
					the_A = 1;

				// Casting to int snaps the marker to whole pixels. The origin (8,9) sits near the
				// middle of the 16x16 sprite.
				spriteBatch.Draw(Game1.playersprite, new Vector2((int)vectorPlayer.X, (int)vectorPlayer.Y), new Rectangle(880, 0, 16, 16), Color.White * the_A, 0, new Vector2(8, 9), 1f, SpriteEffects.None, 0);
				spriteBatch.Draw(Game1.playersprite, new Vector2((int)vectorPlayer.X, (int)vectorPlayer.Y), new Rectangle(864, 0, 16, 16), Color.White, 0, new Vector2(8, 9), 1f, SpriteEffects.None, 0);
			}
			else if (Map_CurrentNum > 0) // DUNGEON
			{
				// Offsets into the shared dungeonMaps atlas, where each dungeon's plan has its own
				// place: temple 448 to the right, mansion 352 down, castle 784 to the right. Map 1
				// and any other number use the atlas origin.
				int extrax = 0;
				int extray = 0;

				if (Map_CurrentNum == 2) // TEMPLE
					extrax = 448;
				else if (Map_CurrentNum == 3) // MANSION
					extray = 352;
				else if (Map_CurrentNum == 4) // CASTLE
					extrax = 784;

				// -- ADD ALL PASSED LEVELS TO MAP
				foreach (MapSection section in Map_Sections)
					if (Game1.Globals.FoundLevels.Contains(section.Name))
						spriteBatch.Draw(Game1.dungeonMaps, new Vector2(section.Start.X, section.Start.Y), new Rectangle(extrax + section.Start.X, extray + section.Start.Y, section.Size.X, section.Size.Y), Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0);

				// -- DRAW CURRENT LEVEL --
				var _level = Game1.Globals.Return_ObjectiveMapNameAnywhere((int)Game1.Globals.MainQuestObjective);

				// Frames every section named by the current objective, found or not, only while
				// OneSecondTimer is above 300. The bars sit 2 pixels outside the rectangle. For
				// Start (100,50) and Size 40x30, the top bar runs x 98–142 at y 48, the left bar
				// runs y 48–82 at x 98, the bottom bar sits at y 80 from x 100, and the right bar
				// sits at x 140 from y 50.
				foreach (MapSection section in Map_Sections)
				{
					if (section.Name == _level && Game1.OneSecondTimer > 300)
					{
						spriteBatch.Draw(Game1.square, new Vector2(-2, -2) + new Vector2(section.Start.X, section.Start.Y), new Rectangle(0, 0, section.Size.X + 4, 2), Color.Yellow, 0, new Vector2(0, 0), 1f, SpriteEffects.None, 0);
						spriteBatch.Draw(Game1.square, new Vector2(-2, -2) + new Vector2(section.Start.X, section.Start.Y), new Rectangle(0, 0, 2, section.Size.Y + 4), Color.Yellow, 0, new Vector2(0, 0), 1f, SpriteEffects.None, 0);

						spriteBatch.Draw(Game1.square, new Vector2(0, section.Size.Y) + new Vector2(section.Start.X, section.Start.Y), new Rectangle(0, 0, section.Size.X + 2, 2), Color.Yellow, 0, new Vector2(0, 0), 1f, SpriteEffects.None, 0);
						spriteBatch.Draw(Game1.square, new Vector2(section.Size.X, 0) + new Vector2(section.Start.X, section.Start.Y), new Rectangle(0, 0, 2, section.Size.Y + 2), Color.Yellow, 0, new Vector2(0, 0), 1f, SpriteEffects.None, 0);
					}
				}

				// Precise player position

				float pX = Game1.player.Position.X * 1f / (Game1.CurrentLevel.Width * 64);
				// pX and pY turn the player's X and Z position into a 0–1 fraction of the level,
				// taking each tile as 64 units. Z supplies the plan's vertical axis.
				float pY = Game1.player.Position.Z * 1f / (Game1.CurrentLevel.Height * 64);

				// The vulture boss level pins the marker at 52% across and 10% down its rectangle.
				// This test reads Game1.LevelName, while the rest of this block uses
				// CurrentLevel.Name.
				if (Game1.LevelName == "temple-vultureBoss.tmx")
				{
					pX = 0.52f;
					pY = 0.1f;
				}

				// Only the first section named after the current level gets the marker, because of
				// the break, so split levels map the fraction onto that first rectangle. For
				// example, morkla-1 at 0.5, 0.5 lands at 176 + 25 = 201 and 217 + 60.5 = 277.5. A
				// level with no section draws no marker.
				foreach (MapSection mapSection in Map_Sections)
				{
					if (mapSection.Name == Game1.CurrentLevel.Name)
					{
						float pAlpha = 0.5f;
						if (Game1.OneSecondTimer > 300)
							pAlpha = 1;

						// Same two-layer marker as the overworld, but here the position stays
						// fractional rather than being snapped to whole pixels.
						spriteBatch.Draw(Game1.playersprite, new Vector2(mapSection.Start.X + mapSection.Size.X * pX, mapSection.Start.Y + mapSection.Size.Y * pY), new Rectangle(880, 0, 16, 16), Color.White * pAlpha, 0, new Vector2(8, 9), 1f, SpriteEffects.None, 0);
						spriteBatch.Draw(Game1.playersprite, new Vector2(mapSection.Start.X + mapSection.Size.X * pX, mapSection.Start.Y + mapSection.Size.Y * pY), new Rectangle(864, 0, 16, 16), Color.White, 0, new Vector2(8, 9), 1f, SpriteEffects.None, 0);
						break;
					}
				}
			}
		}
	}
}
