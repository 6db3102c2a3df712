/*
 * End-to-end tests for the Android back key and the tips panel, driven through GameSession scripts
 * and checked against the screens and the game log. The back test walks through closing the shop,
 * then dismissing the exit confirm, then accepting it. The boost test edits the save between runs
 * to simulate an hour offline and a used-up daily boost count.
 */
using System;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The back key and the tips that the main screen asks for: the exit confirm and the boost.
    /// </summary>
    public class TipsTests
    {
        [Fact]
        public void TheBackKeyClosesTheShopThenAsksBeforeQuitting()
        {
            using (var game = new GameSession())
            {
                // The first back only closes the shop. The second opens the exit confirm, which
                // Close dismisses. The third opens it again, and OK is pressed.
                string screen = game.Run("wait 3", "click MainPanel/m_BtnShop", "wait 0.3", "back", "wait 0.3", "show",
                    "back", "wait 0.5", "show", "click TipsMsgPanel/m_Root/TipsBack/m_BtnClose", "wait 0.5", "show",
                    "back", "wait 0.5", "click TipsMsgPanel/m_Root/TipsBack/m_BtnOK", "wait 0.5", "show");
                string[] screens = screen.Split("== MergePanel ==", StringSplitOptions.RemoveEmptyEntries);
                // Three shows give exactly three screens.
                Assert.Equal(3, screens.Length);
                Assert.DoesNotContain("== ShopPanel ==", screens[0]);
                Assert.DoesNotContain("TipsBack", screens[0]);
                Assert.Contains("TipsMsgPanel/m_Root/TipsBack/m_BtnOK  Button", screens[1]);
                Assert.DoesNotContain("TipsBack", screens[2]);
                // The OK press is recorded in the log as a quit_app event.
                Assert.Contains("event tips_back (quit_app)", game.GameLog);
            }
        }

        [Fact]
        public void TheBoostDoublesTheIncomeUntilTheDailyLimit()
        {
            using (var game = new GameSession())
            {
                // A car must be bought first so that there is income to boost. The second boost
                // option in the tips panel plays a rewarded ad.
                game.Run("wait 3", "click MainPanel/m_BtnBuy", "click TopPanel/m_BtnBoost", "wait 0.5",
                    "click TipsMsgPanel/m_Root/TipsBoost/m_BtnSpeed02", "wait 1");
                Assert.Contains("ad shown and rewarded: tag=tips_boost", game.GameLog);
                game.EditSave("GameData", "\"lastQuitTimeStamp\":\\d+", "\"lastQuitTimeStamp\":" + (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 3600));
                // Raising boostCount from 1 to 5 puts the player at the daily limit that the later
                // boost attempt must hit.
                game.EditSave("GameData", "\"boostCount\":1", "\"boostCount\":5");

                string screen = game.Run("wait 3", "show", "click TopPanel/m_BtnBoost", "wait 0.5",
                    "click TipsMsgPanel/m_Root/TipsBoost/m_BtnSpeed02", "wait 0.3", "show");
                // One car's 3.6K for an hour away, doubled while the boost lasts.
                Assert.Contains("OfflinePanel/m_TxtReward  Text \"+7.2K\"", screen);
                // The boost tried after the edit is refused, and the refusal is shown as a
                // floating message.
                Assert.Contains("FloatMessage/Text  Text \"今日加速次数已用完\"", screen);
            }
        }
    }
}
