/*
 * Unit tests that run the game's table parsing, sign-in, withdraw, wheel, task and event rules
 * directly in the test process. Tables are parsed into static members and read back through them.
 * The play-time task test registers its handler on the shared EventSystem singleton, so it
 * unregisters the handler in a finally block. The enum test builds its own EventSystem, so nothing
 * it registers reaches the singleton.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ixberex;
using SydaTia.Game;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules the jobs rest on, run on the game's own classes in this process.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void TableRowsAreReadByHeaderWithUnknownColumnsSkippedAndEmptyCellsZero()
        {
            // Columns are matched by header name, not by position, so the unknown Extra column is
            // skipped. Row 1 leaves WorkTime empty and row 2 leaves PtNum empty, and both should
            // read as 0. The trailing blank line must not add a row.
            string table = "Extra\tPtNum\tId\tServerId\tWorkTime\r\n"
                + "x\t200\t1\twork_1\t\r\n"
                + "y\t\t2\twork_2\t30\r\n\r\n";
            TDCreditWorkTable.Parse(Encoding.UTF8.GetBytes(table));

            // Two rows here means the final empty line was ignored.
            Assert.Equal(2, TDCreditWorkTable.count);
            Assert.Equal("work_1", TDCreditWorkTable.GetData(1).serverId);
            Assert.Equal(200, TDCreditWorkTable.GetData(1).ptNum);
            Assert.Equal(0, TDCreditWorkTable.GetData(1).workTime);
            Assert.Equal(0, TDCreditWorkTable.GetData(2).ptNum);
            Assert.Equal(30, TDCreditWorkTable.GetData(2).workTime);
        }

        [Fact]
        public void SignInIsDueOncePerDayAndTheWithdrawRowRestartsAfterAGap()
        {
            // Setting the first start time three days back makes the sign data start from a past
            // day, not from today.
            var sign = new CreditSignData { strFirstStartTime = DateTime.Now.AddDays(-3).ToLongDateString() };
            Assert.False(sign.isGetDaily());
            sign.DoSign();
            Assert.True(sign.isGetDaily());
            Assert.Equal(1, sign.signId);
            Assert.False(sign.isOverOneDay());

            // Lowering passDay by two is enough for the sign to be due again and for isOverOneDay
            // to report a gap.
            sign.passDay -= 2;
            Assert.False(sign.isGetDaily());
            Assert.True(sign.isOverOneDay());
        }

        [Fact]
        public void AWithdrawOptionClosesWhenItsLimitIsReached()
        {
            // Records match items by missionId. A limit of 1 closes an item after one record, and
            // a limit of -1 never closes it.
            var withdraw = new CreditWithdrawData { lstItems = new List<CreditWithdrawItemData>() };
            withdraw.lstItems.Add(new CreditWithdrawItemData { missionId = "small", limit = 1 });
            withdraw.lstItems.Add(new CreditWithdrawItemData { missionId = "big", limit = -1 });

            withdraw.AddRecord("big");
            withdraw.AddRecord("big");
            // Two records on the unlimited item leave both items open, so a record only affects
            // the item with the same missionId.
            Assert.False(withdraw.lstItems[0].close);
            Assert.False(withdraw.lstItems[1].close);

            withdraw.AddRecord("small");
            Assert.True(withdraw.lstItems[0].close);
        }

        [Fact]
        public void TheWheelSpendsOnlyChancesItHasAndTheDailyResetRefillsThem()
        {
            // With 2 chances, asking for 3 or for -1 fails. Asking for exactly 2 succeeds and
            // leaves 0, after which even 1 fails.
            var wheel = new CreditWheelData { chance = 2 };
            Assert.False(wheel.CalcWheelChance(3));
            Assert.False(wheel.CalcWheelChance(-1));
            Assert.True(wheel.CalcWheelChance(2));
            Assert.Equal(0, wheel.chance);
            Assert.False(wheel.CalcWheelChance(1));

            wheel.ResetWheel();
            Assert.Equal(10, wheel.chance);
        }

        [Fact]
        public void APlayTimeTaskCountsEachMinuteOnceAndNothingElse()
        {
            // The Handler column value CheckPlayTime decides which handler class BindConf attaches
            // to the recorder.
            TDCreditTaskTable.Parse(Encoding.UTF8.GetBytes("Id\tServerId\tTitle\tHandler\tQuestGoal\tPtNum\tCanDouble\r\n"
                + "5\tdaily_playtime\ttask_playtime\tCheckPlayTime\t5\t200\t1\r\n"));
            var recorder = new CreditDailyTaskRecorder();
            recorder.BindConf(TDCreditTaskTable.GetData(5));
            Assert.IsType<CreditTaskHandler_CheckPlayTime>(recorder.GetHandler());
            recorder.GetHandler().RegisterHandler(recorder);
            try
            {
                // What the handler's minute timer sends, then another task's trigger.
                TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditTaskTrigger, CreditTaskType.CheckPlayTime);
                TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditTaskTrigger, CreditTaskType.CheckSign);
                Assert.Equal(1, recorder.current);
            }
            finally
            {
                // Without unregistering, the handler would stay subscribed to the singleton and
                // count triggers sent by later tests.
                recorder.GetHandler().UnRegisterHandler();
            }
        }

        [Fact]
        public void StagedMissionIdsLeadBackToTheTableIds()
        {
            // The stage prefix is removed to recover the table id, and an id without a prefix
            // comes back unchanged.
            Assert.Equal("draw_sign1", CreditUtils.GetOriginMissionId("stage3_draw_sign1"));
            Assert.Equal("daily_checkin", CreditUtils.GetOriginMissionId("daily_checkin"));
        }

        /// <summary>
        /// This enum reuses the numeric value of CreditEventID.OnCreditPtUpdate to check that
        /// events are keyed by enum type as well as number.
        /// </summary>
        private enum OtherKey
        {
            First = CreditEventID.OnCreditPtUpdate,
        }

        [Fact]
        public void EventsOfDifferentEnumsWithEqualNumbersStayApart()
        {
            var events = new EventSystem();
            var heard = new List<string>();
            events.Register(CreditEventID.OnCreditPtUpdate, (key, args) => heard.Add("credit"));
            events.Register(OtherKey.First, (key, args) => heard.Add("other"));

            events.Send(OtherKey.First);
            // Only the handler for the sent enum type runs, even though both keys have the same
            // number.
            Assert.Equal(new[] { "other" }, heard);
        }
    }
}
