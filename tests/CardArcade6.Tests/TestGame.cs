using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CardArcade6.Tests
{
    /// <summary>
    /// MonoGame keeps its graphics on the thread that first used it, so every test runs its game
    /// on this one thread. Profiles are written under a temporary folder.
    /// </summary>
    static class GameThread
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static GameThread()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "cardarcade6-tests-" + Environment.ProcessId));
            Thread thread = new Thread(() => { foreach (Action a in work.GetConsumingEnumerable()) a(); });
            thread.IsBackground = true;
            thread.Start();
        }

        public static void Run(Action test)
        {
            // MonoGame closes OpenAL when a game is disposed and does not open it again for the
            // next game in the same process; and it deletes a disposed game's GL context in the
            // next game's run loop, after SDL has closed that context's display, which crashes
            // GLX (TestGame frees its own context before that; this drops any other).
            Action reset = () =>
            {
                typeof(SoundEffect).Assembly.GetType("Microsoft.Xna.Framework.Audio.OpenALSoundController").GetMethod("EnsureInitialized").Invoke(null, null);
                ((System.Collections.IList)typeof(GraphicsDevice).GetField("_disposeContexts", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            };
            Exception failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() => { try { reset(); test(); } catch (Exception e) { failure = e; } finally { done.Set(); } });
                done.Wait();
            }
            if (failure != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
        }

        /// <summary>The stand-in storage device's folder.</summary>
        public static string Storage { get { return Path.Combine(Environment.GetEnvironmentVariable("XDG_DATA_HOME"), "CardArcade6"); } }

        /// <summary>Starts the real game, steps it to its title screen, runs the test and ends it.</summary>
        public static void Play(Action<TestGame> test, bool full = false, bool keepProfiles = false)
        {
            Run(() =>
            {
                if (!keepProfiles && Directory.Exists(Storage)) Directory.Delete(Storage, true);
                Guide.SetTrialMode(!full);
                using (TestGame game = new TestGame())
                {
                    game.RunOneFrame();
                    game.Frames(3);
                    test(game);
                }
            });
        }
    }

    /// <summary>The game driven frame by frame with a chosen clock, read and set by reflection.</summary>
    class TestGame : Game1
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        public double Time = 100000;

        public void Frame(double ms = 20)
        {
            Time += ms;
            GameTime gameTime = new GameTime(TimeSpan.FromMilliseconds(Time), TimeSpan.FromMilliseconds(ms));
            Update(gameTime);
            Draw(gameTime);
        }

        public void Frames(int count, double ms = 20)
        {
            for (int i = 0; i < count; i++) Frame(ms);
        }

        /// <summary>Steps until the condition holds, failing after the given game time.</summary>
        public void Until(Func<bool> condition, double ms = 60000, double step = 20)
        {
            for (double t = 0; !condition(); t += step)
            {
                Assert.True(t < ms, "condition not met in time");
                Frame(step);
            }
        }

        public T Get<T>(string field) { return (T)typeof(Game1).GetField(field, Any).GetValue(this); }

        public void Set(string field, object value) { typeof(Game1).GetField(field, Any).SetValue(this, value); }

        public object Call(string method, params object[] args)
        {
            MethodInfo m = typeof(Game1).GetMethods(Any).First(x => x.Name == method && x.GetParameters().Length == args.Length);
            return m.Invoke(this, args);
        }

        public bool Exited;

        protected override void OnExiting(object sender, ExitingEventArgs args)
        {
            Exited = true;
            base.OnExiting(sender, args);
        }

        public Savedata Save { get { return Get<Savedata>("curPlayerSave"); } }
        public string[] Notice { get { return Get<string[]>("notificationString"); } }

        /// <summary>Holds the stand-in pad's buttons for one frame, then releases them for one.</summary>
        public void Press(params Buttons[] buttons)
        {
            GamePad.Set(Vector2.Zero, Vector2.Zero, buttons);
            Frame();
            GamePad.Set(Vector2.Zero, Vector2.Zero);
            Frame();
        }

        /// <summary>The round-end banner once the round has ended.</summary>
        public string Condition { get { return Get<string>("condition2").Trim(); } }

        /// <summary>Puts the pointer there for a frame (menus enable what it is over), then presses A.</summary>
        public void ClickAt(float x, float y)
        {
            Set("mousePosition", new Vector2(x, y));
            Frame();
            Press(Buttons.A);
        }

        /// <summary>The placed button with that label, menu buttons (the higher numbers) first.</summary>
        public int FindButton(string label)
        {
            for (int i = MenuButtons.Length - 1; i >= 0; i--)
                if (MenuButtons[i].returnLabel() == label && MenuButtons[i].returnX() != -1) return i;
            return -1;
        }

        public void Click(string label)
        {
            int i = FindButton(label);
            Assert.True(i >= 0, "no button \"" + label + "\"");
            ClickButton(i);
        }

        public McCardSlot[] Slots { get { return Get<McCardSlot[]>("slot"); } }
        public McCardPile[] Piles { get { return Get<McCardPile[]>("pile"); } }
        public McButton[] MenuButtons { get { return Get<McButton[]>("button"); } }
        public int Score { get { return Get<int>("score1"); } }

        public void ClickSlot(int i)
        {
            ClickAt(Slots[i].returnX() + 20, Slots[i].returnY() + 30);
        }

        public void ClickButton(int i)
        {
            ClickAt(MenuButtons[i].returnX() + MenuButtons[i].returnWidth() / 2f, MenuButtons[i].returnY() + MenuButtons[i].returnHeight() / 2f);
        }

        /// <summary>From the title, joined: arcade mode, that game, until its round is in play.</summary>
        public void StartArcade(string game)
        {
            NewGame("arcade mode", game);
            Until(() => Get<int>("progmode") == 3);
        }

        /// <summary>Start joins player one on the title.</summary>
        public void Join()
        {
            Press(Buttons.Start);
            Until(() => !Get<bool>("stallingForTime"));
        }

        /// <summary>Pause menu, give up.</summary>
        public void GiveUp()
        {
            Press(Buttons.Start);
            Click("give up");
        }

        /// <summary>Arcade Three Peaks given up twice, the score set before the second: the game ends.</summary>
        public void PlayArcadeGameTo(int score)
        {
            StartArcade("Three Peaks");
            GiveUp();
            Until(() => Get<int>("progmode") == 3 && Get<int>("round") == 2);
            Set("score1", score);
            GiveUp();
        }

        /// <summary>From the title: new game, then the mode and the game or course.</summary>
        public void NewGame(string mode, string game)
        {
            Click("new game");
            Click(mode);
            Click(game);
        }

        protected override void Dispose(bool disposing)
        {
            // The ranking thread goes on after the game: leave it idle.
            Set("p", 0);
            GamePad.Set(Vector2.Zero, Vector2.Zero);
            Guide.SetTrialMode(true);
            while (Gamer.Remove(PlayerIndex.One) != null) { }
            // Frees this game's GL context, and with it its textures, while its display is open.
            GraphicsDevice.Dispose();
            typeof(GraphicsDevice).GetMethod("DisposeContexts", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            base.Dispose(disposing);
        }
    }
}
