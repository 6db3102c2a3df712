/*
 * Runs the merge-car game in a GameSession and checks board, energy and shop behaviour against the
 * screen text that Run returns for each "show" command, and sometimes against the game log or the
 * save file. Each test opens its own session in a using block, so the session is disposed even
 * when an assertion fails. Buy and Commands build the command scripts. A few tests first change
 * the game's data or save through EditData or EditSave, then replay a script.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class BoardTests
    {
        /// <summary>
        /// Board cell path without its number. For example, Slot + "1" names the first cell, and
        /// Slot + "12" the last one the tests fill.
        /// </summary>
        private const string Slot = "MergePanel/m_Container/Slot#";

        private static string[] Buy(int times)
        {
            return Enumerable.Repeat("click MainPanel/m_BtnBuy", times).ToArray();
        }

        private static string[] Commands(params object[] parts)
        {
            // Keeps a string part as a single command and spreads a string[] part, such as Buy's
            // result, in order. Any other part type throws on the cast. For example,
            // Commands("wait 3", Buy(2)) gives "wait 3" followed by two buy clicks.
            return parts.SelectMany(p => p is string s ? new[] { s } : (string[])p).ToArray();
        }

        [Fact]
        public void BuyingPutsACarOfTheBuyLevelOnTheBoard()
        {
            using (var game = new GameSession())
            {
                // After one buy, slot 1 must hold a level-1 car and slot 2 must stay empty.
                string screen = game.Run("wait 3", "click MainPanel/m_BtnBuy", "wait 0.5", "show");
                Assert.Contains(Slot + "1/DragnDropItem(Clone)/m_LvText  Text \"1\"", screen);
                Assert.DoesNotContain(Slot + "2/DragnDropItem", screen);
            }
        }

        [Fact]
        public void MergingTwoEqualCarsGivesTheNextLevelAndRaisesTheLevelLabel()
        {
            using (var game = new GameSession())
            {
                // Two buys put level-1 cars in slots 1 and 2. Dragging slot 1 onto slot 2 must
                // leave one level-2 car in slot 2 and raise the main level label to Lv.2.
                string screen = game.Run(Commands("wait 3", Buy(2), "wait 0.5",
                    "drag " + Slot + "1 " + Slot + "2", "wait 1", "show"));
                Assert.Contains(Slot + "2/DragnDropItem(Clone)/m_LvText  Text \"2\"", screen);
                Assert.DoesNotContain(Slot + "1/DragnDropItem", screen);
                Assert.Contains("MainPanel/m_Txtlvl  Text \"Lv.2 三轮车\"", screen);
            }
        }

        [Fact]
        public void DroppingACarOnADifferentLevelSwapsThem()
        {
            using (var game = new GameSession())
            {
                // Three buys fill slots 1 to 3 with level 1. The first drag merges slot 1 into
                // slot 2, which then holds level 2. The second drag drops slot 3's level 1 onto
                // slot 2's level 2, so the cars trade places: level 1 in slot 2 and level 2 in
                // slot 3.
                string screen = game.Run(Commands("wait 3", Buy(3), "wait 0.5",
                    "drag " + Slot + "1 " + Slot + "2", "wait 1",
                    "drag " + Slot + "3 " + Slot + "2", "wait 0.5", "show"));
                Assert.Contains(Slot + "2/DragnDropItem(Clone)/m_LvText  Text \"1\"", screen);
                Assert.Contains(Slot + "3/DragnDropItem(Clone)/m_LvText  Text \"2\"", screen);
            }
        }

        [Fact]
        public void DraggingACarOnTheBinRecyclesItForEnergy()
        {
            using (var game = new GameSession())
            {
                string screen = game.Run("wait 3", "click MainPanel/m_BtnBuy", "wait 0.5",
                    "drag " + Slot + "1 MergePanel/Recycle", "wait 0.3", "show");
                // The recycle message names the energy gained, 50 for this level-1 car.
                Assert.Contains("FloatMessage/Text  Text \"回收了50能量\"", screen);
                Assert.DoesNotContain(Slot + "1/DragnDropItem", screen);
            }
        }

        [Fact]
        public void EnergyRunsOutOnBuyingAndGrowsBackFromTheCars()
        {
            using (var game = new GameSession())
            {
                string screen = game.Run(Commands("wait 3", Buy(10), "show", "wait 8", "show"));
                // The script shows the screen twice. Text before the last MainPanel header belongs
                // to the first dump, taken right after ten buys, and the rest belongs to the
                // second dump, taken eight seconds later.
                int split = screen.LastIndexOf("== MainPanel ==");
                Assert.Contains("MainPanel/m_BtnGasNotEnough  Button", screen.Substring(0, split));
                Assert.Contains("MainPanel/m_BtnBuy  Button", screen.Substring(split));
            }
        }

        [Fact]
        public void ShortOfEnergyAnAdGivesEnergy()
        {
            using (var game = new GameSession())
            {
                // Every popup is one where the remote config may ask for the other ad view.
                game.EditData("data/remoteconf.json", "\"ctrup_frequency\": \"6|4\"", "\"ctrup_frequency\": \"1|0\"");
                // Ten buys run the energy out, as the test above shows. The test then takes the
                // not-enough button's popup and its double button.
                string screen = game.Run(Commands("wait 3", Buy(10), "click MainPanel/m_BtnGasNotEnough",
                    "wait 0.5", "click GetPropertyPanel/m_BtnDouble", "wait 0.5", "show"));
                Assert.Contains("FloatMessage/Text  Text \"福气值+", screen);
                // No energy had been taken from an ad yet, so the energy popup keeps the plain view.
                Assert.Contains("mix view m_AdView (MainMixView) shown", game.GameLog);
            }
        }

        [Fact]
        public void TheShopSellsUnlockedLevelsOnly()
        {
            using (var game = new GameSession())
            {
                // A fresh game can buy level 1 from shop item 1, which lands in slot 1. Item 2's
                // buy button is expected to be shown off.
                string screen = game.Run("wait 3", "click MainPanel/m_BtnShop", "wait 0.5",
                    "click ShopPanel/m_LstView/Item#1/m_BtnBuy", "wait 0.5", "show");
                Assert.Contains(Slot + "1/DragnDropItem(Clone)/m_LvText  Text \"1\"", screen);
                Assert.Contains("ShopPanel/m_LstView/Item#2/m_BtnBuy  Button(off)", screen);
            }
        }

        [Fact]
        public void AFullBoardRefusesABuy()
        {
            using (var game = new GameSession())
            {
                // The first Run comes before EditSave. EditSave then sets the GameData save's gas
                // to 100000 through the regex.
                game.Run("wait 3");
                game.EditSave("GameData", "\"gas\":\"\\d+\"", "\"gas\":\"100000\"");
                // Thirteen buys meet twelve slots, so the last buy is refused, and the shop buy
                // after it is refused too. Splitting on the MergePanel header yields one chunk per
                // show dump. Every chunk must show slot 12 filled and the full-board message.
                string[] screens = game.Run(Commands("wait 3", Buy(13), "wait 0.3", "show",
                    "click MainPanel/m_BtnShop", "wait 0.3", "click ShopPanel/m_LstView/Item#1/m_BtnBuy", "wait 0.3", "show", "wait 1.5"))
                    .Split("== MergePanel ==", System.StringSplitOptions.RemoveEmptyEntries);
                foreach (string screen in screens)
                {
                    Assert.Contains(Slot + "12/DragnDropItem", screen);
                    Assert.Contains("FloatMessage/Text  Text \"车位已满,请合成或回收汽车\"", screen);
                }
                // Neither refused buy took energy: twelve cars of 100, while the cars earn.
                Assert.Matches("\"gas\":\"988\\d\\d\"", System.IO.File.ReadAllText(System.IO.Path.Combine(game.SaveFolder, "GameData.json")));
            }
        }
    }
}
