/*
 * Drives the game's credit features end to end through GameSession. Each test builds a script of
 * waits, clicks, typed input and screen dumps, and runs it as one or more starts of the game. It
 * then checks the printed screen text, the server's request log and the game's error output. Files
 * under Resources/ or data/ are edited before the first start, and save files between starts, to
 * reach states such as a finished job, used-up limits or a second device. Coin checks count from a
 * starting balance of 3000.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class CreditTests
    {
        /// <summary>
        /// Screen paths name a node by its chain of parents, and #1 picks the first cloned row; the
        /// two task prefixes end in a slash so a child such as m_BtnFinish can be appended.
        /// </summary>
        private const string SignDay1 = "CreditSignPanel/m_TrsItemParent/m_ItemBase(Clone)#1/m_BtnSign";
        private const string DailyTask1 = "CreditTaskPanel/m_DailyTaskGroup/m_Scroll/m_Content/m_ItemBase(Clone)#1/";
        private const string Achievement1 = "CreditTaskPanel/m_AchievementGroup/m_Scroll/m_Content/m_ItemBase(Clone)#1/";

        [Fact]
        public void SigningInPaysTheDayAndHidesTheMark()
        {
            using (var game = new GameSession())
            {
                // The first wait lets the start finish before the main screen is clicked; all
                // commands run in one start of the game, and show prints the screen that the
                // asserts search.
                string screen = game.Run("wait 4", "click MainPanel/m_BtnSign", "wait 0.5", "click " + SignDay1, "wait 1", "show");
                // The server log keeps every request of the session, so the claim is found by its
                // mission id; the trailing ampersand stops a longer id that begins with sign_1
                // from matching.
                Assert.Contains("mission_id=sign_1&", game.ServerLog);
                Assert.Contains("GetPropertyPanel/m_TxtMainValue  Text \"恭喜获得<color=#E65D27FF>100</color>金币\"", screen);
                // The 3000 at the start plus the day's 100 gives 3100.
                Assert.Contains("MainPanel/m_TxtCoins  Text \"金币: 3100\"", screen);
                // A node absent from the printed screen means the unsigned mark on the main screen
                // is gone.
                Assert.DoesNotContain("MainPanel/m_ImgUnSign", screen);
                // Button(off) is how the screen prints a button that can't be clicked, so the day
                // can't be signed twice.
                Assert.Contains(SignDay1 + "  Button(off)", screen);
            }
        }

        [Fact]
        public void AnAdDoublesTheReward()
        {
            using (var game = new GameSession())
            {
                // The double button is pressed in the same start, while the reward popup from the
                // sign-in is open.
                string screen = game.Run("wait 4", "click MainPanel/m_BtnSign", "wait 0.5", "click " + SignDay1, "wait 1",
                    "click GetPropertyPanel/m_BtnDouble", "wait 1.5", "show");
                Assert.Contains("/mission/api/v1/multiply?", game.ServerLog);
                // 100 for signing plus 100 more from the multiply request: 3000 + 200 = 3200.
                Assert.Contains("MainPanel/m_TxtCoins  Text \"金币: 3200\"", screen);
                Assert.Contains("金币*2\"", screen);
            }
        }

        [Fact]
        public void ACompletedDailyTaskIsClaimedOnce()
        {
            using (var game = new GameSession())
            {
                // The second click comes after show, so the shown screen already holds the claimed
                // label; the game refuses the click on a claimed task and prints its error to the
                // same output.
                string screen = game.Run("wait 4", "click MainPanel/m_BtnTask", "wait 0.5", "click " + DailyTask1 + "m_BtnFinish", "wait 1", "show",
                    "click " + DailyTask1 + "m_BtnFinish", "wait 1");
                // Two clicks, yet only one claim request reaches the server.
                Assert.Equal(1, StartTests.Count(game.ServerLog, "mission_id=daily_checkin&"));
                Assert.Contains(DailyTask1 + "m_TxtBtnFinish  Text \"已领取\"", screen);
                Assert.Contains("error: the Button at '" + DailyTask1 + "m_BtnFinish' is not interactable", screen);
                // One daily task pays 100: 3000 + 100.
                Assert.Contains("MainPanel/m_TxtCoins  Text \"金币: 3100\"", screen);
            }
        }

        [Fact]
        public void AnAchievementCompletesOverSeveralStartsAndIsClaimed()
        {
            using (var game = new GameSession())
            {
                // Each Run is a separate start on the same save folder, so these two bare starts
                // and the third one below make three logins, which the achievement shows as 3/3.
                game.Run("wait 3");
                game.Run("wait 3");
                string screen = game.Run("wait 3", "click MainPanel/m_BtnTask", "wait 0.5", "click " + Achievement1 + "m_BtnFinish", "wait 1", "show");
                Assert.Contains("mission_id=achieve_login3&", game.ServerLog);
                Assert.Contains(Achievement1 + "m_TxtProgress  Text \"3/3\"", screen);
                // The three-login achievement pays 300.
                Assert.Contains("GetPropertyPanel/m_TxtMainValue  Text \"恭喜获得<color=#E65D27FF>300</color>金币\"", screen);
            }
        }

        [Fact]
        public void TheLuckyDrawPaysADrawnRuleAndCountsTheDay()
        {
            using (var game = new GameSession())
            {
                // Opening the draw panel and drawing once spends one of the day's draws.
                string screen = game.Run("wait 4", "click MainPanel/m_BtnDraw", "wait 0.3", "click CreditDrawPanel/m_BtnDraw", "wait 1.5", "show");
                Assert.Contains("mission_id=egg&", game.ServerLog);
                // One draw used out of the day's ten leaves nine.
                Assert.Contains("CreditDrawPanel/m_TxtTimes  Text \"今日剩余抽奖次数:9\"", screen);
                // The test checks only that the reward popup opened, not which rule was drawn.
                Assert.Contains("== GetPropertyPanel ==", screen);
            }
        }

        [Fact]
        public void AJackpotDrawSpendsAChanceAndShowsTheOutcome()
        {
            // Both starts use the same script, so the second start opens the jackpot panel again,
            // this time with the edited save.
            string[] draw = { "wait 4", "click MainPanel/m_BtnAct", "wait 0.3", "click CreditJackpotPanel/m_BtnDraw", "wait 3", "show" };
            using (var game = new GameSession())
            {
                // Every jackpot item gives at most one win's worth, the pieces as well as the coins.
                foreach (string row in new[] { "\t0\t25\t", "\t0\t15\t", "\t0\t5\t", "\t1\t10\t" })
                {
                    // EditData throws when text is missing, so all four rows must exist in the
                    // session's copy; for each row, only the field right after the matched prefix
                    // changes from 0 to 1.
                    game.EditData("Resources/Data/creditJackpotItem.txt", row + "0\t", row + "1\t");
                }
                // This is the session's first start, so the server comes up here, after the edits.
                string screen = game.Run(draw);
                // One draw from the initial eight chances leaves seven.
                Assert.Contains("CreditJackpotPanel/m_TxtChance  Text \"剩余抽奖次数:7\"", screen);
                Assert.Contains("CreditJackpotPopPanel/m_TxtDes  Text \"恭喜获得", screen);

                // Every item has given its most: the draw falls back to a coin prize.
                game.EditSave("CreditJackpotData", "\"m_DrawNum\":\\d+", "\"m_DrawNum\":100");
                // The second start reads the edited draw number, and its popup must still announce
                // a win, now from the fallback prize.
                screen = game.Run(draw);
                Assert.Contains("CreditJackpotPopPanel/m_TxtDes  Text \"恭喜获得", screen);
            }
        }

        [Fact]
        public void ThePrizeAddressIsKeptForAClaim()
        {
            using (var game = new GameSession())
            {
                // The first confirm is clicked with every field empty and the screen is then
                // shown, so that screen must still list the address panel; after the three fields
                // are typed, the second confirm closes it.
                string screen = game.Run("wait 4", "click MainPanel/m_BtnAct", "wait 0.3", "click CreditJackpotPanel/m_PrizeGroup/m_BtnAddress", "wait 0.3",
                    "click CreditPrizeAddressPanel/m_BtnConfirm", "show",
                    "type CreditPrizeAddressPanel/m_InputName 张三", "type CreditPrizeAddressPanel/m_InputAddr 北京市海淀区1号",
                    "type CreditPrizeAddressPanel/m_InputPhone 13800000000", "click CreditPrizeAddressPanel/m_BtnConfirm", "wait 0.3", "show");
                // Each show dump begins with the main header, so its last occurrence splits the
                // output into the screens before the filled-in confirm and the screen after it.
                int split = screen.LastIndexOf("== MergePanel ==");
                Assert.Contains("== CreditPrizeAddressPanel ==", screen.Substring(0, split));
                Assert.DoesNotContain("== CreditPrizeAddressPanel ==", screen.Substring(split));
                // The typed phone number must reach the saved preferences file in the main
                // device's save folder.
                Assert.Contains("13800000000", System.IO.File.ReadAllText(System.IO.Path.Combine(game.SaveFolder, "PlayerPrefs.json")));
            }
        }

        [Fact]
        public void AWorkJobPaysWhenDone()
        {
            using (var game = new GameSession())
            {
                // The first job is started, then the second job's start button is clicked while
                // the first job runs; that second click brings up the already-earning message.
                string screen = game.Run("wait 3", "click MainPanel/m_WorkBtn", "wait 0.3",
                    "click CreditWorkPanel/m_WorkGroup/m_ScrollRectContent/m_Prefab(Clone)#1/m_GoWorkBtn", "wait 0.5",
                    "click CreditWorkPanel/m_WorkGroup/m_ScrollRectContent/m_Prefab(Clone)#2/m_GoWorkBtn", "wait 0.3", "show");
                Assert.Contains("FloatMessage/Text  Text \"已经在挣钱中了\"", screen);

                // The job's minute has passed.
                game.EditSave("CreditWorkData", "\"endTimeStamp\":\"\\d+\"", "\"endTimeStamp\":\"1000000000000\"");
                // The finished job's coin pop holds the get button that claims the pay.
                screen = game.Run("wait 3", "click MainPanel/m_WorkBtn", "wait 0.3",
                    "click CreditWorkPanel/m_CoinPos/m_IetmPopPrefab(Clone)/m_GetButton", "wait 1", "show");
                Assert.Contains("mission_id=work_1&", game.ServerLog);
                // After the claim the balance is 200 above the starting 3000.
                Assert.Contains("MainPanel/m_TxtCoins  Text \"金币: 3200\"", screen);
            }
        }

        [Fact]
        public void CoinsAreWithdrawnWithNameAndIdCard()
        {
            using (var game = new GameSession())
            {
                // Edited before the first start, because the session brings the server up with
                // that start.
                game.EditData("data/withdraw.json", "\"limit\": 0", "\"limit\": 1");
                // The first commit click has both fields empty and gets a float message; the
                // second, after a name and an ID number are typed, sends the request.
                string screen = game.Run("wait 4", "click MainPanel/m_BtnMine", "click MyInfoPanel/m_BtnWithdraw", "wait 1.5",
                    "click CreditWithdrawPanel/m_BtnWithdraw", "wait 0.3", "click CreditWithdrawCommitPanel/m_BtnWithdraw", "show",
                    "type CreditWithdrawCommitPanel/m_InputName 张三", "type CreditWithdrawCommitPanel/m_InputID 110101199001011234",
                    "click CreditWithdrawCommitPanel/m_BtnWithdraw", "wait 1.5", "show");
                Assert.Contains("FloatMessage/Text  Text \"姓名或身份证号不能为空\"", screen);
                // The withdraw request carries the option id and the typed name.
                Assert.Contains("mission_id=withdraw_0_3&real_name=张三", game.ServerLog);
                // The withdrawal leaves the balance at 0.
                Assert.Contains("MainPanel/m_TxtCoins  Text \"金币: 0\"", screen);
                // Only the last screen is searched, and by then the withdraw panel has closed.
                Assert.DoesNotContain("== CreditWithdrawPanel ==", screen.Substring(screen.LastIndexOf("== MergePanel ==")));

                // Every option has reached its limit: the panel still opens, with no option.
                game.EditSave("CreditLocalData", "\"lstRecords\":\\[\"withdraw_0_3\"\\]",
                    "\"lstRecords\":[\"withdraw_0_3\",\"withdraw_1\",\"withdraw_5\",\"withdraw_10\",\"withdraw_50\",\"withdraw_100\"]");
                screen = game.Run("wait 4", "click MainPanel/m_BtnMine", "click MyInfoPanel/m_BtnWithdraw", "wait 1.5", "show");
                // The panel's name label is still filled, which shows the panel opened with no
                // options.
                Assert.Contains("CreditWithdrawPanel/m_TxtName  Text \"用户100001\"", screen);
                // GameLog holds only the error output of the latest start, here the one with every
                // option used.
                Assert.DoesNotContain("Exception", game.GameLog);
            }
        }

        [Fact]
        public void WithdrawSignInWaitsForTenMinutesOfPlay()
        {
            using (var game = new GameSession())
            {
                // A fresh player has no play time yet, so the first sign-in item is disabled and
                // its progress reads 0 of 10 minutes.
                string screen = game.Run("wait 4", "click MainPanel/m_BtnMine", "click MyInfoPanel/m_BtnWithdraw", "wait 1", "show");
                Assert.Contains("CreditWithdrawPanel/m_SignGroup/SignItem#1/m_BtnSign  Button(off)", screen);
                Assert.Contains("CreditWithdrawPanel/m_SignGroup/SignItem#1/m_TxtProgress  Text \"0/10分钟\"", screen);
            }
        }

        [Fact]
        public void WeChatIsBoundFromTheWithdrawPanel()
        {
            using (var game = new GameSession())
            {
                // Binding sends a request to the server, and the two-second wait gives it time to
                // return.
                string screen = game.Run("wait 4", "click MainPanel/m_BtnMine", "click MyInfoPanel/m_BtnWithdraw", "wait 1",
                    "click CreditWithdrawPanel/m_BtnBind", "wait 2", "show");
                Assert.Contains("/app_login/api/v1/bind?", game.ServerLog);
                Assert.Contains("CreditWithdrawPanel/m_TxtWechat  Text \"微信用户", screen);
                // The bind button disappears from the screen once an account is bound.
                Assert.DoesNotContain("CreditWithdrawPanel/m_BtnBind", screen);
            }
        }

        [Fact]
        public void SharingSendsTheInviteSlogan()
        {
            using (var game = new GameSession())
            {
                // The share button is clicked after show, so the screen holds the panel as it was
                // before sharing.
                string screen = game.Run("wait 4", "click MainPanel/m_BtnMine", "click MyInfoPanel/m_BtnShare", "wait 1", "show",
                    "click CreditInvitationPanel/m_BtnShare");
                Assert.Contains("CreditInvitationPanel/m_TxtInvited  Text \"已邀请好友：0人\"", screen);
                // The code is the first run of six capitals or digits in the invite code label.
                string code = Regex.Match(screen, "CreditInvitationPanel/m_TxtInviteCode  Text \"[^A-Z0-9]*([A-Z0-9]{6})").Groups[1].Value;
                // The game's error output must record the share, with the code inside both quoted
                // strings it prints.
                Assert.Matches("\\[SDK stand-in: share\\] shared \"[^\"]*" + code + "[^\"]*\" / \"[^\"]*" + code, game.GameLog);
            }
        }

        [Fact]
        public void AnInviterCodeBindsOnceAndPays()
        {
            using (var game = new GameSession())
            {
                // RunAs uses a second device folder against the same server, so the inviter gets
                // its own account and code.
                string inviter = game.RunAs("inviter", "wait 4", "click MainPanel/m_BtnMine", "wait 0.3", "show");
                // The inviter's code is read from its info screen.
                string code = Regex.Match(inviter, "邀请码:([A-Z0-9]+)").Groups[1].Value;
                string screen = game.Run("wait 4", "click MainPanel/m_BtnMine", "click MyInfoPanel/m_BtnGetInvite", "wait 0.3",
                    "type CreditGetInvitationPanel/m_InputCode " + code, "click CreditGetInvitationPanel/m_BtnConfirm", "wait 1", "show");
                // Binding a code pays 500: 3000 + 500 = 3500.
                Assert.Contains("FloatMessage/Text  Text \"成功受邀,奖励500金币\"", screen);
                Assert.Contains("MainPanel/m_TxtCoins  Text \"金币: 3500\"", screen);

                // A later start on the same device enters the code again and gets a popup instead
                // of a second reward.
                screen = game.Run("wait 4", "click MainPanel/m_BtnMine", "click MyInfoPanel/m_BtnGetInvite", "wait 0.3",
                    "type CreditGetInvitationPanel/m_InputCode " + code, "click CreditGetInvitationPanel/m_BtnConfirm", "wait 1", "show");
                Assert.Contains("CreditCommonPopPanel/m_TxtMsg  Text \"已经填写过邀请码\"", screen);
            }
        }

        [Fact]
        public void OnlyInviteesWithTheNeededCoinsQualify()
        {
            using (var game = new GameSession())
            {
                // A friend qualifies at 3600 coins: 3000 to start, 500 for the code, 100 for a sign-in.
                game.EditData("data/remoteconf.json", "\"invite_need\": \"5|50000\"", "\"invite_need\": \"5|3600\"");
                // The main device is the inviter here, and its first start brings the server up
                // after the edit.
                string inviter = game.Run("wait 4", "click MainPanel/m_BtnMine", "wait 0.3", "show");
                string code = Regex.Match(inviter, "邀请码:([A-Z0-9]+)").Groups[1].Value;
                string[] bind = { "wait 4", "click MainPanel/m_BtnMine", "click MyInfoPanel/m_BtnGetInvite", "wait 0.3",
                    "type CreditGetInvitationPanel/m_InputCode " + code, "click CreditGetInvitationPanel/m_BtnConfirm", "wait 1" };
                // friend1 binds and then signs in: 3000 + 500 + 100 = 3600, which meets the need.
                game.RunAs("friend1", bind.Concat(new[] { "click MainPanel/m_BtnSign", "wait 0.5", "click " + SignDay1, "wait 1" }).ToArray());
                // friend2 only binds and stays at 3500, below the need.
                game.RunAs("friend2", bind);

                string screen = game.Run("wait 4", "click MainPanel/m_BtnMine", "click MyInfoPanel/m_BtnShare", "wait 1", "show");
                Assert.Contains("CreditInvitationPanel/m_TxtInvited  Text \"已邀请好友：2人\"", screen);
                // Both friends count as invited, but only friend1 counts as qualified.
                Assert.Contains("CreditInvitationPanel/m_TxtValid  Text \"达标人数：1人\"", screen);
            }
        }

        [Fact]
        public void MyInfoShowsCoinsCashNameAndInviteCode()
        {
            using (var game = new GameSession())
            {
                string screen = game.Run("wait 4", "click MainPanel/m_BtnMine", "wait 0.3", "show");
                // A new player starts with 3000 coins.
                Assert.Contains("MyInfoPanel/m_TxtCoins  Text \"3000\"", screen);
                Assert.Contains("MyInfoPanel/m_TxtCredits  Text \"0.30\"", screen);
                Assert.Contains("MyInfoPanel/m_TxtName  Text \"用户100001\"", screen);
                // The code is six characters, each a capital or a digit.
                Assert.Matches("MyInfoPanel/m_TxtInviteCode  Text \"邀请码:[A-Z0-9]{6}\"", screen);
            }
        }

        [Fact]
        public void LoggingOutQuitsAndTheNextStartRegistersAnew()
        {
            using (var game = new GameSession())
            {
                // The version label is read on the settings screen before logout; confirming
                // logout ends the game, so the second show prints nothing.
                string screen = game.Run("wait 4", "click MainPanel/m_BtnMine", "click MyInfoPanel/m_BtnSetting", "wait 0.3", "show",
                    "click SettingPanel/m_BtnLogout", "wait 0.3", "click CreditLogoutPanel/m_BtnConfirm", "wait 1", "show");
                Assert.Contains("SettingPanel/m_TxtVer  Text \"1.0.0\"", screen);
                // Only the first show's main header appears in the output.
                Assert.Equal(1, StartTests.Count(screen, "== MainPanel =="));

                // A new start on the same device after the logout.
                game.Run("wait 4");
                // The first start and this new one each sent a register request.
                Assert.Equal(2, StartTests.Count(game.ServerLog, "/app_login/api/v1/register?"));
            }
        }

        [Fact]
        public void ATappedDroppedCoinPays()
        {
            using (var game = new GameSession())
            {
                // Cutting the drop delay from 30 to 5 lets the coin appear within the seven-second
                // wait.
                game.EditData("Resources/Data/creditConst.txt", "DAILY_DROP_DELAY\t30", "DAILY_DROP_DELAY\t5");
                // The first show proves the coin is on screen before it is tapped.
                string screen = game.Run("wait 7", "show", "click WorldUIPanel/m_Coin/m_BtnCoin", "wait 1", "show");
                Assert.Contains("WorldUIPanel/m_Coin/m_TxtGas  Text \"+50\"", screen);
                Assert.Contains("mission_id=daily_dropcoin&", game.ServerLog);
                // 3000 + 50 = 3050.
                Assert.Contains("MainPanel/m_TxtCoins  Text \"金币: 3050\"", screen);
            }
        }

        [Fact]
        public void AClosedRewardPopupPopsACoinThatPaysOnceWhileTheDayHasPopsLeft()
        {
            const string Coin = "CreditPopPrizePanel/m_PrizeItem/m_BtnCoin";
            // Breaking the egg opens the reward popup; closing that popup is what brings up the
            // coin.
            string[] eggThenClose = { "wait 4", "click CreditTopEntryPanel/m_BtnBreakEgg", "click CreditBreakEggPanel/m_BtnEgg", "wait 1",
                "click GetPropertyPanel/m_BtnClose", "wait 0.7", "show" };
            using (var game = new GameSession())
            {
                // The coin is clicked twice with no wait between; the output is split on the main
                // header into the screen before the clicks and the screen after them.
                string[] screens = game.Run(eggThenClose.Concat(new[] { "click " + Coin, "click " + Coin, "wait 1", "show" }).ToArray())
                    .Split("== MergePanel ==", StringSplitOptions.RemoveEmptyEntries);
                // The balance after the egg is read rather than assumed, because the egg's payout
                // varies.
                int coins = int.Parse(Regex.Match(screens[0], "MainPanel/m_TxtCoins  Text \"金币: (\\d+)\"").Groups[1].Value);
                Assert.Contains("CreditPopPrizePanel/m_PrizeItem/m_TxtGas  Text \"+50\"", screens[0]);
                // Only one pop-coin claim is sent despite the double click.
                Assert.Equal(1, StartTests.Count(game.ServerLog, "mission_id=daily_popcoin&multiple=1&cost=0&bonus=50&"));
                Assert.Contains("FloatMessage/Text  Text \"金币+50\"", screens[1]);
                Assert.Contains("MainPanel/m_TxtCoins  Text \"金币: " + (coins + 50) + "\"", screens[1]);
                Assert.DoesNotContain("CreditPopPrizePanel", screens[1]);

                // Raising the saved pop count to 20 leaves the day no pops, so closing the next
                // egg reward brings up no coin.
                game.EditSave("CreditLocalData", "\"popBonusCount\":1", "\"popBonusCount\":20");
                Assert.DoesNotContain("CreditPopPrizePanel", game.Run(eggThenClose));
                // Both starts sent an egg request.
                Assert.Equal(2, StartTests.Count(game.ServerLog, "mission_id=egg&"));
            }
        }

        [Fact]
        public void WithoutTheServerTheClaimReportsANetworkError()
        {
            using (var game = new GameSession())
            {
                // The first start registers while the server is still up.
                game.Run("wait 4");
                // With the server killed, later requests get no answer.
                game.StopServer();
                // The six-second wait gives the claim time to time out.
                string screen = game.Run("wait 1", "click MainPanel/m_BtnSign", "wait 0.5", "click " + SignDay1, "wait 6", "show");
                // The timeout shows a popup, and the connection failure is written to the error
                // output.
                Assert.Contains("CreditCommonPopPanel/m_TxtMsg  Text \"网络请求超时，请重试\"", screen);
                Assert.Contains("网络连接失败,请检查网络", game.GameLog);
            }
        }
    }
}
