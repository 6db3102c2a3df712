/*
 * Checks the jackpot activity through scripted starts of the game: the tasks that refill chances
 * and grant them, the initial chance count taken from the server's remote config, and a prize
 * claimed with collected pieces. Server data is edited before the first start, and the save
 * between starts, to put the activity into used-up or nearly complete states.
 */
using Xunit;

namespace Tests
{
    /// <summary>
    /// The jackpot activity's tasks, its starting chances and its prizes.
    /// </summary>
    public class JackpotTests
    {
        /// <summary>
        /// Task rows are picked by the number appended after the #; Chance is the start of the
        /// chance label, which each check completes with a count and a closing quote.
        /// </summary>
        private const string Task = "CreditJackpotPanel/m_TaskScroll/m_Content/m_TaskItemBase(Clone)#";
        private const string Chance = "CreditJackpotPanel/m_TxtChance  Text \"剩余抽奖次数:";

        [Fact]
        public void TheTasksRefillChancesGiveVideoChancesAndOpenTheCoinBoxOnceComplete()
        {
            using (var game = new GameSession())
            {
                // The server now allows the video-chance task once a day, while the client still
                // shows a limit of 10.
                game.EditData("data/missions.json", "\"id\": \"act_chancevideo\", \"name\": \"看视频得抽奖机会\", \"limit_type\": \"daily\", \"limit\": 10",
                    "\"id\": \"act_chancevideo\", \"name\": \"看视频得抽奖机会\", \"limit_type\": \"daily\", \"limit\": 1");
                // The first start creates the jackpot save with eight draws.
                game.Run("wait 3");
                // The draws are used up, and three lucky draws filled the coin box.
                game.EditSave("CreditJackpotData", "\"m_DrawCount\":8,\"m_CurrentDrawnCount\":0", "\"m_DrawCount\":0,\"m_CurrentDrawnCount\":8");
                // Task 3's progress jumps to 3, which completes the coin box.
                game.EditSave("CreditJackpotData", "\\{\"id\":3,\"current\":0", "{\"id\":3,\"current\":3");

                // Each show ends one screen: a draw with no chances followed by task 2, then task
                // 1 twice, then tasks 4 and 3, then a draw.
                string screen = game.Run("wait 4", "click MainPanel/m_BtnAct", "wait 0.3", "click CreditJackpotPanel/m_BtnDraw",
                    "click " + Task + "2/m_BtnFinish", "wait 1", "show",
                    "click " + Task + "1/m_BtnFinish", "wait 1", "show",
                    "click " + Task + "1/m_BtnFinish", "wait 1", "show",
                    "click " + Task + "4/m_BtnFinish", "click " + Task + "3/m_BtnFinish", "wait 1", "show",
                    "click CreditJackpotPanel/m_BtnDraw", "wait 3", "show");
                // Splitting on the main header gives one piece per show, five in all.
                string[] screens = screen.Split("== MergePanel ==", System.StringSplitOptions.RemoveEmptyEntries);
                Assert.Contains("FloatMessage/Text  Text \"抽奖次数已用完\"", screens[0]);
                // Task 2 refills the chances to 8.
                Assert.Contains(Chance + "8\"", screens[0]);
                // One video chance: 8 + 1 = 9, and task 1 shows 1/10.
                Assert.Contains(Chance + "9\"", screens[1]);
                Assert.Contains(Task + "1/m_TxtProgress  Text \"1/10\"", screens[1]);
                // The second video claim is refused by the server's daily limit of 1, so the count
                // stays at 9.
                Assert.Contains("CreditCommonPopPanel/m_TxtMsg  Text \"当前奖励超出每日领取次数上限\"", screens[2]);
                Assert.Contains(Chance + "9\"", screens[2]);
                Assert.Contains(Task + "4/m_TxtProgress  Text \"0/5\"", screens[3]);
                // Task 4 is at 0/5, so its button is disabled and no invite claim is sent.
                Assert.Contains("error: the Button at '" + Task + "4/m_BtnFinish' is not interactable", screen);
                Assert.DoesNotContain("mission_id=act_invite", game.ServerLog);
                // The completed coin box pays 300.
                Assert.Contains("GetPropertyPanel/m_TxtMainValue  Text \"恭喜获得<color=#E65D27FF>300</color>金币\"", screens[3]);
                // The final draw spends one chance, 9 - 1 = 8, and opens the result popup.
                Assert.Contains(Chance + "8\"", screens[4]);
                Assert.Contains("== CreditJackpotPopPanel ==", screens[4]);
            }
        }

        [Fact]
        public void ANewPlayerStartsWithTheRemoteInitialChances()
        {
            using (var game = new GameSession())
            {
                // Edited before the first start, so the new player receives 3 chances.
                game.EditData("data/remoteconf.json", "\"init_chance\": 8", "\"init_chance\": 3");
                string screen = game.Run("wait 4", "click MainPanel/m_BtnAct", "wait 0.3", "show");
                Assert.Contains(Chance + "3\"", screen);
            }
        }

        [Fact]
        public void AClaimedPrizeUsesItsPiecesAndCannotBeClaimedAgain()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 3");
                // The save holds 12 pieces before the second start.
                game.EditSave("CreditJackpotData", "\"m_PhoneChip\":0.0", "\"m_PhoneChip\":12.0");
                // The claim is one string with line breaks, and Run joins commands with line
                // breaks, so it feeds in as several commands; it is sent twice.
                string claim = "click CreditJackpotPanel/m_PrizeGroup/m_BtnAddress\nwait 0.3\n"
                    + "type CreditPrizeAddressPanel/m_InputName 张三\ntype CreditPrizeAddressPanel/m_InputAddr 北京市海淀区1号\n"
                    + "type CreditPrizeAddressPanel/m_InputPhone 13800000000\nclick CreditPrizeAddressPanel/m_BtnConfirm\nwait 0.5\nshow";
                string screen = game.Run("wait 4", "click MainPanel/m_BtnAct", "wait 0.3", claim, claim);
                // Only one claim reaches the server.
                Assert.Equal(1, StartTests.Count(game.ServerLog, "/activity/api/v1/report_claim_prize?"));
                // The claim uses 10 of the 12 pieces, leaving 2.00 of 10.
                Assert.Contains("CreditJackpotPanel/m_PrizeGroup/m_PrizeItemArray#1/m_TxtProgress  Text \"2.00/10\"", screen);
                // With too few pieces left, the second attempt only saves the address.
                Assert.Contains("FloatMessage/Text  Text \"收货信息已保存,集齐碎片后即可领取奖品\"", screen);
            }
        }
    }
}
