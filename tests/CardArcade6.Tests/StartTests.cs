/*
 * Checks the game right after Play's startup frames, before anyone joins: content loaded, title
 * shown with new game as button 0, appearance time recorded.
 */
using System;
using Xunit;

namespace CardArcade6.Tests
{
    public class StartTests
    {
        [Fact]
        public void GameLoadsItsContentAndShowsTheTitle()
        {
            GameThread.Play(game =>
            {
                Assert.True(game.Get<bool>("contentLoaded"));
                Assert.Equal(0, game.Get<int>("progmode"));
                Assert.Equal(0, game.FindButton("new game"));
                Assert.NotEqual(0d, game.Get<double>("titleScreenTimeAppeared"));
            });
        }
    }
}
