/*
 * Builds a cutscene of a sleeping owl on a tree in front of four scrolling cloud layers, then runs
 * its waking conversation. Init creates the puppets, sets their draw depths, adds them to both
 * puppet collections and starts looping tweens for the head bob and the sleep Z's. If the main
 * quest objective is already at or past dark_meetOwl, the owl is shown awake instead. wakeOwl
 * starts a chain of callbacks: owl dialogue, a narrator aside, more dialogue, the boomerang gift,
 * a closing line, and endScene, which restores the HUD and controls and advances the objective.
 * Update scrolls the clouds.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
	public class CS_Owl : CutScene
	{
		Puppet clouds1;
		Puppet clouds2;
		Puppet clouds3;
		Puppet clouds4;
		Puppet clouds11;
		Puppet clouds22;
		Puppet clouds33;
		Puppet clouds44;
		Puppet owlBody;
		Puppet owlHead;
		Puppet treeBase;
		Puppet z1;
		Puppet z2;

		public CS_Owl ()
		{
			Init ();
		}
		public override void Init()
		{
			focusCam = false;
			focusCameraOnTarget (new Vector2 (128 * 5, 87 * 4), 0, null);

			//BG
			clouds1 = new Puppet ("clouds1", new Vector3 (-16 * 4, 0, 139*4));
			clouds2 = new Puppet ("clouds2", new Vector3 (-16 * 4, 0, 120*4));
			clouds3 = new Puppet ("clouds3", new Vector3 (-16 * 4, 0, 95*4+2));
			clouds4 = new Puppet ("clouds4", new Vector3 (-16 * 4, 0, 70*4));
			// Each second copy starts one scaled frame width to the right of its partner, less 128
			// of overlap. With a 320-wide frame that is -64 + 1280 - 128 = 1088.
			clouds11 = new Puppet ("clouds1", new Vector3 (clouds1.getPosition().X + (clouds1.FrameSize.X * 4) - 128, clouds1.getPosition().Y, clouds1.getPosition().Z));
			clouds22 = new Puppet ("clouds2", new Vector3 (clouds2.getPosition().X + (clouds2.FrameSize.X * 4) - 128, clouds2.getPosition().Y, clouds2.getPosition().Z));
			clouds33 = new Puppet ("clouds3", new Vector3 (clouds3.getPosition().X + (clouds3.FrameSize.X * 4) - 128, clouds3.getPosition().Y, clouds3.getPosition().Z));
			clouds44 = new Puppet ("clouds4", new Vector3 (clouds4.getPosition().X + (clouds4.FrameSize.X * 4) - 128, clouds4.getPosition().Y, clouds4.getPosition().Z));

			// zod adds 32 to the Z of the owl body, the owl head and the tree base.
			int zod = 8 * 4;
			owlBody = new Puppet("owlBody", new Vector3(120 * 4, 0, 11 * 4 + zod));
			owlHead = new Puppet("owlHead", new Vector3(111*4, 0, zod));
			z1 = new Puppet("sleepZ", new Vector3(200 * 4, 0, 4 * 24));
			z2 = new Puppet("sleepZ", new Vector3(200 * 4, 0, 4 * 24));
			treeBase = new Puppet("treeBase", new Vector3(75 * 4, 0, 40*4+zod));
			owlHead.play("sleep","none","none");
			// Each Zdepth is the negated Z plus a small bias, giving tree -190, body -65, and head
			// -20. Both Z's share the head's depth.
			treeBase.Zdepth = -treeBase.getPosition().Z+2;
			owlBody.Zdepth = -owlBody.getPosition().Z+11;
			owlHead.Zdepth = -owlHead.getPosition().Z + 12;
			z1.Zdepth = -owlHead.getPosition().Z + 12;
			z2.Zdepth = -owlHead.getPosition().Z + 12;

			// clouds1 and clouds11 get fixed depths. The other layers use negated Z plus a
			// fractional bias, and each copy gets 0.01 more than its partner, so every pair stays
			// distinct. For example, clouds2 is -478.1 and clouds22 is -478.09.
			clouds1.Zdepth = 5000;
			clouds2.Zdepth = -clouds2.getPosition().Z+1.9f;
			clouds3.Zdepth = -clouds3.getPosition().Z + 1.8f;
			clouds4.Zdepth = -clouds4.getPosition().Z + 1.7f;

			clouds11.Zdepth = 5001;
			clouds22.Zdepth = -clouds22.getPosition().Z+1.91f;
			clouds33.Zdepth = -clouds33.getPosition().Z + 1.81f;
			clouds44.Zdepth = -clouds44.getPosition().Z + 1.71f;

			// The same thirteen puppets go into both puppets and puppetList.
			puppets.AddRange (new List<Puppet>{z1,z2, clouds1, clouds2, clouds3, clouds4,clouds11, clouds22, clouds33, clouds44, owlBody, owlHead, treeBase});
			puppetList.AddRange (new List<Puppet> {z1, z2, clouds1, clouds2, clouds3, clouds4,clouds11, clouds22, clouds33, clouds44, owlBody, owlHead, treeBase
			});

			// The head's myY tweens to -15 over 3 and back, looping via Repeat(-1) and Reflect.
			tweener.Tween(owlHead, new { myY = -15 }, 3 ).Repeat(-1).Reflect();

			z1.Alpha = 0;
			z1.Scale = 2;
			// z1 starts invisible at scale 2 and rises toward myY 900 while fading in and growing.
			// A second tween on Scale alone runs on the same puppet at the same time.
			tweener.Tween(z1, new { myY = 900, Alpha = 8, Scale = 4 }, 6 ).Repeat(-1);
			tweener.Tween(z1, new { Scale = 1 }, 3).Reflect().Repeat(-1);
			z2.Alpha = 0;
			z2.Scale = 0;
			// z2 stays hidden at scale 0 until this 3-second timer fires. That offsets its cycle
			// by half of the 6-second rise.
			tweener.Timer (3).OnComplete (() => {
				tweener.Tween(z2, new { myY = 900, Alpha = 8, Scale = 4 }, 6 ).Repeat(-1);
				tweener.Tween(z2, new { Scale = 1 }, 3).Reflect().Repeat(-1);
			});

			// When the scene is rebuilt after the owl has been met, the sleeping state is replaced
			// by the awake pose.
			if (Game1.Globals.MainQuestObjective>=Globaler.MainGameObjective.dark_meetOwl) {
				placeOwlAwake ();
			}

		}
		public void wakeOwl()
		{
			// Does nothing once the objective is at or past dark_meetOwl, so the conversation
			// cannot be triggered again after it has been reached.
			if (Game1.Globals.MainQuestObjective<Globaler.MainGameObjective.dark_meetOwl) {
				owlHead.play ("awake", "blink", "none");
				owlHead.bounce (4.2f, 0.2f, 1);
				Game1.Camera.Shake (12, 0.95f);
				Game1.Gui.HideHud = true;

				z1.play ("hide", "none", "none");
				z2.play ("hide", "none", "none");
				Game1.playSoundCue ("blank124");

				Game1.Gui.HideHud = true;
				// Player input stays locked from here until endScene turns it back on.
				Game1.player.RemovePlayerControls = true;
				Game1.player.Direction=1;
				// After one second, the player is faced again and three owl lines are queued. The
				// last line hands control to kidsInterupt when it finishes.
				tweener.Timer (1).OnComplete (() => {
					Game1.player.Direction=1;
					Game1.Dialoger.AddLine("Great Owl: HoOoOoOo.......oOo?!", "", null);
					Game1.Dialoger.AddLine("Great Owl: What a dream. I must have dozed off waiting for the girl who made the wish.", "", null);
					Game1.Dialoger.AddLine("Great Owl: Oh, it's you! Did you awaken me? Good. I might have slept for another decade.",kidsInterupt);

				});
			}
		}
		/// <summary>
		/// Queues a narrator aside between the owl's lines. The third line calls backToStory to
		/// resume the owl's dialogue.
		/// </summary>
		public void kidsInterupt()
		{
			Game1.Narrator.AddLine ("Chrys: Pssst, hey sis. Remind you of anyone?", -1, "");
			Game1.Narrator.AddLine ("Lily: Teehee! Yeah!", -1, "");
			Game1.Narrator.AddLine ("Grandpa: ...", 12, backToStory);
		}
		/// <summary>
		/// The owl's long story is queued as one batch. Only the final line carries a callback,
		/// giveBoomerang, so the gift waits until every line has been shown.
		/// </summary>
		public void backToStory()
		{
			Game1.Dialoger.AddLine("Great Owl: Young one, your wish has brought our world great trouble, but fret not.", "", null);
			Game1.Dialoger.AddLine("Great Owl: Perhaps through you, the <A>Minotaur <A>King can finally be stopped for good.", "", null);
			Game1.Dialoger.AddLine("Great Owl: I was there, you know, where it all began. When the <A>Minotaur <A>King was a Prince of Blossom Kingdom!", "",null);
			Game1.Dialoger.AddLine("Great Owl: I was a much younger owl then, yet already wise enough to serve as Queen Camillia's counselor.", "",null);
			Game1.Dialoger.AddLine("Great Owl: Sweet and selfless, the kingdom loved her, but that only fueled her prince brother's envy.", "",null);
			Game1.Dialoger.AddLine("Great Owl: The jealous prince made a deal for power with an evil wizard, who promised him glory.", "",null);
			Game1.Dialoger.AddLine("Great Owl: But upon receiving his power, the prince's form changed to reflect his bullheadedness and anger!", "",null);
			Game1.Dialoger.AddLine("Great Owl: He amassed a great army that spread throughout the land like a darkness.", "",null);
			Game1.Dialoger.AddLine("Great Owl: Just as all hope seemed lost, an unlikely alliance banded together to fight back.", "", null);
			Game1.Dialoger.AddLine("Great Owl: This army of elves, humans, and trolls took the <A>Minotaur <A>King's forces by surprise, and won.", "", null);
			Game1.Dialoger.AddLine("Great Owl: Defeated, the <A>Minotaur <A>King retreated into a mysterious labyrinth of ancient origin.", "", null);
			Game1.Dialoger.AddLine("Great Owl: A key was made and broken apart to make sure none would ever leave or enter.", "",null);
			Game1.Dialoger.AddLine("Great Owl: There he remained, waiting for a sibling to repeat his wish - never to see their sibling again.", "", null);
			Game1.Dialoger.AddLine("Great Owl: You are one key piece away, Wishmaker. Seek the great mansion in these lands." , "",null);
			Game1.Dialoger.AddLine("Great Owl: Oh, and take this tried-and-true weapon used by heroes of old.", giveBoomerang);
		}
		/// <summary>
		/// Shows the awake pose with no dialogue and no change to the HUD or controls. Init calls
		/// it when the owl has already been met.
		/// </summary>
		public void placeOwlAwake()
		{
			z1.play ("hide", "none", "none");
			z2.play ("hide", "none", "none");
			owlHead.play ("blink", "none", "none");
		}
		/// <summary>
		/// Grants the boomerang, then waits 3 seconds before queuing the final line.
		/// </summary>
		public void giveBoomerang()
		{
			Game1.player.GiveItem (EquipableItem.ItemList.Boomerang, true);
			tweener.Timer (3).OnComplete (talkMore);
		}
		public void talkMore()
		{
			Game1.Dialoger.AddLine("Owl: Good luck on your quest.", endScene);
		}
		/// <summary>
		/// Undoes the HUD and control lock set in wakeOwl, shows the map-updated ticker and moves
		/// the objective to dark_enterDungeon.
		/// </summary>
		public void endScene()
		{
			Game1.Gui.HideHud = false;
			Game1.player.RemovePlayerControls = false;
			Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.MapUpdated);
			Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.dark_enterDungeon;
		}
		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);
			clouds1.myX -= 0.5f;
			// Each layer drifts left at its own speed per update (0.5, 0.3, 0.1, 0.05) for
			// parallax. Once it is a full scaled frame past the left edge it jumps to its copy's
			// spacing right of its partner. With a frame 320 wide, that happens below -1280.
			if (clouds1.myX < -clouds1.FrameSize.X * 4)
			{
				clouds1.myX = clouds11.myX + (clouds1.FrameSize.X * 4) - 128;
			}
			clouds2.myX -= 0.30f;
			if (clouds2.myX < -clouds2.FrameSize.X * 4)
			{
				clouds2.myX = clouds22.myX + (clouds2.FrameSize.X * 4) - 128;
			}

			clouds3.myX -= 0.10f;
			if (clouds3.myX < -clouds3.FrameSize.X * 4)
			{
				clouds3.myX = clouds33.myX + (clouds3.FrameSize.X * 4) - 128;
			}

			clouds4.myX -= 0.05f;
			if (clouds4.myX < -clouds4.FrameSize.X * 4)
			{
				clouds4.myX = clouds44.myX + (clouds4.FrameSize.X * 4) - 128;
			}

			// Each copy moves at its partner's speed and wraps relative to that partner. The two
			// leapfrog so one of them always covers the screen.
			clouds11.myX -= 0.5f;
			if (clouds11.myX < -clouds11.FrameSize.X * 4)
			{
				clouds11.myX = clouds1.myX + (clouds11.FrameSize.X * 4) - 128;
			}
			clouds22.myX -= 0.30f;
			if (clouds22.myX < -clouds22.FrameSize.X * 4)
			{
				clouds22.myX = clouds2.myX + (clouds22.FrameSize.X * 4) - 128;
			}

			clouds33.myX -= 0.10f;
			if (clouds33.myX < -clouds33.FrameSize.X * 4)
			{
				clouds33.myX = clouds3.myX + (clouds33.FrameSize.X * 4) - 128;
			}

			clouds44.myX -= 0.05f;
			if (clouds44.myX < -clouds44.FrameSize.X * 4)
			{
				clouds44.myX = clouds4.myX + (clouds44.FrameSize.X * 4) - 128;
			}
		}
	}
}
