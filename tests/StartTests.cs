/*
 * End-to-end tests that start a GameSession, drive it with script commands such as wait, click and
 * show, and check the printed screens and the server and game logs. Each "show" prints the panel
 * tree starting with a MergePanel header, so splitting on that header gives one piece per show.
 * Disposing the session through using ends the game run after each test.
 */
using System.IO;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void NewPlayerIsRegisteredAndSeesTheCoinsTheServerGave()
        {
            using (var game = new GameSession())
            {
                // The first show comes before closing the guide panel and the second comes after,
                // so screens[0] and screens[1] hold the two states.
                string[] screens = game.Run("wait 4", "show", "click GuidePropertyPanel/m_BtnClose", "wait 0.5", "show")
                    .Split("== MergePanel ==", System.StringSplitOptions.RemoveEmptyEntries);
                Assert.Contains("MainPanel/m_TxtCoins  Text \"金币: 3000\"", screens[0]);
                Assert.Contains("/app_login/api/v1/register?", game.ServerLog);
                Assert.Contains("mission_id=initial_coin", game.ServerLog);
                Assert.Contains("GuidePropertyPanel/m_TxtMainValue  Text \"获得3K金币!\"", screens[0]);
                Assert.DoesNotContain("GuidePropertyPanel", screens[1]);
                Assert.Contains("== MainPanel ==", screens[1]);

                // The user_info request shows up only after the extra wait, so it comes after
                // registration.
                game.Run("wait 2");
                Assert.Contains("/app_login/api/v1/user_info?", game.ServerLog);
            }
        }

        [Fact]
        public void MainScreenShowsLevelSignMarkWithdrawEntryAndNotice()
        {
            using (var game = new GameSession())
            {
                string screen = game.Run("wait 7", "show");
                Assert.Contains("MainPanel/m_Txtlvl  Text \"Lv.1 玩具车\"", screen);
                Assert.Contains("MainPanel/m_ImgUnSign  Image", screen);
                Assert.Contains("MainPanel/m_ImgWithdraw  Image", screen);
                Assert.Contains("MainPanel/m_NoticeBar/m_ScrollBarText  Text \"恭喜用户", screen);
                Assert.Contains("MainPanel/m_BtnAct  Button", screen);
                // The login task is complete at start.
                Assert.Contains("MainPanel/m_ObjRedpointTask  Image", screen);
            }
        }

        [Fact]
        public void PlayerBackAfterTimeAwayGetsTheOfflineReward()
        {
            using (var game = new GameSession())
            {
                // Buying a car and waiting makes the game write GameData.json into the save folder
                // before the test edits it.
                game.Run("wait 3", "click MainPanel/m_BtnBuy", "wait 2");
                string save = Path.Combine(game.SaveFolder, "GameData.json");
                // Moving lastQuitTimeStamp back 3600 seconds makes the next start count one hour
                // offline.
                File.WriteAllText(save, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(save),
                    "\"lastQuitTimeStamp\":\\d+", "\"lastQuitTimeStamp\":" + (System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 3600)));

                string screen = game.Run("wait 3", "show", "click OfflinePanel/m_BtnClose", "wait 1", "show");
                Assert.Contains("OfflinePanel/m_TxtReward  Text \"+3.6K\"", screen);
                // The panel appears in the first show and not in the second, so one header across
                // both confirms the close button dismissed it.
                Assert.Equal(1, Count(screen, "== OfflinePanel =="));
            }
        }

        [Fact]
        public void QuittingSchedulesTheLocalNotifications()
        {
            using (var game = new GameSession())
            {
                // The regex accepts either of two title and message pairs scheduled at 8:00.
                game.Run("wait 1");
                // A creditNotificator row's title and message, from the language table.
                Assert.Matches("\\[SDK stand-in: notifications\\] scheduled at 8:00: \"(车库满啦|今日奖励待领取)\" / \"(你的车已经赚了好多能量,快回来收取吧|签到和抽奖机会已刷新,快来看看)\"", game.GameLog);
            }
        }

        /// <summary>
        /// Counts non-overlapping occurrences by how much shorter the text gets when they are
        /// removed. For example, "abab" with "ab" gives (4 - 0) / 2 = 2.
        /// </summary>
        internal static int Count(string text, string part)
        {
            return (text.Length - text.Replace(part, "").Length) / part.Length;
        }
    }
}
