/*
 * Renders each frame and also drives the game's timed transitions. Draw opens one sprite batch,
 * builds a network status line, then layers the title, menus, table, score popups, end-of-round
 * and ranking screens according to progmode and the menu flags. It changes state as it goes: it
 * calls CalculateBonus, RoundOver and UpdateRanking, sets networkRankingAt, and resets p and
 * progmode when returning to the title. It then computes a single black fade overlay from stored
 * timestamps and draws notifications. The helper methods map 640x480 layout coordinates to the
 * real resolution through transform, and every spriteBatch call they make must happen between
 * Draw's Begin and End.
 */
using System;
using System.Net.NetworkInformation;
using System.Security;
using System.Xml.Serialization;
using System.Xml.Schema;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace CardArcade6
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Besides drawing, this pass advances the disappearing-card queue and checks round,
        /// game-over and ranking deadlines against gameTime. Moving or skipping a block changes
        /// game flow as well as visuals.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(backgroundColor);
            double fade = 0d;
            // In Immediate sort mode sprites appear in call order and the layerDepth arguments
            // used by the helpers have no effect. Whatever is drawn later, such as the fade
            // overlay and notifications, lands on top.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);
            // The status text stays "NETWORK OFF" unless the device is IR capable, progmode is 3
            // or 4, IRmode is on and p is 1. Any networkStatus outside 100–103 also leaves it
            // unchanged.
            string networkText = "NETWORK OFF";
            string transferText = "";
            if (IRcapable)
            {
                if (progmode == 3 || progmode == 4)
                {
                    if (curPlayerSave.IRmode && p == 1)
                    {
                        switch (networkStatus)
                        {
                            case 100:
                                networkText = "NETWORK IDLE";
                                break;
                            case 102:
                                networkText = "NETWORK HOSTING";
                                break;
                            case 101:
                                networkText = "NETWORK SEARCHING... ";
                                if (displayNumberOfSessions)
                                {
                                    networkText += numberOfSessions.ToString();
                                }
                                break;
                            case 103:
                                networkText = "NETWORK ACTIVE";
                                break;
                        }
                        // Disabled overrides whichever status label the switch picked.
                        if (networkDisabled)
                        {
                            networkText = "NETWORK OFF (DISABLED)";
                        }
                        // This tests the label rather than networkStatus. When networking is
                        // disabled, the host/client suffix and the transfer text are therefore
                        // skipped.
                        if (networkText == "NETWORK ACTIVE")
                        {
                            if (networkIsHosting)
                            {
                                networkText += " (host)";
                            }
                            else
                            {
                                networkText += " (client)";
                            }
                            if (networkReceivingData)
                            {
                                transferText = "receiving...";
                                transferText += numberTransferred.ToString();
                            }
                            // If data is being sent and received at once, the sending text wins
                            // because it is assigned last.
                            if (networkSendingData)
                            {
                                transferText = "sending...";
                                transferText += numberTransferred.ToString();
                            }
                        }
                    }
                }
            }
            // Until content is loaded, only three centred text lines are drawn. The batch is
            // closed, the title timer is reset and readyToLoad is raised before returning early,
            // so nothing below runs.
            if (!contentLoaded)
            {
                printtradstring(-1, 195, "cardarcade (c) 2009 jane doe.", Color.White, false);
                printtradstring(-1, 235, "www.cardgames.example", Color.White, false);
                printtradstring(-1, 275, "loading, please wait...", Color.White, false);
                spriteBatch.End();
                titleScreenTimeAppeared = 0d;
                readyToLoad = true;
                return;
            }
            if (curPlayerSave.useBackgrounds)
            {
                // The background is scaled so its 1080-pixel height fills the screen, and the
                // overflow is cropped equally from both sides. At 1280x720 the scale is 0.667 and
                // the 1920 width maps exactly to 1280, so cropX stays 0. At 1280x1024 the scale is
                // 0.948 and cropX is (1920 − 1350) / 2 = 285, which leaves a 1350-wide source.
                float backgroundScale = resY / 1080f;
                int cropX = 0;
                if (1920f * backgroundScale > resX)
                {
                    cropX = (int)((1920f - resX / backgroundScale) / 2f);
                }
                Rectangle source = new Rectangle(cropX, 0, 1920 - 2 * cropX, 1080);
                // This keeps the scaled source from running past the right edge when cropX was
                // rounded down.
                if (source.Width * backgroundScale > resX)
                {
                    source.Width = (int)(resX / backgroundScale);
                }
                // bgGraphics is indexed only after loadingDone, so the background is skipped while
                // assets are still loading.
                if (loadingDone)
                {
                    spriteBatch.Draw(bgGraphics[whichBackground], Vector2.Zero, source, Color.White, 0f, Vector2.Zero, backgroundScale, SpriteEffects.None, 1f);
                }
            }
            // The debug lines use layout coordinates near the bottom of the 640x480 space.
            if (showDebugString)
            {
                printtradstring(1, 470, networkText, Color.White, false);
                printtradstring(1, 460, transferText, Color.LightYellow, false);
            }
            // In progmode 0 the three flags pick exactly one title-area view: the title or advert
            // screen, the mode menu, or the game menu.
            if (progmode == 0 && !inModeMenu && !inGameMenu)
            {
                if (!advertiseOnScreen)
                {
                    DrawTitleScreen(gameTime);
                }
                else
                {
                    DrawAdvertiseScreen(gameTime);
                }
            }
            if (progmode == 0 && inModeMenu)
            {
                DrawModeMenu();
            }
            if (progmode == 0 && inGameMenu)
            {
                DrawGameMenu();
            }
            if (inMenu)
            {
                DrawMenu();
            }
            // The table is drawn for progmode 3 and above, except 6, while no menu is open. Slots,
            // piles, buttons and the stock use an X of -1 to mark them unused. The loop counts of
            // 40, 6 and 8 must match the sizes of those arrays.
            if (progmode >= 3 && progmode != 6 && !inMenu)
            {
                for (int i = 0; i < 40; i++)
                {
                    if (slot[i].returnX() != -1)
                    {
                        DrawCardSlot(i, gameTime);
                    }
                }
                for (int i = 0; i < 6; i++)
                {
                    if (pile[i].returnX() != -1)
                    {
                        DrawCardPile(i);
                    }
                }
                for (int i = 0; i < 8; i++)
                {
                    if (button[i].returnX() != -1)
                    {
                        DrawButton(i);
                    }
                }
                if (stock.returnX() != -1)
                {
                    DrawStockPile(gameTime);
                }
                // A giveupx of -1 hides the give-up button. The bool overload of DrawButton draws
                // it.
                if (giveupx != -1)
                {
                    DrawButton(true);
                }
                // A score popup lives for 1250 ms after tempScoreTime. It is opaque for 750 ms and
                // then fades linearly. For example, 1000 ms after the score, fade is (1250 − 1000)
                // / 500 = 0.5, giving alpha 127.
                if (gameTime.TotalGameTime.TotalMilliseconds < tempScoreTime + 1250d)
                {
                    Color scoreColor = Color.White;
                    if (gameTime.TotalGameTime.TotalMilliseconds > tempScoreTime + 750d)
                    {
                        fade = (1250d - (gameTime.TotalGameTime.TotalMilliseconds - tempScoreTime)) / 500d;
                        scoreColor = new Color((byte)255, (byte)255, (byte)255, (byte)(255d * fade));
                    }
                    printtradstring((int)tempScorePos.X, (int)tempScorePos.Y, tempScore.ToString(), scoreColor, false, true);
                }
                DrawPlayerStatus(gameTime);
                if (!inMenu)
                {
                    DrawExtraInfo();
                }
                if (p == 1 && !inMenu)
                {
                    DrawRoundBox(gameTime);
                }
                // Every queued card is drawn each frame. Only the oldest, at index 0, expires,
                // once its 125 ms squash animation is over. The rest shift down one place, so at
                // most one card leaves per frame and the queue keeps its start-time order.
                if (numberOfDisappearingCards > 0)
                {
                    for (int i = 0; i < numberOfDisappearingCards; i++)
                    {
                        DrawDisappearingCard((int)disappearingCardPos[i].X, (int)disappearingCardPos[i].Y, disappearingCard[i], disappearingCardTimeStarted[i], gameTime.TotalGameTime.TotalMilliseconds);
                    }
                    if (gameTime.TotalGameTime.TotalMilliseconds > disappearingCardTimeStarted[0] + 125d)
                    {
                        for (int i = 0; i < numberOfDisappearingCards - 1; i++)
                        {
                            disappearingCardTimeStarted[i] = disappearingCardTimeStarted[i + 1];
                            disappearingCard[i] = disappearingCard[i + 1];
                            disappearingCardPos[i] = disappearingCardPos[i + 1];
                        }
                        numberOfDisappearingCards--;
                    }
                }
                // On the round-end screen the banner box is 12 layout pixels per character,
                // centred near x = 319. A 10-character condition2 gives a box from x = 259 that is
                // 120 wide. The bonus window appears after 1 s, and CalculateBonus runs while
                // waitingforbonus is set.
                if (progmode == 4)
                {
                    FillSolidRect(319 - 6 * condition2.Length, 182, 12 * condition2.Length, 31, new Color((byte)8, (byte)8, (byte)8), true);
                    printtradstring(-1, 193, condition2, new Color((byte)200, (byte)0, (byte)0), false);
                    if (gameTime.TotalGameTime.TotalMilliseconds > roundEndTime + 1000d)
                    {
                        if (waitingforbonus)
                        {
                            CalculateBonus(gameTime);
                        }
                        DrawBonusWindow();
                    }
                    // RoundOver is triggered from the draw pass once 5000 ms have passed since
                    // roundEndTime. That matches the point where the round-end fade below reaches
                    // full black.
                    if (gameTime.TotalGameTime.TotalMilliseconds > roundEndTime + 5000d)
                    {
                        RoundOver(gameTime);
                    }
                }
                if (progmode == 4 && boxvisible)
                {
                    DrawMarathonModeStats();
                }
                // In progmode 5, UpdateRanking is called from here once 3000 ms have passed since
                // gameOverTime. This lines up with the game-over fade-out finishing at 3000 ms.
                if (progmode == 5)
                {
                    DrawBonusWindow();
                    FillSolidRect(319 - 6 * condition2.Length, 182, 12 * condition2.Length, 31, new Color((byte)8, (byte)8, (byte)8), true);
                    printtradstring(-1, 193, "game  over", new Color((byte)200, (byte)0, (byte)0), false);
                    if (gameTime.TotalGameTime.TotalMilliseconds > gameOverTime + 3000d)
                    {
                        UpdateRanking(gameTime);
                    }
                }
            }
            if (progmode == 6 && !stallingForTime)
            {
                if (!networkRankingOnScreen)
                {
                    DrawRanking();
                }
                else
                {
                    DrawNetworkRanking(networkRankingAt);
                }
                // This runs once, at the 9000 ms mark, because it requires the network ranking not
                // yet to be on screen. networkNoSyncYet stays true unless some one of the five
                // modes holds more than one entry in either network table.
                if (gameTime.TotalGameTime.TotalMilliseconds > gameOverTime + 9000d && !networkRankingOnScreen)
                {
                    networkNoSyncYet = true;
                    for (int i = 0; i < 5; i++)
                    {
                        if (nhs.numberOfEntries[i] > 1)
                        {
                            networkNoSyncYet = false;
                        }
                        if (nhs.numberOfChallengeEntries[i] > 1)
                        {
                            networkNoSyncYet = false;
                        }
                    }
                    if (curPlayerSave.IRmode && IRcapable && !networkNoSyncYet)
                    {
                        bool playerFound = false;
                        // The network tables are flat arrays with a block of 10000 entries per
                        // game mode, so row i of the current mode is at (gamemode − 1) * 10000 +
                        // i. The challenge table is used when challengemode is set.
                        int entryCount = nhs.numberOfEntries[gamemode - 1];
                        if (challengemode)
                        {
                            entryCount = nhs.numberOfChallengeEntries[gamemode - 1];
                        }
                        for (int i = 0; i < entryCount; i++)
                        {
                            if (!challengemode)
                            {
                                if (nhs.highscoresinit[(gamemode - 1) * 10000 + i] == currentGamertag)
                                {
                                    playerFound = true;
                                    // Each match overwrites the result, so the last matching row
                                    // wins. The view starts 10 rows above the player.
                                    networkRankingAt = i - 10;
                                }
                            }
                            else if (nhs.chighscoresinit[(gamemode - 1) * 10000 + i] == currentGamertag)
                            {
                                playerFound = true;
                                networkRankingAt = i - 10;
                            }
                        }
                        if (!playerFound)
                        {
                            networkRankingAt = 0;
                        }
                        // The start row is clamped to 0 or to the range 10–9980; values 1 to 9
                        // also become 0. For example, the player at row 25 gives 15, row 15 gives
                        // 5 and then 0, and row 5 gives −5 and then 0.
                        if (networkRankingAt < 0)
                        {
                            networkRankingAt = 0;
                        }
                        if (networkRankingAt < 10)
                        {
                            networkRankingAt = 0;
                        }
                        if (networkRankingAt > 9980)
                        {
                            networkRankingAt = 9980;
                        }
                        networkRankingOnScreen = true;
                    }
                    else
                    {
                        // Without a synced network table the game saves the profile, unless in
                        // trial mode or with profiles disabled, and returns straight to the title
                        // at 9000 ms.
                        if (!trialMode && !profilesDisabled)
                        {
                            saveProfile(gameTime);
                        }
                        p = 0;
                        progmode = 0;
                        SetupTitleScreen();
                    }
                }
                // At 15000 ms the ranking screen, including the network view, always ends with the
                // same save-and-return-to-title steps.
                if (gameTime.TotalGameTime.TotalMilliseconds > gameOverTime + 15000d)
                {
                    if (!trialMode && !profilesDisabled)
                    {
                        saveProfile(gameTime);
                    }
                    p = 0;
                    progmode = 0;
                    SetupTitleScreen();
                }
            }
            // The pointer is shown for player 1, or in progmode 3, but never from progmode 5 on or
            // while stalling.
            if (p == 1 || progmode == 3)
            {
                if (progmode < 5 && !stallingForTime)
                {
                    DrawMousePointer();
                }
            }
            if (inScriptedDemo)
            {
                // Each demo caption i is visible from its offset until 6000 ms later. Overlapping
                // captions draw over each other in index order. A single line is centred at 175;
                // two lines sit at 166 and 181, shifted by scriptedDemoInstructionsYAdder.
                for (int i = 0; i < scriptedDemoNumText; i++)
                {
                    if (gameTime.TotalGameTime.TotalMilliseconds > scriptedDemoTimeStarted + scriptedDemoTextTime[i])
                    {
                        if (gameTime.TotalGameTime.TotalMilliseconds < scriptedDemoTimeStarted + (scriptedDemoTextTime[i] + 6000))
                        {
                            string lineOne = "";
                            string lineTwo = "";
                            string heading = "how to play " + gamename[gamemode - 1];
                            lineOne = scriptedDemoText[i];
                            lineTwo = scriptedDemoTextTwo[i];
                            FillSolidRect(1, 60, 640, 25, Color.Black, true);
                            printtradstring(-1, 66, heading, Color.White, false);
                            FillSolidRect(1, 160 + scriptedDemoInstructionsYAdder, 640, 40, Color.Black, true);
                            if (lineTwo == "")
                            {
                                printtradstring(-1, 175 + scriptedDemoInstructionsYAdder, lineOne, Color.White, false);
                            }
                            else
                            {
                                printtradstring(-1, 166 + scriptedDemoInstructionsYAdder, lineOne, Color.White, false);
                                printtradstring(-1, 181 + scriptedDemoInstructionsYAdder, lineTwo, Color.White, false);
                            }
                        }
                    }
                }
                // Between 35 and 41 seconds into the demo, the local ranking is overlaid, but only
                // with no player (p == 0) and local scores already loaded.
                if (gameTime.TotalGameTime.TotalMilliseconds > scriptedDemoTimeStarted + 35000d)
                {
                    if (gameTime.TotalGameTime.TotalMilliseconds < scriptedDemoTimeStarted + 41000d && !needToLoadLocalScores && p == 0)
                    {
                        DrawRanking();
                    }
                }
            }
            if (p == 0)
            {
                // TotalGameTime.Milliseconds is the 0–999 part of the current second. The prompt
                // therefore blinks, showing in the second half of each second; the demo prompt
                // below shows for the last 750 ms.
                if (gameTime.TotalGameTime.Milliseconds > 500 && !advertiseOnScreen)
                {
                    printtradstring(-1, 260, "press start button", Color.White, false);
                }
            }
            if (p == 1 && inScriptedDemo)
            {
                if (gameTime.TotalGameTime.Milliseconds > 250)
                {
                    printtradstring(-1, 260, "demo - press start to skip", Color.White, false);
                }
            }
            // Fade is the alpha of a full-screen black overlay, where 0 is clear and 1 is black.
            // Each later matching condition overwrites the earlier ones, so the order of these
            // checks sets priority. For example, the title fade-in and the demo fade override the
            // round and game-over fades.
            fade = 0d;
            double time = gameTime.TotalGameTime.TotalMilliseconds;
            // The round starts black and clears over 500 ms. Any time before roundStartTime gives
            // a value above 1, which is clamped later.
            if (time <= roundStartTime + 500d)
            {
                fade = 1d - (time - roundStartTime) / 500d;
            }
            // The title and advert screens darken from 4500 ms and 10000 ms respectively. The
            // extra 50 ms past the 500 ms ramp holds full black after clamping.
            if (time >= titleScreenTimeAppeared + 4500d && time <= titleScreenTimeAppeared + 5050d && p == 0 && !advertiseOnScreen)
            {
                fade = (time - titleScreenTimeAppeared - 4500d) / 500d;
            }
            if (time >= titleScreenTimeAppeared + 10000d && time <= titleScreenTimeAppeared + 10550d && p == 0 && advertiseOnScreen)
            {
                fade = (time - titleScreenTimeAppeared - 10000d) / 500d;
            }
            if (gametype == 1 || gametype == 3)
            {
                // This round-end fade has no upper time bound, so it stays black (clamped) until
                // state changes. It runs for round 1, for round 2 in gametype 3, and for round 2
                // in gametype 1 only when score1 reaches bonusset.
                if (progmode == 4 && time >= roundEndTime + 4500d)
                {
                    if (round == 1 || (round == 2 && gametype == 1 && score1 >= curPlayerSave.bonusset || round == 2 && gametype != 1))
                    {
                        fade = (time - roundEndTime - 4500d) / 500d;
                    }
                }
            }
            // The game-over timeline fades to black at 2500–3000 ms, the ranking fades in at
            // 3000–3500, goes to black at 8500, and fades back in from 9000 for the network
            // ranking. It goes to black again at 14500 before the return to the title at 15000.
            // Because the 9000 check comes after the 8500 one, it wins in the overlapping
            // 9000–9050 window.
            if (time >= gameOverTime + 2500d && time <= gameOverTime + 3000d && progmode == 5)
            {
                fade = (time - gameOverTime - 2500d) / 500d;
            }
            if (time >= gameOverTime + 3000d && time <= gameOverTime + 3500d && progmode == 6)
            {
                fade = (3500d - (time - gameOverTime)) / 500d;
            }
            if (time >= gameOverTime + 8500d && time <= gameOverTime + 9050d)
            {
                if (progmode == 6 || gameOverTime != -1d && progmode == 0)
                {
                    fade = (time - gameOverTime - 8500d) / 500d;
                }
            }
            if (time >= gameOverTime + 9000d && time <= gameOverTime + 9500d && progmode == 6)
            {
                fade = (9500d - (time - gameOverTime)) / 500d;
            }
            if (time >= gameOverTime + 14500d && time <= gameOverTime + 15050d)
            {
                if (progmode == 6 || gameOverTime != -1d && progmode == 0)
                {
                    fade = (time - gameOverTime - 14500d) / 500d;
                }
            }
            // The title fades in over 500 ms after titleScreenTimeAppeared. This overrides every
            // earlier case.
            if (time <= titleScreenTimeAppeared + 500d)
            {
                fade = 1d - (time - titleScreenTimeAppeared) / 500d;
            }
            // Before a demo element of type 15, the screen darkens over the 500 ms leading up to
            // its scheduled time. For example, 250 ms before, fade is 1 − 250/500 = 0.5. After
            // that time the value exceeds 1 and is clamped to full black.
            if (p == 0 && progmode == 3 && inScriptedDemo && time > scriptedDemoTimeStarted - 500d + scriptedDemoElementWhen[scriptedDemoElementUpTo] && scriptedDemoElement[scriptedDemoElementUpTo] == 15)
            {
                fade = 1d - (scriptedDemoTimeStarted + scriptedDemoElementWhen[scriptedDemoElementUpTo] - time) / 500d;
            }
            if (fade < 0d)
            {
                fade = 0d;
            }
            if (fade > 1d)
            {
                fade = 1d;
            }
            // While stalling, a fixed 0.8 dim replaces any computed fade.
            if (stallingForTime)
            {
                fade = 0.8f;
            }
            if (fade != 0d)
            {
                // The overlay is given in screen pixels, not layout coordinates, so it covers
                // widescreen side bars too.
                Rectangle screen = new Rectangle(0, 0, resX, resY);
                Color shade = new Color((byte)0, (byte)0, (byte)0, (byte)(255d * fade));
                spriteBatch.Draw(blackSmall, screen, shade);
            }
            // The notification box appears while stalling, or for 4000 ms after notificationTime.
            // It moves down 250 layout pixels from progmode 4 on.
            if (stallingForTime || gameTime.TotalGameTime.TotalMilliseconds < notificationTime + 4000d)
            {
                string messageOne = "";
                string messageTwo = "";
                if (stallingForTime)
                {
                    messageOne = stallingString;
                }
                else
                {
                    messageOne = notificationString[0];
                    messageTwo = notificationString[1];
                }
                int yOffset = 0;
                if (progmode >= 4)
                {
                    yOffset = 250;
                }
                FillSolidRect(1, 60 + yOffset, 640, 40, Color.Black, true);
                if (messageTwo == "")
                {
                    printtradstring(-1, 75 + yOffset, messageOne, Color.White, false);
                }
                else
                {
                    printtradstring(-1, 66 + yOffset, messageOne, Color.White, false);
                    printtradstring(-1, 81 + yOffset, messageTwo, Color.White, false);
                }
                // These flags are set by exact comparison with the message text, so the wording
                // must match wherever stallingString is assigned. They are also set while a
                // notification shows if stallingString still holds one of these texts.
                if (stallingString == "loading profile... do not remove storage device.")
                {
                    playerLoadingAnnounced = true;
                }
                if (stallingString == "saving profile... do not remove storage device.")
                {
                    playerSavingAnnounced = true;
                }
            }
            spriteBatch.End();
            base.Draw(gameTime);
        }

        /// <summary>
        /// Takes screen pixels with no transform. The same rectangle serves as destination and
        /// texture source for whiteSmall, tinted by c.
        /// </summary>
        private void SetPixelV(int x, int y, Color c)
        {
            Rectangle pixel = new Rectangle(x, y, 1, 1);
            spriteBatch.Draw(whiteSmall, pixel, pixel, c);
        }

        /// <summary>
        /// Draws a one-pixel-thick line of whiteSmall in screen pixels. Callers must transform the
        /// coordinates first.
        /// </summary>
        private void DrawLine(int x, int y, int length, bool isVertical, Color c)
        {
            Rectangle line;
            if (isVertical)
            {
                line = new Rectangle(x, y, 1, length);
            }
            else
            {
                line = new Rectangle(x, y, length, 1);
            }
            spriteBatch.Draw(whiteSmall, line, c);
        }

        /// <summary>
        /// Both corners go through transform and the size is taken from their difference, so boxes
        /// meet without gaps after rounding. For example, a non-widescreen 1280x960 screen maps (1,
        /// 60, 640, 40) to x 2–1282 and y 120–200. The bool argument selects this overload over the
        /// raw-pixel one below.
        /// </summary>
        private void FillSolidRect(int x, int y, int width, int height, Color c, bool doTransform)
        {
            int right = x + width;
            int bottom = y + height;
            transform(ref x, ref y);
            transform(ref right, ref bottom);
            Rectangle area = new Rectangle(x, y, right - x, bottom - y);
            spriteBatch.Draw(whiteSmall, area, c);
        }

        /// <summary>
        /// Works in raw screen pixels. DrawString uses it for the text backing box because its
        /// position is already transformed.
        /// </summary>
        private void FillSolidRect(int x, int y, int width, int height, Color c)
        {
            Rectangle area = new Rectangle(x, y, width, height);
            spriteBatch.Draw(whiteSmall, area, c);
        }

        /// <summary>
        /// Maps the corners to the screen and then draws two nested one-pixel outlines, giving a
        /// border about two pixels thick. The outer ring's corner pixels are left out.
        /// </summary>
        private void DrawRect(int x1, int y1, int x2, int y2, Color col)
        {
            transform(ref x1, ref y1);
            transform(ref x2, ref y2);
            DrawLine(x1 + 1, y1, x2 - x1 - 1, false, col);
            DrawLine(x2, y1 + 1, y2 - y1 - 1, true, col);
            DrawLine(x1 + 1, y2, x2 - x1 - 1, false, col);
            DrawLine(x1, y1 + 1, y2 - y1 - 1, true, col);
            DrawLine(x1 + 1, y1 + 1, x2 - 1 - (x1 + 1), false, col);
            DrawLine(x2 - 1, y1 + 1, y2 - 1 - (y1 + 1), true, col);
            DrawLine(x1 + 1, y2 - 1, x2 - 1 - x1, false, col);
            DrawLine(x1 + 1, y1 + 1, y2 - 1 - (y1 + 1), true, col);
        }

        /// <summary>
        /// An x of −1 means centre the text on the whole screen. Centring is computed after
        /// transform from the measured width times fontSize, so it also ignores the widescreen
        /// offset. For example, a width of 200 with fontSize 0.5 gives a halfWidth of 50, so a
        /// 1280-wide screen places the text at x = 590.
        /// </summary>
        private void printtradstring(int x, int y, string str, Color col, bool solid)
        {
            bool centered = false;
            if (x == -1)
            {
                centered = true;
            }
            transform(ref x, ref y);
            if (centered)
            {
                int halfWidth = (int)(font.MeasureString(str).X * (fontSize * 0.5f));
                x = (int)(resX / 2d) - halfWidth;
            }
            Vector2 position = new Vector2((float)x, (float)y);
            DrawString(str, position, 1f, col, solid);
        }

        /// <summary>
        /// Centres the text on the given transformed x rather than the screen. The 0.49 factor is
        /// just under half, so the text sits slightly right of true centre. The score popup uses
        /// this overload.
        /// </summary>
        private void printtradstring(int x, int y, string str, Color col, bool solid, bool centered)
        {
            transform(ref x, ref y);
            if (centered)
            {
                int halfWidth = (int)(font.MeasureString(str).X * (fontSize * 0.49f));
                x -= halfWidth;
            }
            Vector2 position = new Vector2((float)x, (float)y);
            DrawString(str, position, 1f, col, solid);
        }

        /// <summary>
        /// x is the right edge. The full measured width, scaled by fontSize, is subtracted after
        /// the transform.
        /// </summary>
        private void printtradstringRJ(int x, int y, string str, Color col, bool solid)
        {
            transform(ref x, ref y);
            int width = (int)(font.MeasureString(str).X * fontSize);
            x -= width;
            Vector2 position = new Vector2((float)x, (float)y);
            DrawString(str, position, 1f, col, solid);
        }

        /// <summary>
        /// Converts the number and delegates, so −1 still means centred.
        /// </summary>
        private void printtradint(int x, int y, int s, Color col, bool solid)
        {
            string text = s.ToString();
            printtradstring(x, y, text, col, solid);
        }

        // The four-argument forms draw without the backing box.
        private void printtradstring(int x, int y, string str, Color col)
        {
            printtradstring(x, y, str, col, false);
        }

        private void printtradstringRJ(int x, int y, string str, Color col)
        {
            printtradstringRJ(x, y, str, col, false);
        }

        private void printtradint(int x, int y, int s, Color col)
        {
            printtradint(x, y, s, col, false);
        }

        /// <summary>
        /// Same centring rule as printtradstring, but size multiplies both the measured width and
        /// the drawn scale.
        /// </summary>
        private void printlargestring(int x, int y, string str, Color col, bool solid, float size)
        {
            bool centered = false;
            if (x == -1)
            {
                centered = true;
            }
            transform(ref x, ref y);
            if (centered)
            {
                int halfWidth = (int)(font.MeasureString(str).X * (fontSize * 0.5f * size));
                x = (int)(resX / 2d) - halfWidth;
            }
            Vector2 position = new Vector2((float)x, (float)y);
            DrawString(str, position, size, col, solid);
        }

        /// <summary>
        /// Maps 640x480 layout coordinates to the screen. A non-widescreen display stretches each
        /// axis separately. A widescreen display scales both axes by height and centres a 4:3 area
        /// of width 4/3 × resY. For example, at 1280x720 the scale is 1.5 and the area is 960 wide
        /// with a 160-pixel offset, so layout (320, 240) becomes (640, 360).
        /// </summary>
        private void transform(ref int x, ref int y)
        {
            if (!isWideScreen)
            {
                float scaleX = resX / 640f;
                float scaleY = resY / 480f;
                x = (int)(scaleX * x);
                y = (int)(scaleY * y);
                return;
            }
            float verticalScale = resY / 480f;
            y = (int)(verticalScale * y);
            float usedWidth = 1.3333334f * resY;
            float horizontalScale = usedWidth / 640f;
            x = (int)(horizontalScale * x);
            if ((int)usedWidth != resX)
            {
                x = x + (int)Math.Abs((resX - usedWidth) / 2f);
            }
        }

        /// <summary>
        /// Uses the same mapping as the int version but keeps fractions for sub-pixel positions.
        /// </summary>
        private void transform(ref float x, ref float y)
        {
            if (!isWideScreen)
            {
                float scaleX = resX / 640f;
                float scaleY = resY / 480f;
                x = scaleX * x;
                y = scaleY * y;
                return;
            }
            float verticalScale = resY / 480f;
            y = verticalScale * y;
            float usedWidth = 1.3333334f * resY;
            float horizontalScale = usedWidth / 640f;
            x = horizontalScale * x;
            if ((int)usedWidth != resX)
            {
                x = x + Math.Abs((resX - usedWidth) / 2f);
            }
        }

        /// <summary>
        /// Draws a drop shadow one pixel down and right in altColor before the main text. The
        /// shadow copies the text's alpha so it fades with it. altPosition and altColor are shared
        /// fields overwritten on every call. With solid set, a black box is drawn first: the
        /// measured width plus 1 by 66% of the measured height plus 1, in screen pixels.
        /// </summary>
        private void DrawString(string gameString, Vector2 position, float size, Color color, bool solid)
        {
            altPosition.X = position.X + 1f;
            altPosition.Y = position.Y + 1f;
            altColor.A = color.A;
            if (solid)
            {
                Vector2 extent = font.MeasureString(gameString) * fontSize;
                extent.X = extent.X + 1f;
                extent.Y = extent.Y * 0.66f;
                extent.Y = extent.Y + 1f;
                FillSolidRect((int)position.X, (int)position.Y, (int)extent.X, (int)extent.Y, Color.Black);
            }
            spriteBatch.DrawString(font, gameString, altPosition, altColor, 0f, Vector2.Zero, size * fontSize, SpriteEffects.None, 0.1f);
            spriteBatch.DrawString(font, gameString, position, color, 0f, Vector2.Zero, size * fontSize, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// The card scale is resY/480 × 1/3 × 0.9 × sizeReduction, giving 0.45 at 720p when
        /// sizeReduction is 1. A card of −2 draws nothing and −1 draws the profile's card back. Any
        /// other value indexes the high- or low-resolution face textures, chosen by the profile. A
        /// faint line sits one pixel above the top edge, inset 4 and 144 scaled units long.
        /// </summary>
        private void DrawCard(int x, int y, int card)
        {
            transform(ref x, ref y);
            float scale = resY / 480f * 0.33333334f;
            scale *= 0.9f;
            scale *= sizeReduction;
            if (card == -2)
            {
                return;
            }
            if (card == -1)
            {
                spriteBatch.Draw(cardBacks[curPlayerSave.cardback], new Vector2((float)x, (float)y), null, Color.White, 0f, Vector2.Zero, scale, SpriteEffects.None, 0.2f);
                DrawLine(x + (int)(4f * scale), y - 1, (int)(144f * scale), false, new Color((byte)0, (byte)0, (byte)0, (byte)50));
                return;
            }
            if (curPlayerSave.useHiResCards)
            {
                spriteBatch.Draw(cardTextures[card], new Vector2((float)x, (float)y), null, Color.White, 0f, Vector2.Zero, scale, SpriteEffects.None, 0.2f);
            }
            else
            {
                spriteBatch.Draw(cardTexturesLow[card], new Vector2((float)x, (float)y), null, Color.White, 0f, Vector2.Zero, scale, SpriteEffects.None, 0.2f);
            }
            DrawLine(x + (int)(4f * scale), y - 1, (int)(144f * scale), false, new Color((byte)0, (byte)0, (byte)0, (byte)50));
        }

        /// <summary>
        /// Squashes a card horizontally over 125 ms, the same span after which Draw drops it from
        /// the queue, while sliding it right by up to 75 × the vertical scale. For example, halfway
        /// through, remaining is 0.5, the width is half and the offset is half that shift. The X
        /// scale is clamped to 0–1 before the 0.9 and sizeReduction factors are applied.
        /// </summary>
        private void DrawDisappearingCard(int x, int y, int card, double timeStarted, double now)
        {
            transform(ref x, ref y);
            float baseScale = resY / 480f * 0.33333334f;
            Vector2 scale = Vector2.Zero;
            float remaining = (float)((125d - (now - timeStarted)) / 125d);
            scale.X = remaining * baseScale;
            if (scale.X < 0f)
            {
                scale.X = 0f;
            }
            if (scale.X > 1f)
            {
                scale.X = 1f;
            }
            scale.Y = baseScale;
            scale *= 0.9f;
            scale *= sizeReduction;
            float shift = 25f;
            shift = shift * scale.Y * 3f;
            if (card == -2)
            {
                return;
            }
            if (card == -1)
            {
                spriteBatch.Draw(cardBacks[curPlayerSave.cardback], new Vector2(x + (1f - remaining) * shift, (float)y), null, Color.White, 0f, Vector2.Zero, scale, SpriteEffects.None, 0.2f);
                return;
            }
            if (curPlayerSave.useHiResCards)
            {
                spriteBatch.Draw(cardTextures[card], new Vector2(x + (1f - remaining) * shift, (float)y), null, Color.White, 0f, Vector2.Zero, scale, SpriteEffects.None, 0.2f);
                return;
            }
            spriteBatch.Draw(cardTexturesLow[card], new Vector2(x + (1f - remaining) * shift, (float)y), null, Color.White, 0f, Vector2.Zero, scale, SpriteEffects.None, 0.2f);
        }
    }
}
