/*
 * Collects a name, address and phone for prize delivery, saves them to PlayerPrefs and reports
 * each prize whose pieces are complete as claimed. Confirm sends one request per claimable prize
 * and counts the answers in m_WaitCount. Each accepted answer spends that prize's pieces and
 * refreshes the jackpot view, the first refusal shows the server's message, and the panel closes
 * once every request is accepted.
 */
using System.Collections.Generic;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Where to send a prize: name, address and phone, kept in PlayerPrefs. Every prize whose
    /// pieces are complete is reported to the server as claimed.
    /// </summary>
    public class CreditPrizeAddressPanel : AbstractPanel
    {
        [SerializeField] private InputField m_InputName;
        [SerializeField] private InputField m_InputAddr;
        [SerializeField] private InputField m_InputPhone;
        [SerializeField] private Button     m_BtnConfirm;
        [SerializeField] private Button     m_BtnBack;

        /// <summary>
        /// Answers still awaited. Above zero it blocks a second confirm; set to zero after a
        /// refusal, it makes the remaining answers skip the panel updates.
        /// </summary>
        private int m_WaitCount;

        #region -OnUIInit 页面初始化-Start-

        protected override void OnUIInit()
        {
            m_BtnConfirm.onClick.AddListener(OnClickConfirm);
            m_BtnBack.onClick.AddListener(OnClickBack);
        }

        #endregion -OnUIInit 页面初始化-End-

        #region -OnPanelOpen 页面打开-Start-

        protected override void OnPanelOpen(params object[] args)
        {
            OpenDependPanel(EngineUI.MaskPanel);
            // Reset on each open, so a count left by an earlier, unfinished claim does not block
            // confirm.
            m_WaitCount = 0;
            m_InputName.text  = PlayerPrefs.GetString(CreditDefine.ACT_PRIZEINFO_NAME, "");
            m_InputAddr.text  = PlayerPrefs.GetString(CreditDefine.ACT_PRIZEINFO_ADDR, "");
            m_InputPhone.text = PlayerPrefs.GetString(CreditDefine.ACT_PRIZEINFO_PHONE, "");
        }

        #endregion -OnPanelOpen 页面打开-End-

        /// <summary>
        /// The prizes whose pieces reached their NeedNum.
        /// </summary>
        private List<TDCreditPrize> GetClaimablePrizes()
        {
            List<TDCreditPrize> result = new List<TDCreditPrize>();
            for (int i = 0; i < TDCreditPrizeTable.dataList.Count; i++)
            {
                TDCreditPrize conf = TDCreditPrizeTable.dataList[i];
                double pieces = DataClassHandler<CreditJackpotData>.data.GetPieces(conf.type.GetStringEnum<PropertyType>());
                // A prize with needNum of 0 or less is never claimable; with needNum 10, ten or
                // more pieces qualify.
                if (conf.needNum > 0 && pieces >= conf.needNum)
                {
                    result.Add(conf);
                }
            }
            return result;
        }

        #region -OnClickXXX 事件处理-Start-

        private void OnClickConfirm()
        {
            if (m_WaitCount > 0) return;

            if (string.IsNullOrEmpty(m_InputName.text) || string.IsNullOrEmpty(m_InputAddr.text) || string.IsNullOrEmpty(m_InputPhone.text))
            {
                FloatMessage.S.ShowMsg("姓名、地址和电话不能为空");
                return;
            }

            PlayerPrefs.SetString(CreditDefine.ACT_PRIZEINFO_NAME, m_InputName.text);
            PlayerPrefs.SetString(CreditDefine.ACT_PRIZEINFO_ADDR, m_InputAddr.text);
            PlayerPrefs.SetString(CreditDefine.ACT_PRIZEINFO_PHONE, m_InputPhone.text);
            PlayerPrefs.Save();

            List<TDCreditPrize> prizes = GetClaimablePrizes();
            // With nothing to claim, or no account id to claim for, only the details are saved and
            // the panel closes.
            if (prizes.Count == 0 || string.IsNullOrEmpty(DataClassHandler<CreditLocalData>.data.userId))
            {
                FloatMessage.S.ShowMsg("收货信息已保存,集齐碎片后即可领取奖品");
                CloseSelfPanel();
                return;
            }

            // Set before any request goes out, so the count covers every answer, including one
            // that comes back at once.
            m_WaitCount = prizes.Count;
            for (int i = 0; i < prizes.Count; i++)
            {
                TDCreditPrize prize = prizes[i];
                // The prize is captured per iteration, so each answer knows which prize's pieces
                // to spend.
                TSingleton<CreditServerMgr>.S.ReportClaimPrize(prize.id.ToString(), data => OnReportClaimPrize(prize, data));
            }
        }

        private void OnReportClaimPrize(TDCreditPrize prize, CreditHttpPortData.Report_Claim_Prize.DataReceive data)
        {
            // An accepted claim uses the prize's pieces; the jackpot panel shows what is left.
            if (data != null && data.code == 0)
            {
                // Pieces are spent for every accepted answer, even one arriving after a refusal or
                // after the panel closed.
                DataClassHandler<CreditJackpotData>.data.UsePieces(prize.type.GetStringEnum<PropertyType>(), prize.needNum);
                TSingleton<EventSystem>.S.Send(CreditEventID.OnJackPotActDone);
            }

            // The answer may come after the panel was closed.
            if (this == null || m_WaitCount <= 0)
            {
                return;
            }

            if (data == null || data.code != 0)
            {
                m_WaitCount = 0;
                // A missing answer shows CreditDefine.CODE_ERR; otherwise the server's message is
                // URL-unescaped, with a null message read as empty.
                TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.CreditCommonPopPanel, null, data == null ? CreditDefine.CODE_ERR : System.Uri.UnescapeDataString(data.msg ?? ""));
                return;
            }

            // With two prizes the count goes 2, 1, 0, and only the last accepted answer closes the
            // panel.
            m_WaitCount--;
            if (m_WaitCount == 0)
            {
                FloatMessage.S.ShowMsg("领取成功,奖品将寄往您填写的地址");
                CloseSelfPanel();
            }
        }

        private void OnClickBack()
        {
            CloseSelfPanel();
        }

        #endregion -OnClickXXX 事件处理-End-

        public override BackKeyCodeResult OnBackKeyDown()
        {
            OnClickBack();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
