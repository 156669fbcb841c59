namespace BlossomTales2
{
    /// <summary>
    /// What the title menu shows of one save slot, read from the head of its save file by
    /// Game1.LoadInitialValues and kept current by Game1.SaveStuff. The values stay text, as they
    /// are drawn; health and maxhealth must hold whole numbers.
    /// </summary>
    public class SaveSlotInfo
    {
        public bool exists;
        public string gold = "0";
        public string health = "0";
        public string maxhealth = "0";
        public string lastPlayed = "";
        public string timePlayed = "";
    }
}
