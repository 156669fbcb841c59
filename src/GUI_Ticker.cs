/*
 * Shows a sliding notification row for an item and an amount: it slides in from the left while
 * fading in, holds, then slides out and fades. The constructor starts the entrance tweens, and
 * Update must run every frame to advance them, count the hold time and launch the exit. stage is 0
 * while entering, 1 while holding and 2 while leaving. MoveDown and MoveUp shift the row by 56
 * pixels, and Update eases that shift into yPosition.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class GUI_Ticker
    {
        private Tweener tweener = new Tweener();
        public EquipableItem.IngredientList thing = EquipableItem.IngredientList.Empty;
        public int amount;
        public float yPosition;
        public float yOffset;
        public float xOffset;

        public int extraWidth;
        public int timer;
        public int stage;
        public float alpha;

        public GUI_Ticker(EquipableItem.IngredientList thingg, int amountt)
        {
            thing = thingg;
            amount = amountt;
            xOffset = -200;
            // The slide-in stops at x -8, or at 0 for value 0 and for GoldCoin.
            int tarPos = -8;
            if (thing == 0 || thing == EquipableItem.IngredientList.GoldCoin)
                tarPos = 0;
            if (thing == EquipableItem.IngredientList.Crab || thing == EquipableItem.IngredientList.FrogStatue || thing == EquipableItem.IngredientList.BunnyStatue || thing == EquipableItem.IngredientList.ChipmunkStatue || thing == EquipableItem.IngredientList.LizardStatue)
                extraWidth = 16;
            else if (thing == EquipableItem.IngredientList.Snailshell || thing == EquipableItem.IngredientList.Clam || thing == EquipableItem.IngredientList.Starfish || thing == EquipableItem.IngredientList.Guts || thing == EquipableItem.IngredientList.Fish1 || thing == EquipableItem.IngredientList.Fish2 || thing == EquipableItem.IngredientList.Fish3 || thing == EquipableItem.IngredientList.Fish6 || thing == EquipableItem.IngredientList.Fishbones || thing == EquipableItem.IngredientList.MoonFlower || thing == EquipableItem.IngredientList.HoneycombOLD)
                extraWidth = 8;

            // stage becomes 1 only when this slide-in completes, so the hold timer cannot start
            // earlier.
            tweener.Tween(this, new { xOffset = tarPos }, 0.4f).Ease(Ease.SineInOut).OnComplete(() => { stage = 1; });
            tweener.Tween(this, new { alpha = 1 }, 0.2f).Ease(Ease.SineInOut);
        }

        public void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            if (stage == 1)
            {
                // Time counts only once the vertical shift has nearly settled, so a row that is
                // still moving does not expire mid-move.
                if (((int)yOffset) == 0)
                {
                    timer += gameTime.ElapsedGameTime.Milliseconds;
                }

                // After 2500 ms the exit starts. Setting stage to 2 stops this branch from
                // starting the tweens again, and the fade waits 0.2 s before it begins.
                if (timer >= 2500)
                {
                    stage = 2;
                    tweener.Tween(this, new { xOffset = -301 }, 0.5f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { alpha = 0 }, 0.2f, 0.2f).Ease(Ease.SineInOut);
                }
            }

            if (yOffset != 0)
            {
                // Each frame yOffset loses 30% of what is left, and that part moves into
                // yPosition. For example, 56 becomes 39.2, so yPosition gains 16.8.
                float offy1 = yOffset;
                yOffset = MathHelper.Lerp(yOffset, 0, 0.3f);
                float offy2 = offy1 - yOffset;
                yPosition += offy2;
            }

            if (thing == EquipableItem.IngredientList.GoldCoin)
            {
                // For gold, the shown amount follows the player's live gold minus SubtractGold
                // instead of the value it was built with.
                amount = Game1.player.Gold - Game1.Gui.SubtractGold;
            }
        }
        internal void MoveDown()
        {
            yOffset += 56;
        }

        internal void MoveUp()
        {
            yOffset -= 56;
        }
    }
}
