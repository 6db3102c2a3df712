/*
 * Shows a simple popup during the guide with an icon, a coin amount and, optionally, the level and
 * name of an upgrade item. When it closes it broadcasts OnGuidePropertyComplete so the guide can
 * move on.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GuidePropertyPanel : AbstractAnimPanel
    {
        [SerializeField] private Image m_ImgIcon;
        [SerializeField] private Text m_TxtMainValue;
        [SerializeField] private Button m_BtnClose;
        [SerializeField] private Text  m_TxtCurLv;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnClose.onClick.AddListener(OnClickClose);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);

            OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
            
            DealWithArgs(args);
        }

        /// <summary>
        /// args: [0] sprite name, [1] coin amount as a string parsed into a BigInteger and
        /// shortened, [2] optional int level. The item name is looked up from the upgrade table for
        /// that level and then localized.
        /// </summary>
        private void DealWithArgs(params object[] args)
        {
            if (null != args && args.Length > 1)
            {
                m_ImgIcon.sprite = FindSprite(args[0].ToString());
                m_ImgIcon.SetNativeSize();

                var strReward = BigIntToShortHelper.BigToShortString(new BigInteger(args[1].ToString()), ",",BigIntToShortHelper.ShortType.ShortLine);
                m_TxtMainValue.text = $"获得{strReward}金币!";

                if (args.Length > 2)
                {
                    var lv = (int)args[2];
                    m_TxtCurLv.text = $"Lv.{lv} {TDLanguageTable.Get(TDUpgradeItemTable.GetLvlItem(lv).name)}";
                }
                else
                {
                    m_TxtCurLv.gameObject.SetActive(false);
                }
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
            
            TSingleton<EventSystem>.S.Send(EventID.OnGuidePropertyComplete);
        }

        /// <summary>
        /// Closing is two steps: the button starts the hide animation, and the panel is closed only
        /// when the animation completes.
        /// </summary>
        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            
            CloseSelfPanel();
        }

        private void OnClickClose()
        {
            HideSelfWithAnim();
        }
    }
}
