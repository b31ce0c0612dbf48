/*
 * Drives sign-in, the multiplayer lobby and races, Facebook and Google+ logins, shares and ads
 * through the host's commands, with `opponent` commands acting as the second player. State is read
 * back through reflection: the Multiplayer instance for the match, the real-time client's Sent
 * list for outgoing room messages, and static lists on the platform classes for reported scores,
 * shown screens, posts, intents and ads. InMatch opens the lobby and calls QuickMatch, which waits
 * for the waiting popup and calls Join, which adds the opponent and records the countdown until
 * the race HUD shows. Each room message is a byte array whose first byte gives its kind.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace TimeRunner.Tests
{
    /// <summary>
    /// Google Play Games sign-in and multiplayer, Facebook, Google+, the profile upload and ads,
    /// against the services' stand-ins; the host's `opponent` commands play the other device.
    /// </summary>
    public class OnlineTests
    {
        /// <summary>
        /// Full name of the client type whose static Sent list holds the messages sent into the
        /// room.
        /// </summary>
        const string Client = "GooglePlayGames.BasicApi.Multiplayer.RealTimeMultiplayerClient";
        /// <summary>
        /// Waits up to ten seconds by default and matches by prefix only, so a caller may include
        /// the popup part, as in "E_MUTLIPLAYER  popup: E_NONE" with its two spaces.
        /// </summary>
        static bool Screen(Game game, string screen, float seconds = 10)
        {
            return game.WaitFor(() => game.Show("screen:").StartsWith("screen: " + screen), seconds);
        }
        static dynamic Match(Game game)
        {
            return game.Get("Multiplayer", "Instance");
        }

        /// <summary>The messages the game sent into the room, oldest first.</summary>
        static List<byte[]> Sent(Game game)
        {
            // The list is rebuilt on each call from each message's Data, so counts taken at two
            // moments can be compared.
            List<byte[]> sent = new List<byte[]>();
            foreach (dynamic m in game.Get(Client, "Sent"))
                sent.Add((byte[])m.Data);
            return sent;
        }

        /// <summary>From the lobby's quick match to the race.</summary>
        static string QuickMatch(Game game)
        {
            game.Do("tap QuickMatch");
            Assert.True(game.WaitFor(() => game.Show("screen:").Contains("popup: E_WAITINGFORPLAYER"), 2));
            return Join(game);
        }

        /// <summary>The opponent joins the room: the 3-2-1 in the lab, then the race; gives the digits seen.</summary>
        static string Join(Game game)
        {
            // A digit is added only if it differs from the last one recorded, so each countdown
            // number is kept once however many polls see it; a full countdown gives "321".
            game.Do("opponent join");
            string digits = "";
            Assert.True(game.WaitFor(() =>
            {
                string texts = game.Show("texts:");
                foreach (string d in new[] { "3", "2", "1" })
                    if (texts.Contains("timeobject" + d + "=" + d) && !digits.EndsWith(d))
                        digits += d;
                return game.Show("screen:").StartsWith("screen: E_MULTIPLAYERHUD");
            }, 10));
            return digits;
        }

        static Game InMatch()
        {
            Game game = Game.ToMenu();
            game.Do("tap Multiplayer_Click");
            Assert.StartsWith("screen: E_MUTLIPLAYER", game.Show("screen:"));
            QuickMatch(game);
            return game;
        }

        static int Metres(Game game)
        {
            return (int)game.Get("DataManager", "instance").getDistance();
        }

        [Fact]
        public void AQuickMatchIsWonWhenTheOpponentsFinalScoreComesFirst()
        {
            Game game = Game.ToMenu();
            game.Do("tap Multiplayer_Click");
            // The whole countdown 3, 2, 1 must be seen before the race starts.
            Assert.Equal("321", QuickMatch(game));
            Assert.True(Pilot.RunUntil(game, (piece, along) => Metres(game) > 20, 30));
            Assert.Equal("E_Playing", Match(game).e_GameState.ToString());

            // Every tenth of a second the running score goes out; the opponent's shows on the HUD.
            List<byte[]> interim = Sent(game);
            Assert.True(interim.Count > 10);
            Assert.All(interim, m => Assert.Equal((byte)'I', m[0]));
            Assert.Equal((int)Match(game).mMyScore, System.BitConverter.ToInt32(interim.Last(), 1));
            // The opponent's score and health arrive as messages and show on the HUD and in the
            // match state.
            game.Do("opponent score 40");
            game.Do("opponent health 0.5");
            game.Do("wait 0.2");
            Assert.Equal("40", game.Text("m_OppScore"));
            Assert.Equal(0.5, (double)Match(game).mOpponentHealth);

            // The opponent's final message gives score, distance and coins, here 60, 50 and 10; it
            // ends the match with a win for the local player.
            game.Do("opponent final 60 50 10");
            game.Do("wait 0.5");
            Assert.StartsWith("screen: E_MULTIPLAYERGAMEOVER", game.Show("screen:"));
            Assert.True((bool)Match(game).mIsWinner);
            Assert.Equal("Opponent", game.Text("m_OpponentName"));
            Assert.Equal("60", game.Text("m_OpponentScore"));
            Assert.Equal("50", game.Text("m_OpponentDistance"));
            Assert.Equal("10", game.Text("m_OpponentCoins"));
            Assert.Equal("Local Player", game.Text("m_MyName"));
            Assert.Equal(Metres(game).ToString(), game.Text("m_MyDistance"));
            Assert.Equal(1, (int)game.Info.MultiplayerWinCount);
            dynamic scores = game.Get("GooglePlayGames.PlayGamesPlatform", "ReportedScores");
            // The win goes to the leaderboard as a win count of 1.
            Assert.Equal("YOUR_LEADERBOARD_ID=1", scores[0].Key + "=" + scores[0].Value);
            // The winner answers with its own final score, and then sends nothing more.
            byte[] reply = Sent(game).Last();
            Assert.Equal((byte)'F', reply[0]);
            // In an 'F' message byte 1 holds the name's length, the name starts at byte 5, and the
            // score is the int right after it: for "Local Player" (12 bytes) the score is read at
            // byte 17.
            Assert.Equal(game.Text("m_MyScore"), System.BitConverter.ToInt32(reply, 5 + reply[1]).ToString());
            int count = Sent(game).Count;
            game.Do("wait 1");
            Assert.Equal(count, Sent(game).Count);

            game.Do("tap returnTomult");
            // Returning goes back to the lobby with no popup and leaves the match connected.
            Assert.True(Screen(game, "E_MUTLIPLAYER  popup: E_NONE"));
            Assert.Equal("E_Connected", Match(game).e_GameState.ToString());
        }

        [Fact]
        public void AMatchIsLostByFalling250BehindOrByDying()
        {
            // Runs twice on fresh launches: once lost by the score gap, once lost by dying.
            foreach (bool dying in new[] { false, true })
            {
                Game game = InMatch();
                if (dying)
                {
                    // Pilot.Dead becomes true once the run dies.
                    Assert.True(game.WaitFor(() => Pilot.Dead(game), 60));
                    // Frame by frame, so that the opponent's answer below comes on the frame after the loss.
                    for (int frame = 0; frame < 120 && !game.Show("screen:").StartsWith("screen: E_MULTIPLAYERGAMEOVER"); frame++)
                        game.Do("wait 0.01");
                    Assert.StartsWith("screen: E_MULTIPLAYERGAMEOVER", game.Show("screen:"));
                }
                else
                {
                    Assert.True(Pilot.RunUntil(game, (piece, along) => Metres(game) > 10, 30));
                    // Fewer than 250 behind goes on, and a lower score that comes late is ignored.
                    game.Do("opponent score 200");
                    game.Do("opponent score 100");
                    game.Do("wait 0.2");
                    Assert.StartsWith("screen: E_MULTIPLAYERHUD", game.Show("screen:"));
                    Assert.Equal("200", game.Text("m_OppScore"));
                    // A score of 400 ends the match with a loss.
                    game.Do("opponent score 400");
                    game.Do("wait 0.2");
                    Assert.StartsWith("screen: E_MULTIPLAYERGAMEOVER", game.Show("screen:"));
                }
                Assert.False((bool)Match(game).mIsWinner);
                // A loss pauses the game.
                Assert.True((bool)game.Get("GameManager", "instance").isGamePaused());
                // The loser sends its own final 'F' message, carrying the local player's name.
                byte[] final = Sent(game).Last();
                Assert.Equal((byte)'F', final[0]);
                Assert.Equal("Local Player", System.Text.Encoding.ASCII.GetString(final, 5, final[1]));

                // The opponent's answer fills in its figures; a loss counts no win.
                game.Do("opponent final 420 300 120");
                game.Do("wait 0.2");
                Assert.Equal("420", game.Text("m_OpponentScore"));
                Assert.Equal("300", game.Text("m_OpponentDistance"));
                Assert.Equal("120", game.Text("m_OpponentCoins"));
                // A loss counts no win and reports nothing to the leaderboard.
                Assert.Equal(0, (int)game.Info.MultiplayerWinCount);
                Assert.Empty(game.Get("GooglePlayGames.PlayGamesPlatform", "ReportedScores"));
                Assert.DoesNotContain(game.Log, line => line.Contains("Exception"));
            }
        }

        [Fact]
        public void FindNewOpponentGoesBackThroughTheLabIntoTheNextQuickMatch()
        {
            Game game = InMatch();
            game.Do("opponent score 400");
            game.Do("wait 0.2");
            // After the loss, FindNewOpponent returns to the lobby with the waiting popup already
            // open.
            game.Do("tap FindNewOpponent");
            Assert.True(Screen(game, "E_MUTLIPLAYER  popup: E_WAITINGFORPLAYER"));
            Join(game);
            // After the next join the opponent score and the score difference are back to 0, and
            // the new race plays.
            Assert.Equal("0", game.Text("m_OppScore"));
            Assert.Equal(0, (int)Match(game).mScoreDifference);
            Assert.True(Pilot.RunUntil(game, (piece, along) => Metres(game) > 10, 30));
            Assert.Equal("E_Playing", Match(game).e_GameState.ToString());
        }

        [Fact]
        public void ALostOpponentOrNetworkEndsTheMatchWithAnErrorAndOkGoesBackToTheLobby()
        {
            // The connection is lost at three points: during the countdown, mid-run by the
            // opponent leaving, and mid-run by the network going off.
            foreach (string when in new[] { "countdown", "run", "offline" })
            {
                Game game = Game.ToMenu();
                game.Do("tap Multiplayer_Click");
                if (when == "countdown")
                {
                    game.Do("tap QuickMatch");
                    game.Do("opponent join");
                    // The opponent joins, but only two seconds pass, so the loss falls within the
                    // countdown.
                    game.Do("wait 2");
                }
                else
                {
                    QuickMatch(game);
                    game.Do("wait 1");
                }
                game.Do(when == "offline" ? "net off" : "opponent leave");
                game.Do("wait 0.2");
                Assert.Contains("popup: E_ERROR", game.Show("screen:"));
                Assert.Equal("Error In Connection", game.Text("m_ReturnText"));
                // Only a run that has started is paused by the loss, so the countdown case skips
                // that check.
                if (when != "countdown")
                {
                    Assert.True((bool)game.Get("GameManager", "instance").isGamePaused());
                }
                // The network comes back before returning, so the next quick match in the same
                // launch can connect.
                game.Do("net on");
                game.Do("tap returnTomult");
                Assert.True(Screen(game, "E_MUTLIPLAYER  popup: E_NONE"));
                // Back in the lobby the game is no longer active, and a new quick match works.
                Assert.False((bool)game.Get("GameManager", "instance").isGameActive());
                QuickMatch(game);
            }
        }

        [Fact]
        public void CancellingTheWaitForAnInvitedFriendFailsTheRoomAndALateOpponentFindsNone()
        {
            Game game = Game.ToMenu();
            game.Do("tap Multiplayer_Click");
            game.Do("tap InviteFriends");
            game.Do("wait 0.2");
            Assert.Contains("popup: E_WAITINGFORPLAYER", game.Show("screen:"));
            game.Do("tap OnCancelClick");
            // Cancelling the wait for an invited friend fails the room.
            Assert.Contains("popup: E_ROOMSETUPFAILED", game.Show("screen:"));
            Assert.Equal("Room Setup Failed", game.Text("m_ReturnText"));
            // Once the room has failed, the host answers a join with text containing "no room".
            Assert.Contains("no room", game.Do("opponent join"));
            // This cancel closes the failure popup.
            game.Do("tap OnCancelClick");
            Assert.Equal("screen: E_MUTLIPLAYER  popup: E_NONE", game.Show("screen:"));
        }

        [Fact]
        public void AnInvitationShowsItsSenderAndTheInboxJoinsItsRoom()
        {
            Game game = Game.ToMenu();
            // The invitation banner shows its sender's name after 0.6 s and is gone three seconds
            // later, while m_Notify stays set.
            game.Do("opponent invite");
            game.Do("wait 0.6");
            Assert.Equal("Opponent", game.Text("name"));
            Assert.True((bool)Match(game).m_Notify);
            game.Do("wait 3");
            Assert.Null(game.Text("name"));

            game.Do("tap Multiplayer_Click");
            game.Do("tap Inbox");
            // Opening the inbox clears the notify flag.
            Assert.False((bool)Match(game).m_Notify);
            Assert.True(game.WaitFor(() => game.Show("screen:").Contains("popup: E_WAITINGFORPLAYER"), 2));
            game.Do("opponent join");
            Assert.True(Screen(game, "E_MULTIPLAYERHUD"));
        }

        [Fact]
        public void AnInviteOrAnInboxAcceptSetsUpItsRoomAndLosingFocusMidMatchEndsIt()
        {
            Game game = Game.ToMenu();
            game.Do("opponent invite");
            // Four seconds let the invitation banner go before the lobby opens.
            game.Do("wait 4");
            game.Do("tap Multiplayer_Click");
            foreach (string how in new[] { "InviteFriends", "Inbox" })
            {
                game.Do("tap " + how);
                game.Do("wait 0.2");
                Assert.Equal("E_SettingUp", Match(game).e_GameState.ToString());
                // Each way of starting logs a Flurry event naming how the game was joined.
                Assert.Contains("Flurry: Multiplayer {Game Played=By " + (how == "Inbox" ? "Accepting" : "Sending") + " Invitation}", game.Log);
                if (how == "InviteFriends")
                {
                    // The first cancel fails the room and the second closes the failure popup, so
                    // the inbox can then be tried.
                    game.Do("tap OnCancelClick");
                    game.Do("tap OnCancelClick");
                }
            }
            Join(game);
            game.Do("wait 1");
            // Losing focus mid-match ends it with the connection error.
            game.Do("focus off");
            Assert.Contains("popup: E_ERROR", game.Show("screen:"));
            Assert.Equal("Error In Connection", game.Text("m_ReturnText"));
        }

        [Fact]
        public void TheSplashSignInPaysNothingAndUploadsTheGoogleProfile()
        {
            Game game = Game.ToMenu();
            // The splash sign-in leaves the coins at the starting 500.
            Assert.True((bool)game.Call("UnityEngine.Social", "get_localUser").authenticated);
            Assert.Equal(500, (int)game.Info.getTotalCoins());
            // The profile upload happens after sign-in, so the test waits for it and then expects
            // exactly one form.
            Assert.True(game.WaitFor(() => ((List<Dictionary<string, string>>)game.Get("GameService", "SavedUserData")).Count > 0, 5));
            Dictionary<string, string> form = ((List<Dictionary<string, string>>)game.Get("GameService", "SavedUserData")).Single();
            Assert.Equal("local-player", form["googleId"]);
            Assert.Equal("Local Player", form["fullName"]);
            Assert.Equal("local-player@localhost", form["emailId"]);
            Assert.Equal("", form["gender"]);
            Assert.Equal("Galaxy", form["store"]);
            Assert.Equal("timerunner", form["gameId"]);
        }

        [Fact]
        public void SigningInPaysFiveThousandCoinsOnce()
        {
            Game game = Game.ToMenu();
            // The settings toggle signs out, shown by the button now reading Login.
            game.Do("tap OnSettingclick");
            game.Do("tap GoogleLogin");
            Assert.Equal("Login", game.Text("m_googleLogin"));
            game.Do("tap OnMenuClick");

            // The lobby asks to sign in first; signing in opens it and pays.
            game.Do("tap Multiplayer_Click");
            game.Do("wait 1");
            Assert.Equal("Log Into Google+ & Play With Your Friends", game.Text("m_notificationText"));
            // Yes signs in, opens the lobby and pays 5000 coins, 500 becoming 5500, and the reward
            // is recorded as received.
            game.Do("tap OnConfirmationYesClick");
            game.Do("wait 0.1");
            Assert.Equal("screen: E_MUTLIPLAYER  popup: E_SHARE_SUCCESS", game.Show("screen:"));
            Assert.Equal("You have earned 5000 coins!!", game.Text("m_Text"));
            Assert.Equal(5500, (int)game.Info.getTotalCoins());
            Assert.True((bool)game.Info.isReceivedRewardOnLogin());

            game.Do("tap OnOKClick");
            game.Do("tap menuClick");
            game.Do("tap OnSettingclick");
            // Signing out and in again from settings pays nothing more and opens no popup.
            game.Do("tap GoogleLogin");
            game.Do("tap GoogleLogin");
            game.Do("wait 0.1");
            Assert.Equal("Logout", game.Text("m_googleLogin"));
            Assert.Equal("screen: E_SETTINGS  popup: E_NONE", game.Show("screen:"));
            Assert.Equal(5500, (int)game.Info.getTotalCoins());
        }

        [Fact]
        public void AFailedSignInShowsItsPopUpAndOpensNothing()
        {
            // --signin-fails makes sign-in fail in this launch.
            Game game = Game.ToMenu(null, "--signin-fails");
            game.Do("tap Multiplayer_Click");
            game.Do("wait 1");
            game.Do("tap OnConfirmationYesClick");
            Assert.Equal("screen: E_MAINMENU  popup: E_GOOGLELOGINFAIL", game.Show("screen:"));
            Assert.Equal("G+ Login Failed", game.Text("m_ReturnText"));
            game.Do("tap returnTomult");
            Assert.Equal("screen: E_MAINMENU  popup: E_NONE", game.Show("screen:"));
            // The failed sign-in leaves the match state at E_None and the game on the main menu.
            Assert.Equal("E_None", Match(game).e_GameState.ToString());

            game.Do("tap OnAchievementClick");
            Assert.Equal("Log Into Google+ To Check Your Achievements", game.Text("m_PopUpText"));
            game.Do("tap OnConfirmationYesClick");
            Assert.Contains("popup: E_GOOGLELOGINFAIL", game.Show("screen:"));
            // The achievements prompt also fails to sign in, so no platform screen was shown and
            // no coins were paid.
            Assert.Empty(game.Get("GooglePlayGames.PlayGamesPlatform", "ShownScreens"));
            Assert.Equal(500, (int)game.Info.getTotalCoins());
        }

        [Fact]
        public void AchievementsAndLeaderboardsOpenOnceSignedIn()
        {
            Game game = Game.ToMenu();
            // Held in a variable and read again after each tap below.
            dynamic shown = game.Get("GooglePlayGames.PlayGamesPlatform", "ShownScreens");
            game.Do("tap OnSettingclick");
            game.Do("tap GoogleLogin");
            game.Do("tap OnMenuClick");

            game.Do("tap OnLeaderboardClick");
            Assert.Equal("Log Into Google+ To Compete With Your Friends", game.Text("m_PopUpText"));
            game.Do("tap OnConfirmationYesClick");
            game.Do("wait 0.1");
            // The leaderboard prompt's Yes signs in, shows the leaderboard and pays the sign-in
            // reward.
            Assert.Equal(new[] { "leaderboard" }, ((List<string>)shown).ToArray());
            Assert.Contains("popup: E_SHARE_SUCCESS", game.Show("screen:"));
            game.Do("tap OnOKClick");
            game.Do("tap OnAchievementClick");
            game.Do("tap Multiplayer_Click");
            game.Do("tap ShowMultiplayerLeaderboard");
            // Achievements and the multiplayer leaderboard add their screens in order, and the
            // last one carries its leaderboard id.
            Assert.Equal(new[] { "leaderboard", "achievements", "leaderboard:LEADERBOARD_ID" }, ((List<string>)shown).ToArray());

            game.Do("net off");
            game.Do("tap ShowMultiplayerLeaderboard");
            Assert.Contains("popup: E_NO_INTERNET", game.Show("screen:"));
            // Offline, the tap opens only the no-internet popup and the count stays at 3.
            Assert.Equal(3, (int)shown.Count);
        }

        [Fact]
        public void FacebookLoginTogglesUploadsTheProfileAndPaysOnce()
        {
            Game game = Game.ToMenu();
            // Waits for the splash upload first, so the Facebook upload is the second form.
            Assert.True(game.WaitFor(() => ((List<Dictionary<string, string>>)game.Get("GameService", "SavedUserData")).Count == 1, 5));
            game.Do("tap OnSettingclick");
            game.Do("tap FacebookLogin");
            game.Do("wait 0.2");
            // The Facebook login pays 5000 coins, 500 becoming 5500, and uploads its own profile
            // form.
            Assert.Equal("Logout", game.Text("m_fbLogin"));
            Assert.Contains("popup: E_SHARE_SUCCESS", game.Show("screen:"));
            Assert.Equal(5500, (int)game.Info.getTotalCoins());
            Assert.True(game.WaitFor(() => ((List<Dictionary<string, string>>)game.Get("GameService", "SavedUserData")).Count == 2, 5));
            Dictionary<string, string> form = ((List<Dictionary<string, string>>)game.Get("GameService", "SavedUserData"))[1];
            Assert.Equal("local-fb-user", form["facebookId"]);
            Assert.Equal("Local Player", form["fullName"]);
            Assert.Equal("local-player@localhost", form["emailId"]);
            Assert.Equal("", form["birthDate"]);
            Assert.Equal("Galaxy", form["store"]);

            game.Do("tap OnOKClick");
            // Logging out and in again pays nothing more and opens no popup.
            game.Do("tap FacebookLogin");
            Assert.Equal("Login", game.Text("m_fbLogin"));
            game.Do("tap FacebookLogin");
            game.Do("wait 0.2");
            Assert.Equal("Logout", game.Text("m_fbLogin"));
            Assert.Equal("screen: E_SETTINGS  popup: E_NONE", game.Show("screen:"));
            Assert.Equal(5500, (int)game.Info.getTotalCoins());

            // Offline, the toggle opens the no-internet popup and leaves the login state as it
            // was.
            game.Do("net off");
            game.Do("tap FacebookLogin");
            Assert.Contains("popup: E_NO_INTERNET", game.Show("screen:"));
            Assert.Equal("Logout", game.Text("m_fbLogin"));
        }

        [Fact]
        public void AShareFromTheGameOverScreenPaysOnce()
        {
            Game game = Pilot.StartRun();
            Assert.True(Screen(game, "E_REVIVAL", 60));
            game.Do("tap skipClick");
            // After skipping the revival, four seconds give the game over screen time to show.
            game.Do("wait 4");
            Assert.StartsWith("screen: E_GAMEOVER", game.Show("screen:"));
            int total = (int)game.Info.getTotalCoins();
            dynamic posts = game.Get("FB", "Posts");

            game.Do("tap Share");
            // The 5000-coin offer appears only before the first share; the second share pays
            // nothing.
            Assert.Equal("Share With Your Friends & Earn 5000 Coins", game.Text("m_shareText"));
            game.Do("tap FBShare");
            game.Do("wait 0.2");
            Assert.Contains("popup: E_SHARE_SUCCESS", game.Show("screen:"));
            Assert.Equal(total + 5000, (int)game.Info.getTotalCoins());
            Assert.Equal(1, (int)posts.Count);
            // The post quotes the distance without its " m" suffix and the score as they appear on
            // screen.
            Assert.Equal("I ran about " + game.Text("m_DistanceCount").Replace(" m", "") + " meters and scored "
                + game.Text("m_ScoreCount") + " score. Try and outrun me if you can.", (string)posts[0].LinkDescription);

            game.Do("tap OnOKClick");
            game.Do("tap Share");
            Assert.Equal("Share With Your Friends", game.Text("m_shareText"));
            game.Do("tap FBShare");
            game.Do("wait 0.2");
            Assert.Equal(2, (int)posts.Count);
            Assert.Equal(total + 5000, (int)game.Info.getTotalCoins());

            // Google+ shares through the plug-in's activity.
            game.Do("tap GooglePlusShare");
            // The Google+ share starts one intent for the plug-in's activity, with the share text
            // in its extras.
            dynamic intents = game.Get("android.app.Activity", "StartedIntents");
            Assert.Equal(1, (int)intents.Count);
            Assert.Equal("com.plugin.googleplus.GoogleActivity", (string)intents[0].ClassName);
            Assert.Equal("Hurrah! I just ran a marathon in Time Runner! Try and outrun me if you can.", (string)intents[0].Extras["ShareString"]);
            game.Do("tap OnCancelClick");
            Assert.Equal("screen: E_GAMEOVER  popup: E_NONE", game.Show("screen:"));
        }

        [Fact]
        public void AVideoOfferedOnTheMenuGivesOneDiamondAndNoVideoNoOffer()
        {
            // A first launch whose award and menu overlay are saved (a settings change saves).
            string data = Game.NewDataDir();
            Game first = Game.ToMenu(data);
            first.Do("tap OnSettingclick");
            // Tapping the tutorial toggle twice restores it and still saves.
            first.Do("tap OnTutorialClick");
            first.Do("tap OnTutorialClick");

            // The menu offers the video on one entry in five: find a launch that rolls it.
            Game game = null;
            string seed = null;
            // Seeds 1 to 40 are tried, each a new launch on the same folder, until one shows the
            // video popup; that seed is kept for the check below.
            for (int s = 1; s <= 40 && game == null; s++)
            {
                Game next = Game.Launch(data, "--video", "--seed", s.ToString());
                Assert.True(Screen(next, "E_MAINMENU", 15));
                if (next.Show("screen:").Contains("popup: E_VIDEOAD"))
                {
                    game = next;
                    seed = s.ToString();
                }
            }
            Assert.NotNull(game);
            Assert.Equal("Watch a video to earn 1 Diamond.", game.Text("m_PopUpText"));
            int diamonds = (int)game.Info.getDiamond();
            // Yes plays one video and pays one diamond, then shows the reward popup.
            game.Do("tap OnConfirmationYesClick");
            game.Do("wait 0.2");
            Assert.Equal("screen: E_MAINMENU  popup: E_VIDEOADREWARD", game.Show("screen:"));
            Assert.Equal(diamonds + 1, (int)game.Info.getDiamond());
            Assert.Equal(1, (int)game.Get("AdColony", "VideosShown").Count);
            game.Do("tap OnOKClick");
            Assert.Equal("screen: E_MAINMENU  popup: E_NONE", game.Show("screen:"));

            // The same seed without --video offers nothing, so the offer depends on a video being
            // ready.
            Game none = Game.Launch(data, "--seed", seed);
            Assert.True(Screen(none, "E_MAINMENU", 15));
            none.Do("wait 1");
            Assert.Equal("screen: E_MAINMENU  popup: E_NONE", none.Show("screen:"));
        }

        [Fact]
        public void BannersShowOnTheLobbyAndStoresAndHideOnTheMenu()
        {
            Game game = Game.ToMenu();
            // Reads the static BannerShown flag again at each call.
            System.Func<bool> banner = () => (bool)game.Get("GoogleMobileAds.Api.BannerView", "BannerShown");
            Assert.False(banner());
            game.Do("tap Multiplayer_Click");
            Assert.True(banner());
            game.Do("tap menuClick");
            Assert.False(banner());
            game.Do("tap shop_Button_Click");
            Assert.True(banner());
        }

        [Fact]
        public void TheAdsDebugPanelCachesAndShowsInterstitials()
        {
            Game game = Game.ToMenu(null, "--ads-debug");
            // A plain launch lists no debug panel button, so the panel comes from --ads-debug.
            Assert.DoesNotContain("[CBShowBtn]", Game.ToMenu().Show("buttons:"));
            game.Do("tap CBCacheBtn");
            game.Do("tap CBShowBtn");
            Assert.Equal(new[] { "Default" }, ((List<string>)game.Get("Chartboost.CBBinding", "Shown")).ToArray());

            // MoPub's interstitial is requested at start; another needs a new request.
            game.Do("tap MoPubDebugUI");
            game.Do("tap MoPubDebugUI");
            Assert.Equal(1, (int)game.Get("MoPubAndroid", "InterstitialsShown"));
            game.Do("tap MoPub");
            game.Do("tap MoPubDebugUI");
            Assert.Equal(2, (int)game.Get("MoPubAndroid", "InterstitialsShown"));

            // With no video ready, the panel's video button offers nothing.
            game.Do("tap AdColony");
            Assert.Equal("screen: E_MAINMENU  popup: E_NONE", game.Show("screen:"));
        }
    }
}
