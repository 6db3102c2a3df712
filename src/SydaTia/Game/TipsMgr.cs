/*
 * Singleton entry point for tips. On first init it loads one prefab per TipsType from Resources
 * and registers a pool under the name GetNameByType gives, the same name TipsMsgPanel allocates
 * by. The show methods find the TipsMsgPanel and, if it is not open yet, open it and play the tip
 * in the open callback.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
	public class TipsMgr : TSingleton<TipsMgr>
    {
        private bool m_IsInitPool = false;
        /// <summary>
        /// Maps a type to both its prefab file name under UI/Panels/TipsPanel and its pool name; an
        /// unlisted type logs an error and gets an empty name.
        /// </summary>
        public string GetNameByType(TipsType type)
        {
            string str = "";
            switch (type)
            {
                case TipsType.TxtBottom:
                    str = "TipsTxtBottom";
                    break;
                case TipsType.Waitting:
                    str = "TipsWaitting";
                    break;

                case TipsType.Back:
                    str = "TipsBack";
                    break;

                case TipsType.Boost:
                    str = "TipsBoost";
                    break;

                default:
                    Log.e("Local need to add the name of the generated   type = " + type);
                    break;
            }
            return str;
        }

        public override void OnSingletonInit()
        {
            InitTipsPool();
        }

        public void InitTipsPool()
        {
            if (m_IsInitPool)
            {
                return;
            }
            m_IsInitPool = true;
            GameObject go = null;
            // Casts each index from zero up to the number of enum values to TipsType; a type whose
            // prefab fails to load gets no pool.
            for (int i = 0; i < System.Enum.GetValues(typeof(TipsType)).Length; i++)
            {
                go = Resources.Load("UI/Panels/TipsPanel/" + GetNameByType((TipsType)i)) as GameObject;
                if (go != null)
                { 
                    TMonoSingleton<GameObjectPoolMgr>.S.AddPool(GetNameByType((TipsType)i), go, 20, 5);
                }
            }
        }

        public void ShowTipsMsg(params object[] msg)
        {
            var tipsMsgPanel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.TipsMsgPanel) as TipsMsgPanel;
            if (tipsMsgPanel != null)
            {
                tipsMsgPanel.PlayTipsMsg(msg);
            }
            else
            {
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.TipsMsgPanel, (panel) =>
                {
                    tipsMsgPanel = panel as TipsMsgPanel;
                    tipsMsgPanel.PlayTipsMsg(msg);
                });
            }
        }

        /// <summary>
        /// Returns true only when the panel was already present and the tip played at once; when
        /// the panel had to be opened, the tip plays later in the callback and false is returned.
        /// </summary>
        public bool ShowSingleTipsMsg(params object[] msg)
        {
            var tipsMsgPanel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.TipsMsgPanel) as TipsMsgPanel;
            if (tipsMsgPanel != null)
            {
                tipsMsgPanel.PlaySingleTipsMsg(msg);
                return true;
            }
            else
            {
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.TipsMsgPanel, (panel) =>
                {
                    tipsMsgPanel = panel as TipsMsgPanel;
                    tipsMsgPanel.PlaySingleTipsMsg(msg);
                });
            }

            return false;
        }

        public void Recycle(TipsType type)
        {
            var tipsMsgPanel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.TipsMsgPanel) as TipsMsgPanel;
            if (tipsMsgPanel != null)
            {
                tipsMsgPanel.Recycle(type);
            }
        }

        public void WaitingOpen()
        {
            // Uses the single variant so repeated calls refresh one waiting tip instead of
            // stacking several.
            ShowSingleTipsMsg(TipsType.Waitting);
        }

        public void WaitingClose()
        {
            Recycle(TipsType.Waitting);
        }
    }
}
