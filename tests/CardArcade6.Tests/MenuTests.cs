/*
 * Drives the real game through TestGame on GameThread, pressing pad buttons and clicking labelled
 * buttons frame by frame, then reads Game1's private fields by reflection to check the menus. Each
 * Play starts a new game that has stepped to its title screen. Without full: true the game runs in
 * trial mode, which the gating test relies on. The cases cover the title menu, starting arcade
 * Three Peaks, pad navigation, the pause menu and quitting.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace CardArcade6.Tests
{
    public class MenuTests
    {
        [Fact]
        public void StartJoinsPlayerOneAndShowsTheTrialTitleMenu()
        {
            GameThread.Play(game =>
            {
                game.Join();
                Assert.Equal(1, game.Get<int>("p"));
                Assert.Equal(PlayerIndex.One, game.Get<PlayerIndex>("curplayerindex"));
                // FindButton returns the highest placed index with a label, so matching i checks
                // that these five placed buttons hold indices 0 to 4 in this order.
                string[] labels = { "new game", "help & options", "goals & extras", "buy full game", "quit" };
                for (int i = 0; i < labels.Length; i++)
                    Assert.Equal(i, game.FindButton(labels[i]));
            });
        }

        [Fact]
        public void ArcadeThreePeaksStaysInPlayAndTheClockStartsOnTheFirstClick()
        {
            GameThread.Play(game =>
            {
                game.Join();
                game.StartArcade("Three Peaks");
                // Ten 20 ms frames are 200 ms of game time with no input, and the clock must still
                // be stopped.
                game.Frames(10);
                Assert.False(game.Get<bool>("inMenu"));
                Assert.False(game.Get<bool>("timeticking"));
                // ClickSlot puts the pointer 20 and 30 pixels inside slot 18's corner for a frame,
                // holds A for a frame, then releases it for one.
                game.ClickSlot(18);
                Assert.True(game.Get<bool>("timeticking"));
                // Sixty frames of 50 ms add 3000 ms of game time, so timeleft must have dropped
                // below its 180.
                game.Frames(60, 50);
                Assert.True(game.Get<int>("timeleft") < 180);
                Assert.False(game.Get<bool>("inMenu"));
            });
        }

        [Fact]
        public void TrialGatesFreePlayChallengeAndTheOtherArcadeGames()
        {
            GameThread.Play(game =>
            {
                game.Join();
                // Click asserts each button exists, so here the trial gating is in what a click
                // does: the mode menu and the game menu stay open and progmode stays 0.
                game.Click("new game");
                game.Click("free play mode");
                game.Click("challenge mode");
                Assert.True(game.Get<bool>("inModeMenu"));
                game.Click("arcade mode");
                Assert.True(game.Get<bool>("inGameMenu"));
                game.Click("5-On-3");
                game.Click("Form-11");
                Assert.True(game.Get<bool>("inGameMenu"));
                Assert.Equal(0, game.Get<int>("progmode"));
            });
        }

        [Fact]
        public void PadMovesBetweenTargetsClicksBacksOutAndDrawsFromStock()
        {
            GameThread.Play(game =>
            {
                game.Join();
                // The pointer starts on a title target; DPadRight jumps it to another target and
                // DPadLeft back, not by a fixed step.
                Assert.Equal(new Vector2(138, 251), game.Get<Vector2>("mousePosition"));
                game.Press(Buttons.DPadRight);
                Assert.Equal(new Vector2(228, 296), game.Get<Vector2>("mousePosition"));
                game.Press(Buttons.DPadLeft);
                Assert.Equal(new Vector2(138, 251), game.Get<Vector2>("mousePosition"));
                // A clicks what the pointer is on, here new game, which opens the mode menu; B
                // closes it again, leaving the title ready for StartArcade.
                game.Press(Buttons.A);
                Assert.True(game.Get<bool>("inModeMenu"));
                game.Press(Buttons.B);
                Assert.False(game.Get<bool>("inModeMenu"));
                game.StartArcade("Three Peaks");
                // The pile object is read before the press, so the draw must come off this same
                // object for the count to fall by one.
                McStockPile stock = game.Get<McStockPile>("stock");
                int before = stock.howMany();
                game.Press(Buttons.RightShoulder);
                Assert.Equal(before - 1, stock.howMany());
            });
        }

        [Fact]
        public void PauseMenuContinuesGivesUpAndQuitsToTitle()
        {
            GameThread.Play(game =>
            {
                game.Join();
                game.StartArcade("Three Peaks");
                game.Press(Buttons.Start);
                Assert.True(game.Get<bool>("inMenu"));
                game.Click("continue");
                Assert.False(game.Get<bool>("inMenu"));
                // Continue returns to progmode 3, the value StartArcade waits for as a round in
                // play.
                Assert.Equal(3, game.Get<int>("progmode"));
                game.Press(Buttons.Start);
                game.Click("give up");
                Assert.Equal(4, game.Get<int>("endround"));
                // The banner keeps two spaces on each side; TestGame.Condition trims them.
                Assert.Equal("  Gave up!  ", game.Get<string>("condition2"));
                // Until steps 20 ms frames and fails after 60000 ms of game time if round 2 is
                // never in play.
                game.Until(() => game.Get<int>("progmode") == 3 && game.Get<int>("round") == 2);
                game.Press(Buttons.Start);
                game.Click("quit game");
                Assert.Equal(0, game.Get<int>("progmode"));
                // Quitting to the title also unjoins the player, so p goes back to 0.
                Assert.Equal(0, game.Get<int>("p"));
            });
        }

        [Fact]
        public void QuittingEndsTheGameWithoutAnException()
        {
            GameThread.Play(game =>
            {
                game.Join();
                // The second click finds another button labelled quit, the higher-numbered menu
                // one first; one Tick lets the exit finish, and TestGame's OnExiting sets Exited.
                game.Click("quit");
                game.Click("quit");
                game.Tick();
                Assert.True(game.Exited);
            });
        }
    }
}
