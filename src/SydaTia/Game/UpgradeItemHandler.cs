using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Buys a car of one level: ClickButton puts the car on the board once its energy is paid;
    /// ProcessClickAction (the shop) pays it first.
    /// </summary>
    public class UpgradeItemHandler
    {
        private int m_Level;

        public UpgradeItemHandler(int level)
        {
            m_Level = level;
        }

        /// <summary>
        /// A full board is refused as by the main buy button, at no cost; otherwise the car's
        /// energy is paid and ClickButton places it.
        /// </summary>
        public void ProcessClickAction(ButtonState state)
        {
            if (TSingleton<MergeMgr>.S.isFull)
            {
                TSingleton<FloatMessage>.S.ShowMsg("车位已满,请合成或回收汽车");
                return;
            }

            if (PlayerInfoMgr.AddGas(-PlayerInfoMgr.GetUpgradeItemData(m_Level).GetIntPrice()))
            {
                ClickButton(state);
            }
        }

        /// <summary>
        /// CostCoin puts a car of the level on the board and sends EventID.OnBuyBtnClick. Nothing
        /// is sent when the board refuses the car (full).
        /// </summary>
        public void ClickButton(ButtonState state)
        {
            if (state == ButtonState.CostCoin && TSingleton<MergeMgr>.S.AddItem(m_Level))
            {
                TSingleton<EventSystem>.S.Send(EventID.OnBuyBtnClick);
            }
        }
    }
}
