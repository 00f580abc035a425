namespace Robot
{
    /// <summary>
    /// The main class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // Disposing the game on exit frees its graphics device and content.
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
