/*
 * A message box: every open, including a repeat open of an open box, lays the mask panel under it
 * and replaces the text. OK and the back key both close it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// A message box: shows the text it is opened with (args[0]) until OK is pressed.
    /// </summary>
    public class CreditCommonPopPanel : AbstractPanel
    {
        [SerializeField] private Text   m_TxtMsg;
        [SerializeField] private Button m_BtnOK;

        #region -OnUIInit 页面初始化-Start-

        protected override void OnUIInit()
        {
            m_BtnOK.onClick.AddListener(OnClickOK);
        }

        #endregion -OnUIInit 页面初始化-End-

        #region -OnPanelOpen 页面打开-Start-

        protected override void OnPanelOpen(params object[] args)
        {
            // Opened as a depend panel, so the mask closes together with this box.
            OpenDependPanel(EngineUI.MaskPanel);
            // Any object is shown through ToString; missing or null args leave the text blank.
            m_TxtMsg.text = args != null && args.Length > 0 && args[0] != null ? args[0].ToString() : "";
        }

        #endregion -OnPanelOpen 页面打开-End-

        #region -OnClickXXX 事件处理-Start-

        private void OnClickOK()
        {
            CloseSelfPanel();
        }

        #endregion -OnClickXXX 事件处理-End-

        public override BackKeyCodeResult OnBackKeyDown()
        {
            // Closes the box and blocks the key so panels below do not also react.
            OnClickOK();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
