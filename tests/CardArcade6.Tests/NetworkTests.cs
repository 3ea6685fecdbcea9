/*
 * Tests the network ranking exchange, with the test playing a second console in the same process
 * through the XNA net API. Every packet carries a table, an entry, a score and a name, and a -1 -1
 * -1 "recv" packet ends a batch. The game hosts in one case and joins in another; either way it
 * sends its non-empty entries and merges the other side's after checking them. These cases run the
 * full version, and the test thread polls with Thread.Sleep while the game's ranking thread works,
 * with TestGame.Dispose setting p to 0 to idle it. The last case calls UpdateNetworkRanking
 * directly to check its sorting, same-name replacing and the full-table limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Xunit;

namespace CardArcade6.Tests
{
    public class NetworkTests
    {
        /// <summary>
        /// Writes the fields in the order Receive reads them; ReliableInOrder lets the end marker
        /// arrive only after the entries sent before it.
        /// </summary>
        static void Send(LocalNetworkGamer me, NetworkGamer to, int table, int entry, int score, string name)
        {
            PacketWriter writer = new PacketWriter();
            writer.Write(table);
            writer.Write(entry);
            writer.Write(score);
            writer.Write(name);
            me.SendData(writer, SendDataOptions.ReliableInOrder, to);
        }

        /// <summary>Adds each packet waiting for me as "table entry score name".</summary>
        static void Receive(LocalNetworkGamer me, List<string> received)
        {
            // One reader is refilled by each ReceiveData; the loop drains every waiting packet and
            // returns at once when none are waiting.
            PacketReader reader = new PacketReader();
            while (me.IsDataAvailable)
            {
                NetworkGamer sender;
                me.ReceiveData(reader, out sender);
                received.Add(reader.ReadInt32() + " " + reader.ReadInt32() + " " + reader.ReadInt32() + " " + reader.ReadString());
            }
        }

        [Fact]
        public void TheGameHostsAndSwapsRankingTablesWithAnotherConsole()
        {
            GameThread.Play(game =>
            {
                game.Join();
                NetworkHighscores nhs = game.Get<NetworkHighscores>("nhs");
                // One entry is seeded in table 0 so the game's outgoing batch has known content.
                nhs.highScores[0] = 12345;
                nhs.highscoresinit[0] = "HOST";
                nhs.numberOfEntries[0] = 1;
                game.StartArcade("Three Peaks");

                // The other console: find the game's session after its three searches, and join.
                AvailableNetworkSession open = null;
                // Up to 200 searches 20 ms apart, about 4 seconds, for a player-match session with
                // room for one local gamer.
                for (int i = 0; i < 200 && open == null; i++, Thread.Sleep(20))
                    open = NetworkSession.EndFind(NetworkSession.BeginFind(NetworkSessionType.PlayerMatch, 1, null, null, null)).FirstOrDefault();
                Assert.NotNull(open);
                NetworkSession other = NetworkSession.Join(open);
                LocalNetworkGamer me = other.LocalGamers[0];
                NetworkGamer host = other.RemoteGamers.Single();

                List<string> received = new List<string>();
                // Up to 500 polls 10 ms apart; the game must send only its seeded entry and then
                // the marker.
                for (int i = 0; i < 500 && !received.Contains("-1 -1 -1 recv"); i++, Thread.Sleep(10))
                    Receive(me, received);
                Assert.Equal(new[] { "0 0 12345 HOST", "-1 -1 -1 recv" }, received);

                // Of table 1's three entries only GUEST is kept: after the merge table 1 holds one
                // entry, so the 300000 and zero scores were refused.
                Send(me, host, 1, 0, 23456, "GUEST");
                Send(me, host, 1, 1, 300000, "HIGH");
                Send(me, host, 1, 2, 0, "ZERO");
                Send(me, host, 10, 0, 5000, "TABLE");
                Send(me, host, 6, 0, 34567, "GUEST");
                Send(me, host, -1, -1, -1, "recv");
                // Table 6 is sent after the table 1 packets in order, so once a challenge entry
                // appears the earlier packets have been handled too.
                for (int i = 0; i < 500 && nhs.numberOfChallengeEntries[1] == 0; i++) Thread.Sleep(10);
                other.Dispose();

                Assert.Equal(1, nhs.numberOfEntries[1]);
                // Table 1 of the network arrays starts at index 10000, and the table 6 entry lands
                // at index 10000 of the challenge array.
                Assert.Equal(23456, nhs.highScores[10000]);
                Assert.Equal("GUEST", nhs.highscoresinit[10000]);
                Assert.Equal(34567, nhs.challengeHighScores[10000]);
            }, full: true);
        }

        [Fact]
        public void TheGameJoinsAnotherConsolesSessionReceivesFirstThenSendsTheMergedTables()
        {
            GameThread.Play(game =>
            {
                game.Join();
                NetworkHighscores nhs = game.Get<NetworkHighscores>("nhs");
                nhs.highScores[0] = 12345;
                nhs.highscoresinit[0] = "OWN";
                nhs.numberOfEntries[0] = 1;

                // The other console hosts before the game's first search.
                NetworkSession other = NetworkSession.Create(NetworkSessionType.PlayerMatch, 1, 2, 0, new NetworkSessionProperties());
                // StartGame puts the session in play before the game's search finds it.
                other.StartGame();
                LocalNetworkGamer me = other.LocalGamers[0];
                game.StartArcade("Three Peaks");
                // Waits up to about 4 seconds for the game to join as the one remote gamer.
                for (int i = 0; i < 200 && other.RemoteGamers.Count == 0; i++) Thread.Sleep(20);
                NetworkGamer joined = other.RemoteGamers.Single();

                Send(me, joined, 1, 0, 23456, "HOST");
                Send(me, joined, 1, 1, 300000, "HIGH");
                Send(me, joined, 6, 0, 34567, "HOST");
                Send(me, joined, -1, -1, -1, "recv");
                // The next console's session, which it ends between the game's next search and join.
                NetworkSession gone = NetworkSession.Create(NetworkSessionType.PlayerMatch, 1, 2, 0, new NetworkSessionProperties());
                // The current search result is kept so the wait below can see the game begin a new
                // search.
                IAsyncResult search = game.Get<IAsyncResult>("networkSearch");

                // The game sends its merged tables, then leaves the session.
                for (int i = 0; i < 5000 && other.RemoteGamers.Count > 0; i++) Thread.Sleep(1);
                Assert.Empty(other.RemoteGamers);
                other.Dispose();

                // The join fails: the game does not go active (103) in its last, ended session.
                for (int i = 0; i < 500 && game.Get<IAsyncResult>("networkSearch") == search; i++) Thread.Sleep(1);
                // Ending this session after the new search began, but before the join, makes the
                // join fail.
                gone.Dispose();
                // Waits up to 500 ms while networkStatus stays 101; the short sleep after it gives
                // the game time to change status once more.
                for (int i = 0; i < 500 && game.Get<int>("networkStatus") == 101; i++) Thread.Sleep(1);
                Thread.Sleep(5);
                Assert.NotEqual(103, game.Get<int>("networkStatus"));
                // Setting p to 0 leaves the ranking thread idle before the tables are read.
                game.Set("p", 0);

                List<string> received = new List<string>();
                Receive(me, received);
                Assert.Equal(1, nhs.numberOfEntries[1]);
                Assert.Equal(1, nhs.numberOfChallengeEntries[1]);
                // The game's batch holds its own entry and the host's two accepted ones; HIGH with
                // 300000 was refused, as table 1's single entry also shows.
                Assert.Equal(new[] { "0 0 12345 OWN", "1 0 23456 HOST", "6 0 34567 HOST" }, received);
            }, full: true);
        }

        [Fact]
        public void AGameOverScoreJoinsTheNetworkTableAndABetterHowToPlayGameLeavesItThere()
        {
            GameThread.Play(game =>
            {
                game.Join();
                NetworkHighscores nhs = game.Get<NetworkHighscores>("nhs");
                string me = game.Get<string>("currentGamertag");
                // The arcade game ends with score 0, which still enters network table 0 under the
                // player's gamertag.
                game.PlayArcadeGameTo(0);
                game.Until(() => game.Get<int>("progmode") == 6);
                Assert.Equal(1, nhs.numberOfEntries[0]);
                Assert.Equal(me, nhs.highscoresinit[0]);

                // Join presses Start, so the title must be back and no longer stalling first.
                game.Until(() => game.Get<int>("progmode") == 0 && !game.Get<bool>("stallingForTime"));
                game.Join();
                game.NewGame("how to play", "Three Peaks");
                game.Until(() => game.Get<bool>("inScriptedDemo"));
                game.Press(Buttons.Start);
                // Start ends the scripted demo, and the round that follows is played without it.
                game.Until(() => game.Get<int>("progmode") == 3 && !game.Get<bool>("inScriptedDemo"));
                // 5000 beats the 0 already on the table, yet after a how-to-play round the table
                // keeps one entry with the old name.
                game.Set("score1", 5000);
                game.GiveUp();
                game.Until(() => game.Get<int>("progmode") == 0);
                Assert.Equal(1, nhs.numberOfEntries[0]);
                Assert.Equal(me, nhs.highscoresinit[0]);
            }, full: true);
        }

        [Fact]
        public void ReceivedScoresAreCheckedAndABetterOneReplacesTheSameName()
        {
            GameThread.Play(game =>
            {
                // UpdateNetworkRanking takes the table, whether it is a challenge table, the score
                // and the name; table 2 starts at index 20000.
                NetworkHighscores nhs = game.Get<NetworkHighscores>("nhs");
                game.Call("UpdateNetworkRanking", 2, false, 5000, "ANN");
                game.Call("UpdateNetworkRanking", 2, false, 9000, "BOB");
                game.Call("UpdateNetworkRanking", 2, false, 7000, "CAL");
                Assert.Equal(new[] { 9000, 7000, 5000 }, nhs.highScores.Skip(20000).Take(3));
                game.Call("UpdateNetworkRanking", 2, false, 1000, "DEE");
                // DEE 1000 is added last, ANN 8000 replaces ANN 5000 instead of adding a fifth
                // entry, and BOB 100 leaves BOB's 9000 in place, so four entries remain.
                game.Call("UpdateNetworkRanking", 2, false, 8000, "ANN");
                game.Call("UpdateNetworkRanking", 2, false, 100, "BOB");
                Assert.Equal(4, nhs.numberOfEntries[2]);
                Assert.Equal(new[] { 9000, 8000, 7000, 1000 }, nhs.highScores.Skip(20000).Take(4));
                Assert.Equal(new[] { "BOB", "ANN", "CAL", "DEE" }, nhs.highscoresinit.Skip(20000).Take(4));

                // A full challenge table keeps its 10000 entries: the last drops out, a lower score stays out.
                for (int i = 0; i < 10000; i++) { nhs.challengeHighScores[i] = 200000 - 10 * i; nhs.chighscoresinit[i] = "N" + i; }
                nhs.numberOfChallengeEntries[0] = 10000;
                // 150005 falls between index 4999 (150010) and 5000 (150000), so it goes in at
                // 5000 and the old last, 100010, drops off; index 9999 then holds the old 9998
                // value, 100020, and 100 stays out.
                game.Call("UpdateNetworkRanking", 0, true, 150005, "NEW");
                game.Call("UpdateNetworkRanking", 0, true, 100, "LOW");
                Assert.Equal(10000, nhs.numberOfChallengeEntries[0]);
                Assert.Equal("NEW", nhs.chighscoresinit[5000]);
                Assert.Equal(100020, nhs.challengeHighScores[9999]);
            });
        }
    }
}
