using System;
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
				try
				{
					game.Run ();
				}
				catch (Exception e)
				{
					// The crash screen runs as a game of its own with the exception.
					using (CrashDebugGame crash = new CrashDebugGame (e))
					{
						crash.Run ();
					}
				}
			}
		}

        #endregion
    }
}
