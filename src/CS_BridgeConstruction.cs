namespace BlossomTales2
{
    /// <summary>
    /// Bridge construction site on overworld-22x17. Once Betty is saved the bridge is finished;
    /// the SpawnDialogRect past it calls completed when the player crosses, which moves the quest
    /// on to the owl.
    /// </summary>
    public class CS_BridgeConstruction : CutScene
    {
        public CS_BridgeConstruction()
            : base()
        {
            Init();
        }

        public void completed()
        {
            if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_crossBridge)
            {
                Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.dark_headToOwl;
                Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.MapUpdated, 1);
            }
        }
    }
}
