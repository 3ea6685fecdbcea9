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
			try
			{
				using (Game1 game = new Game1 ())
				{
					game.Run ();
				}
			}
			catch (Exception e)
			{
				using (CrashDebugGame game = new CrashDebugGame (e))
				{
					game.Run ();
				}
			}
		}

        #endregion
    }
}
