using CardArcade6;

namespace CardArcade6
{
	static class Program
	{
        #region Entry Point
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
		static void Main (string[] args)
		{
			// Disposing the game after Run returns releases its graphics device and loaded
			// content.
			using (Game1 game = new Game1 ())
			{
				game.Run ();
			}
		}

        #endregion
    }
}
