namespace BlossomTales2
{
    public static class Enums
    {
        /// <summary>
        /// Player.Direction values.
        /// </summary>
        public enum Direction
        {
            Up = 1,
            Right,
            Down,
            Left,
        }

        /// <summary>
        /// Easing kinds. CS_Tournament passes CircIn as scaleThis's repeat count, where its 0 means
        /// no repeat.
        /// </summary>
        public enum Easing
        {
            CircIn,
        }
    }
}
