/*
 * Gathers several Game1 helpers that work on the class's shared fields: reading a thumbstick as
 * one of eight directions, highlighting playable cards in three game modes, filling the goal
 * tables and unlocking goals, handling sign-out, trading high scores over a two-player network
 * session, and drawing an advertisement screen. The network part is a state machine on
 * networkStatus (idle, searching, hosting, active). networkThreadUpdate is an endless polling loop
 * that pumps the session and calls NetworkUpdate, while the find callback and the session events
 * move the state. Every session teardown disposes the session and calls StartNetwork, which
 * returns everything to idle. Inside an active session the host sends its score tables first, then
 * a marker hands sending over to the joiner.
 */
using System;
using System.Threading;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;

namespace CardArcade6
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Returns 0 for up, 1 for down, 2 for left, 3 for right, 4 for up-left, 5 for up-right, 6
        /// for down-left, 7 for down-right, and -1 when the stick is inside the 0.35 dead zone. A
        /// cardinal direction is chosen when one axis passes 0.35 and the other stays within 0.48
        /// times it. For example (0.5, 0.1) gives 3, (0.5, 0.4) gives 5 and (0.2, 0.2) gives -1.
        /// </summary>
        private Int32 AnalogDirection(PlayerIndex player, Boolean LeftStick)
        {
            Vector2 stickpos = Vector2.Zero;
            // Stick Y is positive when pushed up, so the checks for Y > 0.35 below mean up.
            if (LeftStick) stickpos = GamePad.GetState(player).ThumbSticks.Left;
            else stickpos = GamePad.GetState(player).ThumbSticks.Right;

            Int32 dir = -1;

            // The four cardinal wedges cannot overlap, because a point would have to satisfy both
            // X < 0.48Y and Y < 0.48X. At most one of these four blocks sets dir.
            if (stickpos.X > 0.35f && stickpos.Y > stickpos.X * -0.48f && stickpos.Y < stickpos.X * 0.48f)
            {
                dir = 3;
            }

            if (stickpos.X < -0.35f && stickpos.Y > stickpos.X * 0.48f && stickpos.Y < stickpos.X * -0.48f)
            {
                dir = 2;
            }

            if (stickpos.Y > 0.35f && stickpos.X > stickpos.Y * -0.48f && stickpos.X < stickpos.Y * 0.48f)
            {
                dir = 0;
            }

            if (stickpos.Y < -0.35f && stickpos.X > stickpos.Y * 0.48f && stickpos.X < stickpos.Y * -0.48f)
            {
                dir = 1;
            }

            // The diagonals are tested only when no cardinal wedge matched, so they take whatever
            // lies past 0.35 on either axis but outside the narrow wedges. For example (-0.4,
            // -0.3) is too far off-axis for left, so it becomes 6.
            if (dir == -1)
            {
                if (stickpos.X < -0.35f && stickpos.Y < 0) dir = 6;
            }

            if (dir == -1)
            {
                if (stickpos.Y < -0.35f && stickpos.X < 0) dir = 6;
            }

            if (dir == -1)
            {
                if (stickpos.X > 0.35f && stickpos.Y < 0) dir = 7;
            }

            if (dir == -1)
            {
                if (stickpos.Y < -0.35f && stickpos.X > 0) dir = 7;
            }

            if (dir == -1)
            {
                if (stickpos.X > 0.35f && stickpos.Y > 0) dir = 5;
            }

            if (dir == -1)
            {
                if (stickpos.Y > 0.35f && stickpos.X > 0) dir = 5;
            }

            if (dir == -1)
            {
                if (stickpos.X < -0.35f && stickpos.Y > 0) dir = 4;
            }

            if (dir == -1)
            {
                if (stickpos.Y > 0.35f && stickpos.X < 0) dir = 4;
            }

            return dir;
        }
        /// <summary>
        /// Recomputes the highlight on every slot and on the stock for the current gamemode (1, 2
        /// or 5). It then clears all of them unless progmode is 3, so hints only survive in that
        /// program mode.
        /// </summary>
        private void RecommendMoves()
        {
            Boolean nomoves = true;

            // Slots 0–29 are the tableau and slot 30 is the discard. A face-up (not flipped),
            // non-empty card is highlighted when its rank is one above or below the discard's
            // rank, with 12 and 0 counting as neighbours. For example, a discard of rank 12
            // highlights ranks 11 and 0.
            if (gamemode == 1)
            {
                //highlight ALL tableau cards connected to discard
                for (Int32 i = 0; i < 30; i++)
                {
                    if (slot[i].isEmpty() == false && slot[i].isFlipped() == false)
                    {
                        if (slot[i].whatRank() == slot[30].whatRank() + 1 || slot[i].whatRank() == slot[30].whatRank() - 1 || (slot[i].whatRank() == 12 && slot[30].whatRank() == 0) || (slot[i].whatRank() == 0 && slot[30].whatRank() == 12))
                        {
                            slot[i].recommend();
                            nomoves = false;
                        }
                        else slot[i].derecommend();
                    }
                    else slot[i].derecommend();
                }

                //if no cards in tableau match, highlight stock
                if (nomoves) stock.recommend();
                else stock.derecommend();
            }

            if (gamemode == 2)
            {
                // Clears slots 0–7 first, so the highlights from the previous call never linger
                // whichever branch runs below.
                for (Int32 i = 0; i < 8; i++) slot[i].derecommend();

                Int32 foundSelected = -1;
                // Finds the selected card among slots 3–7. If several are selected, the highest
                // index wins.
                for (Int32 i = 3; i < 8; i++)
                {
                    if (slot[i].isSelected()) foundSelected = i;
                }

                // With nothing selected, each card in slots 3–7 is highlighted when it shares a
                // suit or rank with any of slots 0–2, or when one of those slots is empty
                // (whatCard -1).
                if (foundSelected == -1)
                {
                    for (Int32 i = 3; i < 8; i++)
                    {
                        if (slot[i].whatCard() != -1)
                        {
                            for (Int32 j = 0; j < 3; j++)
                            {
                                if (slot[i].whatSuit() == slot[j].whatSuit() || slot[i].whatRank() == slot[j].whatRank() || slot[j].whatCard() == -1) slot[i].recommend();
                            }
                        }
                    }
                }
                else
                {
                    // With a card selected, the targets in slots 0–2 that it can go onto are
                    // highlighted instead, using the same suit, rank or empty rule.
                    for (Int32 j = 0; j < 3; j++)
                    {
                        if (slot[foundSelected].whatSuit() == slot[j].whatSuit() || slot[foundSelected].whatRank() == slot[j].whatRank() || slot[j].whatCard() == -1) slot[j].recommend();
                    }
                }
            }

            if (gamemode == 5)
            {
                //convert card rank to score
                Int32[] card = new Int32[23];
                Int32 cardnum = 0;
                Int32[] cardselected = new Int32[23];
                Int32 cardssel = 0;
                for (Int32 i = 0; i < 23; i++)
                {
                    slot[i].derecommend();
                    if (slot[i].whatRank() <= 8) card[i] = slot[i].whatRank() + 2;
                    if (slot[i].whatRank() == 12) card[i] = 1;
                    if (slot[i].isEmpty() == true) card[i] = 0;
                }

                // Candidates are slots 0–22 that are face-up, non-empty and not already selected.
                // cardnum is the running total of the cards already selected.
                for (Int32 i = 0; i < 23; i++) if (slot[i].isFlipped() == false && slot[i].isEmpty() == false && slot[i].isSelected() == false) { cardselected[cardssel] = i; cardssel++; }
                for (Int32 i = 0; i < 23; i++) if (slot[i].isSelected() == true) cardnum += card[i];

                Int32 combo = 0;
                // Tries every group of one to six distinct candidates, in increasing index order,
                // added onto cardnum. Every card in a group that totals exactly 11 is highlighted.
                // It only goes one card deeper while the partial sum is below 11. For example,
                // with 4 already selected, a lone 7 is highlighted, as are a 3 and a 4 together.
                for (Int32 a = 0; a < cardssel; a++)
                {
                    combo = cardnum + card[cardselected[a]];
                    if (combo == 11) { nomoves = false; slot[cardselected[a]].recommend(); }
                    if (a < cardssel - 1)
                    {
                        for (Int32 b = (a + 1); b < cardssel; b++)
                        {
                            Int32 combo2 = combo + card[cardselected[b]];
                            if (combo2 == 11) { nomoves = false; slot[cardselected[a]].recommend(); slot[cardselected[b]].recommend(); }
                            if (combo2 < 11 && b < cardssel - 1)
                            {
                                for (Int32 c = (b + 1); c < cardssel; c++)
                                {
                                    Int32 combo3 = combo2 + card[cardselected[c]];
                                    if (combo3 == 11) { nomoves = false; slot[cardselected[c]].recommend(); slot[cardselected[b]].recommend(); slot[cardselected[a]].recommend(); }
                                    if (combo3 < 11 && c < cardssel - 1)
                                    {
                                        for (Int32 d = (c + 1); d < cardssel; d++)
                                        {
                                            Int32 combo4 = combo3 + card[cardselected[d]];
                                            if (combo4 == 11) { nomoves = false; slot[cardselected[d]].recommend(); slot[cardselected[c]].recommend(); slot[cardselected[b]].recommend(); slot[cardselected[a]].recommend(); }
                                            if (combo4 < 11 && d < cardssel - 1)
                                            {
                                                for (Int32 e = (d + 1); e < cardssel; e++)
                                                {
                                                    Int32 combo5 = combo4 + card[cardselected[e]];
                                                    if (combo5 == 11) { nomoves = false; slot[cardselected[e]].recommend(); slot[cardselected[d]].recommend(); slot[cardselected[c]].recommend(); slot[cardselected[b]].recommend(); slot[cardselected[a]].recommend(); }
                                                    if (combo5 < 11 && e < cardssel - 1)
                                                    {
                                                        for (Int32 f = (e + 1); f < cardssel; f++)
                                                        {
                                                            Int32 combo6 = combo5 + card[cardselected[f]];
                                                            if (combo6 == 11) { nomoves = false; slot[cardselected[f]].recommend(); slot[cardselected[e]].recommend(); slot[cardselected[d]].recommend(); slot[cardselected[c]].recommend(); slot[cardselected[b]].recommend(); slot[cardselected[a]].recommend(); }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The stock is suggested only when no group reaches 11 and nothing is selected, so
                // a partial selection never points the player away from the tableau.
                if (nomoves == true && cardnum == 0) stock.recommend();
                else stock.derecommend();
            }

            // Runs after the mode logic and overrides it, turning every hint off outside progmode
            // 3.
            if (progmode != 3)
            {
                for (Int32 i2 = 0; i2 < 30; i2++) slot[i2].derecommend();
                stock.derecommend();
            }
        }
        /// <summary>
        /// Fills the texts for goals 0–11, each a name plus two description lines, and fills
        /// goalScoreTargets rows 0–4 with three descending thresholds each. The rows are set
        /// between the goal texts, but they do not depend on them.
        /// </summary>
        private void DefineGoals()
        {
            goalNames[0] = "quick and clean";
            goalDescriptionOne[0] = "complete a round with over";
            goalDescriptionTwo[0] = "10 cards left in stock.";
            goalNames[1] = "run run run!";
            goalDescriptionOne[1] = "earn a run of at least 15";
            goalDescriptionTwo[1] = "consecutive cards.";
            goalScoreTargets[0, 0] = 170000;
            goalScoreTargets[0, 1] = 140000;
            goalScoreTargets[0, 2] = 100000;
            goalNames[2] = "not the best idea?";
            goalDescriptionOne[2] = "raise a pile's value to";
            goalDescriptionTwo[2] = "5000 points or more.";
            goalNames[3] = "perfect play";
            goalDescriptionOne[3] = "play all cards successfully";
            goalDescriptionTwo[3] = "in every round (arcade mode).";
            goalScoreTargets[1, 0] = 160000;
            goalScoreTargets[1, 1] = 130000;
            goalScoreTargets[1, 2] = 100000;
            goalNames[4] = "form-9";
            goalDescriptionOne[4] = "complete 9 piles worth 21";
            goalDescriptionTwo[4] = "points in a single round.";
            goalNames[5] = "bust or vegas";
            goalDescriptionOne[5] = "don't bust any piles during";
            goalDescriptionTwo[5] = "a 3-round arcade mode game.";
            goalScoreTargets[2, 0] = 175000;
            goalScoreTargets[2, 1] = 150000;
            goalScoreTargets[2, 2] = 110000;
            goalNames[6] = "lined up toilets?";
            goalDescriptionOne[6] = "complete a straight flush";
            goalDescriptionTwo[6] = "or royal flush.";
            goalNames[7] = "across the board";
            goalDescriptionOne[7] = "score points on all ten";
            goalDescriptionTwo[7] = "hands in one round.";
            goalScoreTargets[3, 0] = 160000;
            goalScoreTargets[3, 1] = 130000;
            goalScoreTargets[3, 2] = 100000;
            goalNames[8] = "pick-6";
            goalDescriptionOne[8] = "form a single 11 using";
            goalDescriptionTwo[8] = "6 or more cards.";
            goalNames[9] = "lucky day";
            goalDescriptionOne[9] = "complete a round with over";
            goalDescriptionTwo[9] = "20 cards left in stock.";
            goalScoreTargets[4, 0] = 175000;
            goalScoreTargets[4, 1] = 140000;
            goalScoreTargets[4, 2] = 110000;
            goalNames[10] = "extended play";
            goalDescriptionOne[10] = "earn a bonus round in all";
            goalDescriptionTwo[10] = "five cardarcade games.";
            goalNames[11] = "scoar moar";
            goalDescriptionOne[11] = "score a total of 5 million";
            goalDescriptionTwo[11] = "points across all games.";
        }
        /// <summary>
        /// Acts only the first time a goal is unlocked, so repeat calls do not restart the
        /// notification. For example, unlockGoal(8, t) shows "\"pick-6\" goal unlocked!" timed from
        /// t.
        /// </summary>
        private void unlockGoal(Int32 which, GameTime gameTime)
        {
            if (curPlayerSave.goalsUnlocked[which] == false)
            {
                curPlayerSave.goalsUnlocked[which] = true;
                notificationTime = gameTime.TotalGameTime.TotalMilliseconds;
                notificationString[0] = "\"" + goalNames[which] + "\" goal unlocked!";
                // Clears the second notification line so text left from an earlier notice is not
                // shown under this one.
                notificationString[1] = "";
            }
        }
        /// <summary>
        /// Ignored unless p is 1. It then resets p and progmode to 0, rebuilds the title screen,
        /// closes any open menu and raises playerSignedOut for other code to react to.
        /// </summary>
        private void gamerSignedOut(object sender, SignedOutEventArgs e)
        {
            if (p == 1)
            {
                p = 0;
                progmode = 0;
                SetupTitleScreen();
                if (inGameMenu) inGameMenu = false;
                if (inModeMenu) inModeMenu = false;
                if (inMenu) inMenu = false;
                playerSignedOut = true;
            }
        }
        /// <summary>
        /// Puts every network counter and phase flag back to idle. It is called after each session
        /// is disposed, so the next NetworkUpdate can begin a new search cycle.
        /// networkSearchedTimes goes back to 0 here, which restarts the three-searches-then-host
        /// sequence. networkSessionsThisGame, networkSessionLastStartTime and networkDisabled are
        /// left untouched.
        /// </summary>
        private void StartNetwork()
        {
            networkSearchedTimes = 0;
            networkScoreUpTo = 0;
            networkTableUpTo = 0;
            networkEmptyFrames = 0;
            networkStatus = NETWORK_IDLE;
            networkIsHosting = false;
            networkSendingData = false;
            networkReceivingData = false;
            networkVerifyingReceipt = false;
        }
        /// <summary>
        /// Advances the network state machine by one step per call. It handles a pending stop,
        /// starts a search or a hosted session when idle, and moves the score exchange forward when
        /// active.
        /// </summary>
        private void NetworkUpdate(GameTime gameTime)
        {
            // A stop requested from the receiving code, such as after too many empty frames, is
            // carried out here at the start of the next call.
            if (networkStopRequested == true)
            {
                networkStopRequested = false;
                NetworkStop();
                return;
            }
            // Networking only starts in progmode 3 with p == 1 and while fewer than 999 sessions
            // have been counted this game. Dedicated servers skip the 30-second gap, measured from
            // networkSessionLastStartTime.
            if (networkStatus == NETWORK_IDLE && progmode == 3 && networkSessionsThisGame < 999 && p == 1)
            {
                TimeSpan thisTime = gameTime.TotalGameTime;
                if (thisTime.TotalMilliseconds > networkSessionLastStartTime + 30000 || isDedicatedServer)
                {
                    networkSearchedTimes++;
                    // Attempts 1 to 3 search for an existing player match, with NetworkSessionJoin
                    // as the async callback. Attempt 4 hosts a session instead. Because the
                    // counter only resets in StartNetwork, three searches that return to idle lead
                    // to hosting.
                    if (networkSearchedTimes < 4)
                    {
                        networkStatus = NETWORK_SEARCHING;
                        try { networkSearch = NetworkSession.BeginFind(NetworkSessionType.PlayerMatch, 1, null, NetworkSessionJoin, null); }
                        catch { networkDisabled = true; networkStatus = NETWORK_IDLE; }
                    }
                    else
                    {
                        try
                        {
                            NetworkSessionProperties props = new NetworkSessionProperties();
                            // Hosts a player match for one local gamer, with room for two gamers
                            // in total and no private slots.
                            networkSession = NetworkSession.Create(NetworkSessionType.PlayerMatch, 1, 2, 0, props);
                        }
                        catch { networkDisabled = true; networkStatus = NETWORK_IDLE; }
                        if (networkDisabled == false)
                        {
                            if (isDedicatedServer == false) networkSessionsThisGame++;
                            networkSessionLastStartTime = gameTime.TotalGameTime.TotalMilliseconds;
                            networkStatus = NETWORK_HOSTING;
                            // The finally block attaches the session handlers and takes the host
                            // role whether or not StartGame throws. The status stays HOSTING until
                            // a remote gamer joins.
                            try { networkSession.StartGame(); }
                            catch { networkDisabled = true; networkStatus = NETWORK_IDLE; }
                            finally
                            {
                                networkSession.AllowJoinInProgress = true;
                                networkSession.GamerJoined += NetworkSessionGamerJoined;
                                networkSession.GamerLeft += NetworkSessionGamerLeft;
                                networkSession.SessionEnded += NetworkSessionSessionEnded;
                                networkIsHosting = true;
                                numberTransferred = 0;
                            }
                        }
                    }
                }
            }
            if (networkStatus == NETWORK_ACTIVE)
            {
                // At the start of an exchange, and again after a finished pass, the host begins by
                // sending and the joiner by receiving. The position counters and the timestamp are
                // reset for the new pass.
                if (networkSendingData == false && networkReceivingData == false && networkVerifyingReceipt == false)
                {
                    if (networkIsHosting == true)
                    {
                        networkTableUpTo = 0;
                        networkScoreUpTo = 0;
                        networkSendingData = true;
                        networkReceivingData = false;
                        networkVerifyingReceipt = false;
                        numberTransferred = 0;
                        networkSessionLastStartTime = gameTime.TotalGameTime.TotalMilliseconds;
                    }
                    else
                    {
                        networkTableUpTo = 0;
                        networkScoreUpTo = 0;
                        networkReceivingData = true;
                        networkSendingData = false;
                        networkVerifyingReceipt = false;
                        numberTransferred = 0;
                        networkSessionLastStartTime = gameTime.TotalGameTime.TotalMilliseconds;
                    }
                }
                // Sends at most one score entry per call. It first skips over empty tables: tables
                // 0–4 use numberOfEntries and tables 5–9 use numberOfChallengeEntries[t-5]. The
                // tables run out once networkTableUpTo reaches 10.
                if (networkSendingData == true && networkVerifyingReceipt == false)
                {
                    Boolean foundNext = false;
                    Boolean noMoreScoresToSend = false;
                    while (foundNext == false && noMoreScoresToSend == false)
                    {
                        Int32 allocatedRoom = 0;
                        if (networkTableUpTo < 5) allocatedRoom = nhs.numberOfEntries[networkTableUpTo];
                        else allocatedRoom = nhs.numberOfChallengeEntries[networkTableUpTo - 5];
                        if (networkScoreUpTo < allocatedRoom) foundNext = true;
                        else
                        {
                            networkTableUpTo++;
                            networkScoreUpTo = 0;
                            if (networkTableUpTo == 10) noMoreScoresToSend = true;
                        }
                    }
                    if (noMoreScoresToSend == false)
                    {
                        Int32 sendScore = 0;
                        String sendName = "";
                        // Each table occupies a block of 10000 entries. For example, table 6 at
                        // position 3 reads challengeHighScores[10003] and chighscoresinit[10003].
                        if (networkTableUpTo < 5) { sendScore = nhs.highScores[(networkTableUpTo * 10000) + networkScoreUpTo]; sendName = nhs.highscoresinit[(networkTableUpTo * 10000) + networkScoreUpTo]; }
                        else { sendScore = nhs.challengeHighScores[((networkTableUpTo - 5) * 10000) + networkScoreUpTo]; sendName = nhs.chighscoresinit[((networkTableUpTo - 5) * 10000) + networkScoreUpTo]; }
                        foreach (LocalNetworkGamer localGamer in networkSession.LocalGamers)
                        {
                            foreach (NetworkGamer networkGamer in networkSession.RemoteGamers)
                            {
                                // A packet holds table, position, score and name, in that order,
                                // which is the order the receiving code reads them. These entries
                                // go out with SendDataOptions.None, so delivery and order are not
                                // guaranteed.
                                packetWriter.Write(networkTableUpTo);
                                packetWriter.Write(networkScoreUpTo);
                                packetWriter.Write(sendScore);
                                packetWriter.Write(sendName);
                                localGamer.SendData(packetWriter, SendDataOptions.None, networkGamer);
                                numberTransferred++;
                            }
                        }
                        networkScoreUpTo++;
                    }
                    else
                    {
                        // When the host has sent everything, it sends a reliable in-order marker
                        // packet (-1, -1, -1, "recv") and switches to receiving. This is how the
                        // joiner knows it is its turn to send.
                        if (networkIsHosting == true)
                        {
                            foreach (LocalNetworkGamer localGamer in networkSession.LocalGamers)
                            {
                                foreach (NetworkGamer networkGamer in networkSession.RemoteGamers)
                                {
                                    packetWriter.Write(-1);
                                    packetWriter.Write(-1);
                                    packetWriter.Write(-1);
                                    packetWriter.Write("recv");
                                    localGamer.SendData(packetWriter, SendDataOptions.ReliableInOrder, networkGamer);
                                }
                            }
                            networkSendingData = false;
                            networkReceivingData = true;
                            numberTransferred = 0;
                        }
                        else
                        {
                            // When the joiner has sent everything, it disposes the session and
                            // resets to idle, which ends the exchange from its side.
                            if (networkSession.SessionState == NetworkSessionState.Playing && networkIsHosting == true) networkSession.EndGame();
                            networkSession.Dispose();
                            StartNetwork();
                        }
                    }
                }
                // Drains every available packet. someStuffReceived starts true and any packet
                // clears it, so true means this call received nothing.
                if (networkReceivingData == true && networkVerifyingReceipt == false)
                {
                    Int32 rt = -1;
                    Int32 rs = -1;
                    String sn = "";
                    Boolean someStuffReceived = true;
                    foreach (LocalNetworkGamer localGamer in networkSession.LocalGamers)
                    {
                        while (localGamer.IsDataAvailable)
                        {
                            NetworkGamer sender;
                            localGamer.ReceiveData(packetReader, out sender);
                            numberTransferred++;
                            someStuffReceived = false;
                            if (!sender.IsLocal)
                            {
                                rt = packetReader.ReadInt32();
                                // The position field is read only to keep the reader aligned with
                                // the packet layout. Its value is not used.
                                packetReader.ReadInt32();
                                rs = packetReader.ReadInt32();
                                sn = packetReader.ReadString();
                                // Only scores from 1 to 299999 for tables 0–9 are merged. Tables 5
                                // and up are challenge tables, so for example rt 7 updates
                                // challenge table 2.
                                if (rs != -1 && rs > 0 && rs < 300000 && rt >= 0 && rt < 10)
                                {
                                    Boolean challengeBool = false;
                                    if (rt >= 5) { challengeBool = true; rt -= 5; }
                                    UpdateNetworkRanking(rt, challengeBool, rs, sn);
                                }
                                // The host's end marker flips this side over to sending its own
                                // tables.
                                if (rs == -1 && sn == "recv")
                                {
                                    networkReceivingData = false;
                                    networkSendingData = true;
                                    numberTransferred = 0;
                                }
                            }
                        }
                    }
                    // Each call that receives nothing adds to networkEmptyFrames, and this code
                    // does not reset it when a packet arrives. It reaches exactly 600 once and
                    // then requests a stop, which is carried out on the next call.
                    if (someStuffReceived == true) networkEmptyFrames++;
                    if (networkEmptyFrames == 600) networkStopRequested = true;
                }
            }
        }
        /// <summary>
        /// When a session exists (hosting or active), it ends the game if this side hosts a game in
        /// progress, then disposes the session and resets to idle. A pending search is simply
        /// dropped.
        /// </summary>
        private void NetworkStop()
        {
            if (networkStatus != NETWORK_IDLE && networkStatus != NETWORK_SEARCHING)
            {
                if (networkSession.SessionState == NetworkSessionState.Playing && networkIsHosting == true) networkSession.EndGame();
                networkSession.Dispose();
                StartNetwork();
            }
            // Nulling networkSearch makes the find callback, if it fires later, take its cleanup
            // branch and ignore the results.
            if (networkStatus == NETWORK_SEARCHING) { networkStatus = NETWORK_IDLE; networkSearch = null; }
        }
        /// <summary>
        /// Callback for BeginFind. It proceeds only if this search is still current and complete,
        /// the state is not idle and the player is still in progmode 3. Otherwise it just finishes
        /// the async operation and ignores any error.
        /// </summary>
        private void NetworkSessionJoin(IAsyncResult result)
        {
            if (networkSearch != null && networkSearch.IsCompleted && networkStatus != NETWORK_IDLE && p == 1 && progmode == 3)
            {
                AvailableNetworkSessionCollection sessions = null;
                try { sessions = NetworkSession.EndFind(result); } catch { }
                // A failed or empty search returns to idle. NetworkUpdate then counts it as one of
                // the three search attempts before hosting.
                if (sessions == null) { networkStatus = NETWORK_IDLE; return; }
                // Records the number of sessions found so other code can display it.
                displayNumberOfSessions = true;
                numberOfSessions = sessions.Count;
                if (sessions.Count == 0) { networkStatus = NETWORK_IDLE; return; }
                Int32 sessionCount = sessions.Count;
                Int32 validSessionFound = -1;
                for (Int32 a = 0; a < sessionCount; a++)
                {
                    // Keeps the last listed session that has fewer than two gamers, since hosted
                    // sessions allow only two.
                    if (sessions[a].CurrentGamerCount < 2) validSessionFound = a;
                }
                if (validSessionFound != -1)
                {
                    try { networkSession = NetworkSession.Join(sessions[validSessionFound]); }
                    catch { networkStatus = NETWORK_IDLE; }
                    if (networkStatus != NETWORK_IDLE)
                    {
                        if (isDedicatedServer == false) networkSessionsThisGame++;
                        networkSession.GamerJoined += NetworkSessionGamerJoined;
                        networkSession.GamerLeft += NetworkSessionGamerLeft;
                        networkSession.SessionEnded += NetworkSessionSessionEnded;
                        // A joiner goes straight to ACTIVE with the receiving role, because the
                        // host always sends first.
                        networkStatus = NETWORK_ACTIVE;
                        networkIsHosting = false;
                        numberTransferred = 0;
                    }
                }
                else { networkStatus = NETWORK_IDLE; return; }
            }
            else { networkSearch = null; try { NetworkSession.EndFind(result); } catch { } }
        }
        /// <summary>
        /// A host waiting in HOSTING becomes ACTIVE once a remote gamer joins. Sending voice to
        /// every remote gamer is then turned off, and if that throws, the session is torn down and
        /// reset.
        /// </summary>
        private void NetworkSessionGamerJoined(Object sender, GamerJoinedEventArgs args)
        {
            if (networkIsHosting && !args.Gamer.IsLocal) networkStatus = NETWORK_ACTIVE;
            foreach (LocalNetworkGamer gamer in networkSession.LocalGamers)
            {
                foreach (NetworkGamer remoteGamer in networkSession.RemoteGamers)
                {
                    try { gamer.EnableSendVoice(remoteGamer, false); }
                    catch
                    {
                        if (networkSession.SessionState == NetworkSessionState.Playing && networkIsHosting == true) networkSession.EndGame();
                        networkSession.Dispose();
                        StartNetwork();
                    }
                }
            }
        }
        /// <summary>
        /// Any gamer leaving ends the exchange: the game is ended if this side hosts it, then the
        /// session is disposed and the state reset.
        /// </summary>
        private void NetworkSessionGamerLeft(Object sender, GamerLeftEventArgs args)
        {
            if (networkSession.SessionState == NetworkSessionState.Playing && networkIsHosting == true) networkSession.EndGame();
            networkSession.Dispose();
            StartNetwork();
        }
        /// <summary>
        /// The same teardown runs when the session itself ends, so both events leave the state
        /// machine idle.
        /// </summary>
        private void NetworkSessionSessionEnded(Object sender, NetworkSessionEndedEventArgs args)
        {
            if (networkSession.SessionState == NetworkSessionState.Playing && networkIsHosting == true) networkSession.EndGame();
            networkSession.Dispose();
            StartNetwork();
        }
        /// <summary>
        /// Endless polling loop with no exit condition. It shares networkStatus, networkSession and
        /// the player fields with the rest of Game1.
        /// </summary>
        private void networkThreadUpdate()
        {
            do
            {
                // Pins rankingThread to hardware thread 4 once, on the first pass.
                if (!hardwareThreadSet) { rankingThread.SetProcessorAffinity(new Int32[] { 4 }); hardwareThreadSet = true; }
                // IRcapable is recomputed on every pass. It is set only for the signed-in gamer at
                // curplayerindex who may join online sessions, is signed in to Live, has IRmode on
                // and is not in trial mode, and only while networking and profiles are enabled.
                IRcapable = false;
                if (p == 1)
                {
                    foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                    {
                        PlayerIndex index = gamer.PlayerIndex;
                        if (curplayerindex == index && gamer.Privileges.AllowOnlineSessions && curPlayerSave.IRmode == true && gamer.IsSignedInToLive && trialMode == false && networkDisabled == false && profilesDisabled == false)
                        {
                            IRcapable = true;
                        }
                    }
                }
                if (networkStatus == NETWORK_ACTIVE || networkStatus == NETWORK_HOSTING)
                {
                    // Pumps the session so that events and incoming data are processed. A failure
                    // here disables networking for good and drops back to idle.
                    try { networkSession.Update(); }
                    catch { networkDisabled = true; networkStatus = NETWORK_IDLE; }
                }
                // Passes the stored GameTime now. In progmode 4 only an existing session moves
                // forward, because NetworkUpdate starts new sessions only in progmode 3.
                if ((progmode == 3 || progmode == 4) && IRcapable == true && curPlayerSave.IRmode == true && p == 1) NetworkUpdate(now);
                // Waits MENU_HOWTOPLAY milliseconds between passes.
                Thread.Sleep(MENU_HOWTOPLAY);
            } while (true);
        }
        /// <summary>
        /// A titleScreenTimeAppeared of 0 means the screen has not been drawn yet, so the first
        /// call stamps the time and every later delay is measured from it.
        /// </summary>
        private void DrawAdvertiseScreen(GameTime gameTime)
        {
            if (titleScreenTimeAppeared == 0) titleScreenTimeAppeared = gameTime.TotalGameTime.TotalMilliseconds;
            spriteBatch.Draw(blueGradient, new Rectangle(0, 0, resX, resY), Color.White);
            Int32 timeScreenInView = (Int32)(gameTime.TotalGameTime.TotalMilliseconds - titleScreenTimeAppeared);
            // Shows a new screenshot every 2100 ms, capped at index 6. The last screenshot stays
            // up but keeps repeating its fade cycle.
            Int32 currentMenu = timeScreenInView / 2100;
            if (currentMenu > 6) currentMenu = 6;
            Single backPixelY = snake360Screenshot[currentMenu].Height;
            Single wantedPixelY = resY;
            // The screenshot is scaled to the full screen height and centred horizontally.
            Single PixelChangeRatio = wantedPixelY / backPixelY;
            // The phase runs 0 to about 1.2 over each 2100 ms and is then remapped to 0.25 + 0.75
            // × phase. Opacity rises from 0.25 at 0 ms to 1 at 350 ms, stays at 1 until 1750 ms,
            // and falls back to about 0.25 by 2099 ms.
            Single screenCount = ((Single)(timeScreenInView % 2100)) / 1750f;
            screenCount += (1f - screenCount) * 0.25f;
            Vector2 compPosition = Vector2.Zero;
            compPosition.X = (Single)((resX / 2f) - (snake360Screenshot[currentMenu].Width * PixelChangeRatio / 2f));
            Single backPixelOpacity = 1f;
            if (screenCount > 1) backPixelOpacity = (1.2f - screenCount) / 0.2f;
            if (screenCount < 0.4f) backPixelOpacity = ((screenCount - 0.2f) / 0.2f);
            if (backPixelOpacity < 0) backPixelOpacity = 0f;
            if (backPixelOpacity > 1) backPixelOpacity = 1f;
            spriteBatch.Draw(snake360Screenshot[currentMenu], compPosition, null, new Color(1f, 1f, 1f, backPixelOpacity), 0, Vector2.Zero, (Single)PixelChangeRatio, SpriteEffects.None, 0.9f);

            Single pngPixelY = snake360Box.Height;
            // The box art is scaled to 40% of the screen height (for example 288 px at a resY of
            // 720) and placed at 8% across and 52% down.
            Single wantWindowPixelY = ((Single)resY) / 2.5f;
            Single pngPixelRatio = wantWindowPixelY / pngPixelY;
            Vector2 windowPos = Vector2.Zero;
            windowPos.X = (Single)(((Single)resX) * 0.08f);
            windowPos.Y = (Single)(((Single)resY) * 0.52f);
            spriteBatch.Draw(snake360Box, windowPos, null, Color.White, 0, Vector2.Zero, (Single)pngPixelRatio, SpriteEffects.None, 0.8f);

            Single pngTitlePixelY = snake360Title.Height;
            Single wantWindowTitlePixelY = ((Single)resY) / 6f;
            Single pngTitlePixelRatio = wantWindowTitlePixelY / pngTitlePixelY;
            Vector2 windowTitlePos = Vector2.Zero;
            windowTitlePos.X = (Single)(((Single)resX) * 0.5f - snake360Title.Width * pngTitlePixelRatio * 0.5f);
            windowTitlePos.Y = (Single)(((Single)resY) * 0.08f);
            // The dark panel is 1.2 times the scaled title size and shifted up and left by 10% of
            // it, so it reaches 10% past the title on each side. Its alpha is 176 of 255.
            Rectangle wtpRectangle = new Rectangle((Int32)(windowTitlePos.X - (snake360Title.Width * pngTitlePixelRatio * 0.1f)), (Int32)(windowTitlePos.Y - (snake360Title.Height * pngTitlePixelRatio * 0.1f)), (Int32)(snake360Title.Width * pngTitlePixelRatio * 1.2f), (Int32)(snake360Title.Height * pngTitlePixelRatio * 1.2f));
            Color mincolor = new Color(0, 0, 0, 176);
            spriteBatch.Draw(blackSmall, wtpRectangle, mincolor);
            spriteBatch.Draw(snake360Title, windowTitlePos, null, Color.White, 0, Vector2.Zero, (Single)pngTitlePixelRatio, SpriteEffects.None, 0.7f);

            Int32 x1txt = 50;
            Int32 x2txt = 590;
            Int32 y1txt = 170;
            Int32 y2txt = 355;
            // The text panel corners are given in design coordinates (50,170) to (590,355), and
            // transform maps them to screen pixels.
            transform(ref x1txt, ref y1txt);
            transform(ref x2txt, ref y2txt);
            Rectangle horoundRectangle = new Rectangle(x1txt, y1txt, x2txt - x1txt, y2txt - y1txt);
            spriteBatch.Draw(blackSmall, horoundRectangle, mincolor);
            // The lines appear one by one at 200 ms steps from 500 ms to 1700 ms. The skip hint is
            // drawn from the start.
            if (timeScreenInView > 500) printlargestring(-1, 180, "intense, nonstop action!", Color.White, false, 1.25f);
            if (timeScreenInView > 700) printlargestring(-1, 210, "classic gameplay with a modern twist!", Color.White, false, 1.25f);
            if (timeScreenInView > 900) printlargestring(-1, 240, "300-level campaign can be played in", Color.White, false, 1.25f);
            if (timeScreenInView > 1100) printlargestring(-1, 255, "single-player or co-op modes!", Color.White, false, 1.25f);
            if (timeScreenInView > 1300) printlargestring(-1, 285, "two battle modes for up to 4 players!", Color.White, false, 1.25f);
            if (timeScreenInView > 1500) printlargestring(-1, 315, "total of 9 modes plus internet ranking!", Color.White, false, 1.25f);
            if (timeScreenInView > 1700) printlargestring(-1, 330, "available now on xbox live indie games!", Color.White, false, 1.25f);
            printlargestring(400, 365, "(press start to skip)", Color.White, false, 1f);
        }
    }
}
