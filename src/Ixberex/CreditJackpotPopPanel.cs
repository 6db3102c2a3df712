/*
 * Shows a single jackpot result as an icon and a line of text over a mask panel. The open
 * arguments decide the case: a (coins, people) pair gives a pool-share line, and a reward id or
 * mission id is looked up in the jackpot item table for the icon and description. Anything
 * unmatched hides the icon and blanks the text.
 */
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Shows one jackpot outcome. Opened by CreditDrawGroup with (rwdId) or, for coins, with
    /// (rwdId, missionId, recordId); the old attendance check opens it with (coins, people).
    /// </summary>
    public class CreditJackpotPopPanel : AbstractPanel
    {
        [SerializeField] private Image  m_ImgIcon;
        [SerializeField] private Text   m_TxtDes;
        [SerializeField] private Button m_BtnClose;

        #region -OnUIInit 页面初始化-Start-

        protected override void OnUIInit()
        {
            m_BtnClose.onClick.AddListener(OnClickClose);
        }

        #endregion -OnUIInit 页面初始化-End-

        #region -OnPanelOpen 页面打开-Start-

        protected override void OnPanelOpen(params object[] args)
        {
            OpenDependPanel(EngineUI.MaskPanel);
            DealWithArgs(args);
        }

        private void DealWithArgs(params object[] args)
        {
            if (args == null || args.Length == 0 || args[0] == null)
            {
                m_ImgIcon.gameObject.SetActive(false);
                m_TxtDes.text = "";
                return;
            }

            // (coins, people) from CreditTaskMgr.CheckAttended.
            if (args.Length > 1 && args[1] is float)
            {
                m_ImgIcon.gameObject.SetActive(false);
                // The float second argument marks this case and is tested before any lookup, so
                // the coin count is never read as a reward id; (5000, 12f) prints 12 with no
                // decimals.
                m_TxtDes.text = $"奖池{args[0]}金币,{(float)args[1]:0}人瓜分";
                return;
            }

            // Anything but a boxed int becomes -1, which the table check then treats as no match.
            int rwdId = args[0] is int ? (int)args[0] : -1;
            TDCreditJackpotItem conf = TDCreditJackpotItemTable.IsContainsKey(rwdId) ? TDCreditJackpotItemTable.GetData(rwdId) : null;
            if (conf == null && args.Length > 1 && args[1] != null)
            {
                // A coin outcome also names its mission.
                conf = TDCreditJackpotItemTable.GetAchievementConf(args[1].ToString());
            }

            if (conf == null)
            {
                m_ImgIcon.gameObject.SetActive(false);
                m_TxtDes.text = "";
                return;
            }

            // The icon is turned back on here because an earlier opening may have hidden it.
            m_ImgIcon.gameObject.SetActive(true);
            m_ImgIcon.sprite = FindSprite(conf.rwdIcon);
            m_TxtDes.text = $"恭喜获得{conf.des}";
        }

        #endregion -OnPanelOpen 页面打开-End-

        #region -OnClickXXX 事件处理-Start-

        private void OnClickClose()
        {
            CloseSelfPanel();
        }

        #endregion -OnClickXXX 事件处理-End-

        public override BackKeyCodeResult OnBackKeyDown()
        {
            OnClickClose();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
