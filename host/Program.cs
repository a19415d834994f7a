namespace Host
{
    /// <summary>
    /// Starts the game as a phone would: the scenes, the frames and the player's input.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] a_args)
        {
            return 0;
        }
    }
}
