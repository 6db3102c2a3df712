using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Buys a car of one level: the caller has paid the energy, this puts the car on the board.
    /// </summary>
    public class UpgradeItemHandler
    {
        private int m_Level;

        public UpgradeItemHandler(int level)
        {
            m_Level = level;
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
