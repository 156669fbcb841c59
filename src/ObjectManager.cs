namespace BlossomTales2
{
    public static class ObjectManager
    {
        /// <summary>
        /// Collision grid ids that block the pirates who list them. Together they are the full-block
        /// set the other pirates (PirateRapier, PirateSlash) list as plain numbers.
        /// </summary>
        public enum Objects
        {
            CuttersGrass = 1,
            Box = 17,
            Urn = 19,
            TreeRound = 21,
            Stump = 22,
            MiniTree = 25,
            MiniTree_Snow = 26,
            MiniTree_Autumn = 27,
            Sunflower = 31,
            Cutters_Wood = 37,
            Crate = 40,
        }
    }
}
