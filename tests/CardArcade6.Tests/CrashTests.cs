/*
 * Checks that a card image missing at start-up lands the game on its crash screen. The test
 * renames c0.xnb and runs Program.Main on the game thread. A watcher thread reads the exception
 * that the crash screen holds, then presses Back through the stub pad so the run can return. The
 * finally block restores the file and the pad before the asserts run.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace CardArcade6.Tests
{
    public class CrashTests
    {
        [Fact]
        public void AContentFileMissingAtStartShowsTheCrashScreenWithTheMessage()
        {
            string card = Path.Combine(AppContext.BaseDirectory, "Content", "graphics", "c0.xnb");
            File.Move(card, card + ".away");
            Exception shown = null;
            // Watches the running game; once the crash screen is up, reads it and presses Back.
            Thread watcher = new Thread(() =>
            {
                PropertyInfo current = typeof(Game).GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Static);
                // Polls every 10 ms for at most 3000 tries, about 30 seconds; Back is pressed
                // after the loop whether or not a crash screen was seen.
                for (int i = 0; i < 3000 && shown == null; i++, Thread.Sleep(10))
                {
                    CrashDebugGame crash = current.GetValue(null) as CrashDebugGame;
                    if (crash != null)
                        shown = (Exception)typeof(CrashDebugGame).GetField("exception", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(crash);
                }
                GamePad.Set(Vector2.Zero, Vector2.Zero, Buttons.Back);
            });
            try
            {
                watcher.Start();
                GameThread.Run(() => typeof(Game1).Assembly.GetType("CardArcade6.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] }));
            }
            finally
            {
                watcher.Join();
                File.Move(card + ".away", card);
                GamePad.Set(Vector2.Zero, Vector2.Zero);
            }
            Assert.IsType<ContentLoadException>(shown);
            Assert.Contains("c0", shown.Message);
        }
    }
}
