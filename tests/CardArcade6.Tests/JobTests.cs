/*
 * Plays the game's modes and menus end to end through TestGame: attract-mode demos, free play,
 * challenge and arcade rounds, high-score ranking, the option and extras menus, buying and the
 * trial switch, and goal unlocks. Tests wait on private fields by name with Until, set them with
 * Set to reach a case quickly, and click by button label or screen point.
 */
using System;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace CardArcade6.Tests
{
    public class JobTests
    {
        [Fact]
        public void AttractModePlaysTheNextGamesDemoAfterFiveIdleSeconds()
        {
            GameThread.Play(game =>
            {
                game.Frames(200);
                Assert.False(game.Get<bool>("inScriptedDemo"));
                // No demo has started after 200 frames. The first starts within the next wait with
                // gamemode 1 and returns to the title with scriptedDemoUpTo at 1; the next idle
                // wait plays gamemode 2's demo.
                game.Until(() => game.Get<bool>("inScriptedDemo"), 2000);
                Assert.Equal(1, game.Get<int>("gamemode"));
                game.Until(() => game.Get<int>("progmode") == 0, 120000, 50);
                Assert.Equal(1, game.Get<int>("scriptedDemoUpTo"));
                game.Until(() => game.Get<bool>("inScriptedDemo"), 6000);
                Assert.Equal(2, game.Get<int>("gamemode"));
            });
        }

        [Fact]
        public void FreePlayOffersNextRoundOrQuitAfterEachRound()
        {
            GameThread.Play(game =>
            {
                game.Join();
                game.NewGame("free play mode", "Three Peaks");
                game.Until(() => game.Get<int>("progmode") == 3);
                game.GiveUp();
                game.Until(() => game.Get<bool>("boxvisible"));
                // Point (270, 370) is the box's next-round choice; (398, 370) below is quit, which
                // leads back to the title.
                game.ClickAt(270, 370);
                game.Until(() => game.Get<int>("progmode") == 3);
                Assert.Equal(2, game.Get<int>("round"));
                game.GiveUp();
                game.Until(() => game.Get<bool>("boxvisible"));
                // Both rounds played are counted in roundsplayed[0].
                Assert.Equal(2, game.Save.roundsplayed[0]);
                game.ClickAt(398, 370);
                game.Until(() => game.Get<int>("progmode") == 0 && !game.Get<bool>("stallingForTime"));
                Assert.Equal(0, game.Get<int>("p"));
            }, full: true);
        }

        [Fact]
        public void ChallengePlaysTheCourseGamesInOrderAndRanksTheTotal()
        {
            GameThread.Play(game =>
            {
                game.Join();
                game.NewGame("challenge mode", "Variety");
                // The Variety course plays gamemodes 4, 5 and 1 as rounds 1 to 3; each round is
                // given up as soon as it is reached.
                int[] games = { 4, 5, 1 };
                for (int round = 1; round <= 3; round++)
                {
                    game.Until(() => game.Get<int>("progmode") == 3 && game.Get<int>("round") == round);
                    Assert.Equal(games[round - 1], game.Get<int>("gamemode"));
                    // Score 60000 is set just before the last give-up, and exactly that value
                    // lands in the challenge table.
                    if (round == 3) game.Set("score1", 60000);
                    game.GiveUp();
                }
                game.Until(() => game.Get<int>("progmode") == 6);
                // Index 25, that is 20 + 5, of challengeHighScores holds the ranked total.
                Assert.Equal(60000, game.Get<Highscores>("hs").challengeHighScores[20 + 5]);
            }, full: true);
        }

        [Fact]
        public void RoundsEndWhenTimeIsUpAndTheBonusRoundNeedsTheThreshold()
        {
            GameThread.Play(game =>
            {
                game.Join();
                game.StartArcade("Three Peaks");
                // With timeleft at 2, the round ends on time after a click at (600, 20) and 150
                // frames.
                game.Set("timeleft", 2);
                game.ClickAt(600, 20);
                game.Frames(150);
                Assert.Equal("Time is up!", game.Condition);
                game.Until(() => game.Get<int>("progmode") == 3 && game.Get<int>("round") == 2);
                // A score of exactly bonusset is enough for the game to go on to round 3.
                game.Set("score1", game.Save.bonusset);
                game.GiveUp();
                game.Until(() => game.Get<int>("progmode") == 3 && game.Get<int>("round") == 3);
            });
        }

        [Fact]
        public void GameOverRanksTheScoreShowsTheRankingThenTheTitle()
        {
            GameThread.Play(game =>
            {
                game.Join();
                game.PlayArcadeGameTo(60000);
                game.Until(() => game.Get<int>("progmode") == 6);
                // 60000 ranks at index 5, between 62500 at index 4 and 59000 at index 6.
                Assert.Equal(5, game.Get<int>("myrank"));
                Assert.Equal(60000, game.Get<Highscores>("hs").highScores[5]);
                Assert.Equal(62500, game.Get<Highscores>("hs").highScores[4]);
                Assert.Equal(59000, game.Get<Highscores>("hs").highScores[6]);
                game.Until(() => game.Get<int>("progmode") == 0);
                Assert.Equal(0, game.Get<int>("p"));
            });
        }

        [Fact]
        public void HelpAndOptionsButtonsChangeTheirSettings()
        {
            GameThread.Play(game =>
            {
                game.Join();
                Savedata save = game.Save;
                game.Click("help & options");
                game.Click("game options");
                // Time difficulty 8 wraps to 1 on the next click.
                save.timedifficulty = 8;
                game.Click("time difficulty");
                Assert.Equal(1, save.timedifficulty);
                // Two clicks on bonus score land on 70000.
                game.Click("bonus score");
                game.Click("bonus score");
                Assert.Equal(70000, save.bonusset);
                game.Click("timer");
                // One click each on timer and ranking opt-out leaves both flags false.
                game.Click("network ranking opt-out");
                Assert.False(save.timerset || save.IRmode);
                game.Click("back");
                game.Click("graphic options");
                // Card back 7 wraps to 0, while cards and backgrounds turn hi-res cards on and
                // backgrounds off.
                save.cardback = 7;
                game.Click("cards");
                game.Click("card backs");
                game.Click("backgrounds");
                Assert.True(save.useHiResCards);
                Assert.Equal(0, save.cardback);
                Assert.False(save.useBackgrounds);
                game.Click("back");
                game.Click("audio options");
                // The first click sets volume 0 and the next steps it to 0.1, compared to 3
                // decimal places because it is a float.
                game.Click("sound volume");
                Assert.Equal(0f, save.soundVolume);
                game.Click("sound volume");
                Assert.Equal(0.1f, save.soundVolume, 3);
                game.Click("back");
                game.Click("control options");
                game.Click("d-pad (digital)");
                game.Click("left stick");
                game.Click("right stick");
                // After the three control clicks, only the right stick is on.
                Assert.False(save.altInputDigital || save.altInputLStick);
                Assert.True(save.altInputRStick);
                // Stock button 63 goes to 60 on a click.
                save.shortcutButton = 63;
                game.Click("stock button");
                Assert.Equal(60, save.shortcutButton);
                game.Click("back");
                game.Click("how to play (text only)");
                // Choosing 21 opens menu 22, and B goes back to menu 16.
                game.Click("21");
                Assert.Equal(22, game.Get<int>("whichMenu"));
                game.Press(Microsoft.Xna.Framework.Input.Buttons.B);
                Assert.Equal(16, game.Get<int>("whichMenu"));
            });
        }

        [Fact]
        public void GoalsAndExtrasPagesTurnAndTheNetworkViewMoves()
        {
            GameThread.Play(game =>
            {
                game.Join();
                NetworkHighscores nhs = game.Get<NetworkHighscores>("nhs");
                // Fakes 100 network entries with the current gamertag at entry 50, so the me
                // button has a place to jump to.
                nhs.numberOfEntries[0] = 100;
                nhs.highscoresinit[50] = game.Get<string>("currentGamertag");
                game.Click("goals & extras");
                game.Click("goal board");
                // Prev from gamemode 1 wraps to 6, and exit puts gamemode back to 1.
                game.Click("prev");
                Assert.Equal(6, game.Get<int>("gamemode"));
                game.Click("exit");
                Assert.Equal(1, game.Get<int>("gamemode"));
                game.Click("statistics");
                game.Click("next");
                Assert.Equal(2, game.Get<int>("gamemode"));
                game.Click("exit");
                game.Click("local ranking");
                // Two prevs in local ranking reach gamemode 5 with challengemode on; next in
                // network ranking then gives 1 with it off.
                game.Click("prev");
                game.Click("prev");
                Assert.Equal(5, game.Get<int>("gamemode"));
                Assert.True(game.Get<bool>("challengemode"));
                game.Click("exit");
                game.Click("network ranking");
                game.Click("next");
                Assert.Equal(1, game.Get<int>("gamemode"));
                Assert.False(game.Get<bool>("challengemode"));
                // Each down moves the network view by 20 (0 to 40); top goes to 0, and me goes to
                // 40, the page holding entry 50.
                game.Click("down");
                game.Click("down");
                Assert.Equal(40, game.Get<int>("networkRankingAt"));
                game.Click("top");
                Assert.Equal(0, game.Get<int>("networkRankingAt"));
                game.Click("me");
                Assert.Equal(40, game.Get<int>("networkRankingAt"));
                game.Click("exit");
                game.Click("credits");
                Assert.Equal(34, game.Get<int>("whichMenu"));
                game.Click("back");
                Assert.Equal(17, game.Get<int>("whichMenu"));
            }, full: true);
        }

        [Fact]
        public void BuyingLeavesTheGameUnpaidWithItsNotice()
        {
            GameThread.Play(game =>
            {
                game.Join();
                game.Click("buy full game");
                // With no one signed in, the purchase is refused with this notice; clearing
                // notificationString lets the second attempt's notice be checked fresh.
                Assert.Equal("your profile is not signed into xbox live.", game.Notice[0]);
                game.Set("notificationString", new[] { "", "" });
                // Quit opens the how-about-some-more menu, which has its own buy button.
                game.Click("quit");
                Assert.Equal("how about some more?", game.Get<string>("menuTitle"));
                game.Click("buy full game");
                Assert.Equal("your profile is not signed into xbox live.", game.Notice[0]);
                // A few frames later the game is still in trial and has not exited.
                game.Frames(5);
                Assert.True(game.Get<bool>("trialMode"));
                Assert.False(game.Exited);
            });
        }

        [Fact]
        public void SwitchingToFullAndBackShowsTheirNoticesAndLayouts()
        {
            GameThread.Play(game =>
            {
                game.Join();
                // Leaving trial through the stub shows the thanks notice on the next frame. Once
                // stalling ends, quit sits at button 3 with no buy button; back in trial, quit
                // moves to 4.
                Guide.SetTrialMode(false);
                game.Frame();
                Assert.Equal("thanks for your purchase!", game.Notice[0]);
                game.Until(() => !game.Get<bool>("stallingForTime"));
                Assert.Equal(3, game.FindButton("quit"));
                Assert.Equal(-1, game.FindButton("buy full game"));
                Guide.SetTrialMode(true);
                game.Frame();
                Assert.Equal("to xbox live.  entering trial mode.", game.Notice[1]);
                Assert.Equal(4, game.FindButton("quit"));
            });
        }

        [Fact]
        public void ARunOfFifteenInThreePeaksUnlocksItsGoalOnce()
        {
            GameThread.Play(game =>
            {
                game.Join();
                game.StartArcade("Three Peaks");
                McCardSlot[] slot = game.Slots;
                // Tableau slots in click order. They get ranks 1 to 12 and then cards 13, 14 and
                // 15 (ranks 0, 1 and 2 of suit 1), so each card is one rank above the last,
                // starting from waste card 0.
                int[] run = { 0, 1, 2, 3, 10, 11, 12, 13, 20, 21, 22, 23, 4, 5, 6 };
                // Every other tableau slot is emptied except slot 9, which keeps card 40.
                for (int i = 0; i < 30; i++) slot[i].newCard(i == 9 ? 40 : -1);
                for (int i = 0; i < 15; i++) { slot[run[i]].newCard((i + 1) % 13 + (i >= 12 ? 13 : 0)); slot[run[i]].faceUp(); }
                slot[30].newCard(0);
                for (int i = 0; i < 14; i++) game.ClickSlot(run[i]);
                // Fourteen takes leave goal 1 locked; the fifteenth unlocks it with a notice.
                Assert.False(game.Save.goalsUnlocked[1]);
                game.ClickSlot(run[14]);
                Assert.True(game.Save.goalsUnlocked[1]);
                Assert.EndsWith("goal unlocked!", game.Notice[0]);
                game.Set("notificationString", new[] { "", "" });
                // Setting currun to 14 and taking a fitting card (16, rank 3 on waste rank 2)
                // makes another run of fifteen. The notice stays empty because the goal is already
                // unlocked.
                game.Set("currun", 14);
                slot[7].newCard(16);
                slot[7].faceUp();
                game.ClickSlot(7);
                Assert.Equal("", game.Notice[0]);
            });
        }
    }
}
