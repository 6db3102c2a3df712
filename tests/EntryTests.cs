/*
 * Opens the screens reached from the entry panel above the main screen: the wheel, the ranking,
 * the achievements and the golden egg. Each test scripts a start of the game through GameSession
 * and checks the printed screen and the server's request log. Where a test needs a particular
 * state, it first edits the wheel table or the save.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The credit screens that the entry panel on the main screen opens.
    /// </summary>
    public class EntryTests
    {
        [Fact]
        public void TheEntryPanelShowsItsButtonsAndASpinPaysTheLandedAmountOnce()
        {
            using (var game = new GameSession())
            {
                // Every slot of the test's wheel pays, so the spin always submits.
                game.EditData("Resources/Data/creditWheel.txt", "谢谢参与\tCoin\t\t\t0\t15", "谢谢参与\tCoin\t\t\t0\t0");
                // The wheel button is clicked twice, half a second apart, so the second click
                // lands while the wheel is still turning.
                string screen = game.Run("wait 4", "show", "click CreditTopEntryPanel/m_BtnWheel", "wait 0.3", "show",
                    "click CreditWheelPanel/m_BtnWheel", "wait 0.5", "click CreditWheelPanel/m_BtnWheel", "wait 5", "show");
                foreach (string button in new[] { "m_BtnWheel", "m_BtnRank", "m_BtnAchievement", "m_BtnBreakEgg" })
                {
                    Assert.Contains("CreditTopEntryPanel/" + button + "  Button", screen);
                }
                Assert.Contains("CreditWheelPanel/m_TrsItemParent/m_ObjItemBase(Clone)#8/m_TxtDes  Text \"1000\\n金币\"", screen);
                // The count reads 10 before the spin.
                Assert.Contains("CreditWheelPanel/m_TxtWheelCount  Text \"10\"", screen);
                Assert.Contains("CreditWheelPanel/m_TxtWheelCount  Text \"9\"", screen);
                // The second click spends no spin, so the count never drops to 8.
                Assert.DoesNotContain("CreditWheelPanel/m_TxtWheelCount  Text \"8\"", screen);

                Assert.Equal(1, StartTests.Count(game.ServerLog, "mission_id=daily_roulette&"));
                // The landed amount is read from the bonus field of the request and must match the
                // points label: 3000 plus that amount.
                int amount = int.Parse(Regex.Match(game.ServerLog, "mission_id=daily_roulette&.*&bonus=(\\d+)&").Groups[1].Value);
                Assert.Contains("CreditWheelPanel/m_TxtPts  Text \"我的金币:\\n" + (3000 + amount) + "\"", screen);
            }
        }

        [Fact]
        public void TheRankingListsTheRemotePlayersAndThisPlayerHighestCoinsFirst()
        {
            using (var game = new GameSession())
            {
                string screen = game.Run("wait 4", "click CreditTopEntryPanel/m_BtnRank", "wait 1", "show");
                // Rows 1 to 5 are the remote players, and row 6 is this player, whose 3000 coins
                // is the lowest.
                const string Rows = "CreditRankPanel/m_Scroll/m_Content/m_ItemBase(Clone)#";
                Assert.Contains(Rows + "1/m_TxtName  Text \"快乐车神\"", screen);
                Assert.Contains(Rows + "1/m_TxtValue  Text \"1288000\"", screen);
                Assert.Contains(Rows + "5/m_TxtName  Text \"小小车迷\"", screen);
                Assert.Contains(Rows + "6/m_TxtName  Text \"用户100001\"", screen);
                Assert.Contains(Rows + "6/m_TxtValue  Text \"3000\"", screen);
            }
        }

        [Fact]
        public void TheAchievementsPanelListsTheAchievementsAndClaimsACompletedOne()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 3");
                // After one start the login achievement stands at 1 of 3; raising it to 2 lets the
                // next start bring it to 3 of 3.
                game.EditSave("CreditLocalData", "\"current\":1,\"goal\":3", "\"current\":2,\"goal\":3");
                const string Row = "CreditAchievementPanel/m_Scroll/m_Content/m_ItemBase(Clone)#";
                string screen = game.Run("wait 3", "click CreditTopEntryPanel/m_BtnAchievement", "wait 0.3", "show",
                    "click " + Row + "1/m_BtnFinish", "wait 1", "show");
                Assert.Contains(Row + "1/m_TxtProgress  Text \"3/3\"", screen);
                // Row 4 is a video-count achievement with a goal of 20.
                Assert.Contains(Row + "4/m_TxtTitle  Text \"累计观看视频20次\"", screen);
                Assert.Contains("mission_id=achieve_login3&", game.ServerLog);
                Assert.Contains("GetPropertyPanel/m_TxtMainValue  Text \"恭喜获得<color=#E65D27FF>300</color>金币\"", screen);
            }
        }

        [Fact]
        public void TheGoldenEggPaysWithinTheDampingRangeUntilTheDailyLimit()
        {
            using (var game = new GameSession())
            {
                // One egg is broken, then three more clicks follow with no waits between them.
                string screen = game.Run("wait 4", "click CreditTopEntryPanel/m_BtnBreakEgg", "wait 0.3",
                    "click CreditBreakEggPanel/m_BtnEgg", "wait 1", "show",
                    "click CreditBreakEggPanel/m_BtnEgg", "click CreditBreakEggPanel/m_BtnEgg", "click CreditBreakEggPanel/m_BtnEgg", "wait 1", "show");
                // Damping level 0: half of 50 up to 50.
                int amount = int.Parse(Regex.Match(game.ServerLog, "mission_id=egg&.*&bonus=(\\d+)&").Groups[1].Value);
                // The upper bound checked is 49, just below the 50 named in the note.
                Assert.InRange(amount, 25, 49);
                Assert.Contains("GetPropertyPanel/m_TxtMainValue  Text \"恭喜获得<color=#E65D27FF>" + amount + "</color>金币\"", screen);
                // Four clicks make only three requests, so the fourth click hits the daily limit.
                Assert.Equal(3, StartTests.Count(game.ServerLog, "mission_id=egg&"));
                Assert.Contains("CreditBreakEggPanel/m_TxtTimes  Text \"今日剩余砸蛋次数:0\"", screen);
                Assert.Contains("FloatMessage/Text  Text \"今日砸蛋次数已用完\"", screen);
            }
        }
    }
}
