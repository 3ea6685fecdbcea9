/*
 * Checks the player profile and ranking files the full game keeps under GameThread.Storage, named
 * after the OS user as gamertag. One case finishes a game, reads the written files, and starts a
 * second game with keepProfiles so it loads them back. Others give the game a profile file that is
 * not XML, and sign the player out during a round; both show a notice.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace CardArcade6.Tests
{
    public class ProfileTests
    {
        /// <summary>
        /// The game's gamertag is the OS user name, which also names the profile's .sav file.
        /// </summary>
        static readonly string Player = Environment.UserName;

        [Fact]
        public void FullVersionCreatesAProfileSavesAFinishedGameAndReadsItBack()
        {
            GameThread.Play(game =>
            {
                game.Join();
                Assert.Equal(Player, game.Get<string>("currentGamertag"));
                Assert.Equal("creating  " + Player + "'s  profile...", game.Get<string>("stallingString"));
                // Save returns the game's live curPlayerSave, so this change goes into what the
                // game saves.
                game.Save.cardback = 5;
                game.PlayArcadeGameTo(60000);
                game.Until(() => game.Get<int>("progmode") == 0 && !game.Get<bool>("stallingForTime"));
            }, full: true);
            // The files are read after Play has disposed the game, and checked by substring in
            // their XML.
            string sav = File.ReadAllText(Path.Combine(GameThread.Storage, "CardArcade Profile Data", Player + ".sav"));
            Assert.Contains("<cardback>5</cardback>", sav);
            Assert.Contains("<int>60000</int>", File.ReadAllText(Path.Combine(GameThread.Storage, "CardArcade High Scores", "highscores.hs")));
            Assert.Contains("<int>60000</int>", File.ReadAllText(Path.Combine(GameThread.Storage, "CardArcade Network Ranking", "networkranking.hs")));

            // keepProfiles stops Play deleting the storage folder, so this second game loads the
            // files the first one wrote.
            GameThread.Play(game =>
            {
                game.Join();
                Assert.Equal(5, game.Save.cardback);
                Assert.Equal(60000, game.Get<Highscores>("hs").highScores[5]);
                Assert.Equal(Player, game.Get<Highscores>("hs").highscoresinit[5]);
                Assert.Equal(60000, game.Get<NetworkHighscores>("nhs").highScores[0]);
            }, full: true, keepProfiles: true);
        }

        [Fact]
        public void AProfileThatIsNotXmlIsWipedWithANotice()
        {
            string folder = Path.Combine(GameThread.Storage, "CardArcade Profile Data");
            GameThread.Play(game =>
            {
                // Play has just deleted the storage folder, so it is created again and the bad
                // file written before Join loads it.
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, Player + ".sav"), "not a profile");
                game.Join();
                Assert.Equal("profile load failed.", game.Notice[0]);
                // After the wipe the player has a new profile, timedifficulty 4, and the menus
                // still work.
                Assert.Equal(4, game.Save.timedifficulty);
                Assert.Equal(Player, game.Get<string>("currentGamertag"));
                game.Click("new game");
                Assert.True(game.Get<bool>("inModeMenu"));
            }, full: true);
        }

        [Fact]
        public void SigningOutDuringARoundReturnsToTheTitleWithANotice()
        {
            GameThread.Play(game =>
            {
                game.Join();
                game.StartArcade("Three Peaks");
                SignedInGamer.SignOut(PlayerIndex.One);
                // One frame after the sign-out is enough for the game to return to the title,
                // unjoin the player and post the notice.
                game.Frame();
                Assert.Equal(0, game.Get<int>("progmode"));
                Assert.Equal(0, game.Get<int>("p"));
                Assert.Equal("player signed out.", game.Notice[0]);
            }, full: true);
        }
    }
}
