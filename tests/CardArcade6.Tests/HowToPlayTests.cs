/*
 * Runs the scripted how-to-play demos and checks what each one leaves behind. That covers the
 * cards the demo placed and their scores, then the practice round that follows and the notice
 * shown when that round is given up.
 */
using System;
using System.Linq;
using Xunit;

namespace CardArcade6.Tests
{
    public class HowToPlayTests
    {
        /// <summary>Steps the demo until only its END step is left.</summary>
        static void RunScript(TestGame game)
        {
            // The END step is the index of element 15; waiting until scriptedDemoElementUpTo
            // reaches it, with 120000 and 50 passed to Until, lets a long demo finish.
            int end = Array.IndexOf(game.Get<int[]>("scriptedDemoElement"), 15);
            game.Until(() => game.Get<int>("scriptedDemoElementUpTo") == end, 120000, 50);
        }

        [Fact]
        public void FiveByFivePokerDemoPlacesItsPreparedCardsAndScoresTheirHands()
        {
            GameThread.Play(game =>
            {
                game.Join();
                game.NewGame("how to play", "5x5 Poker");
                game.Until(() => game.Get<bool>("inScriptedDemo"));
                RunScript(game);
                // Slots 0, 1, 7, 11, 8 and 18 hold the prepared cards 25, 17, 7, 28, 9 and 48.
                Assert.Equal(new[] { 25, 17, 7, 28, 9, 48 }, new[] { 0, 1, 7, 11, 8, 18 }.Select(s => game.Slots[s].whatCard()));
                int[] rows = game.Get<int[]>("pointvalue");
                int[] columns = Enumerable.Range(0, 5).Select(s => game.Slots[s].whatValue()).ToArray();
                Assert.Equal(new[] { 0, 6000, 0, 6000, 0 }, rows);
                Assert.Equal(new[] { 2000, 7000, 2000, 4000, 0 }, columns);
                // score1 is every row's points plus every column's value: 12000 + 15000 = 27000.
                Assert.Equal(rows.Sum() + columns.Sum(), game.Get<int>("score1"));

                // The practice round follows; in trial its end asks to purchase.
                game.Until(() => !game.Get<bool>("inScriptedDemo") && game.Get<int>("progmode") == 3);
                game.GiveUp();
                game.Until(() => game.Notice[0] != null);
                Assert.Equal("to enjoy this game in other modes,", game.Notice[0]);
            });
        }

        [Fact]
        public void ThreePeaksDemoHandsOverAPracticeRoundThatEndsWithItsNotice()
        {
            GameThread.Play(game =>
            {
                game.Join();
                game.NewGame("how to play", "Three Peaks");
                game.Until(() => game.Get<bool>("inScriptedDemo"));
                RunScript(game);
                Assert.True(game.Get<int>("score1") > 0);
                game.Until(() => !game.Get<bool>("inScriptedDemo"));
                Assert.Equal(3, game.Get<int>("progmode"));
                // The demo's own score is not carried over: the practice round starts at 0.
                Assert.Equal(0, game.Get<int>("score1"));
                game.GiveUp();
                game.Until(() => game.Notice[0] != null);
                Assert.Equal("now that you know how to play,", game.Notice[0]);
            });
        }
    }
}
