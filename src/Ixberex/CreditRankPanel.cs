using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Coin ranking: the server's top users merged with the remote-config names, highest coins
    /// first, one CreditRankItemBase row each.
    /// </summary>
    public class CreditRankPanel : AbstractPanel
    {
        /// <summary>
        /// One ranking row: the name, the coins as text and the avatar address (empty for the
        /// remote-config rows).
        /// </summary>
        public class RankData
        {
            public string name;
            public string value;
            public string avatar;

            public RankData(string name, string value, string avatar)
            {
                this.name = name;
                this.value = value;
                this.avatar = avatar;
            }
        }

        [SerializeField]
        private Button m_BtnBack;

        [SerializeField]
        private CreditRankItemBase m_ItemBase;

        [SerializeField]
        private ScrollRect m_Scroll;

        private List<GameObject> m_ObjItems = new List<GameObject>();

        protected override void OnUIInit()
        {
            m_BtnBack.onClick.AddListener(OnClickBack);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            m_ItemBase.gameObject.SetActive(false);
            // The remote rows show at once; the server's users join them when they arrive.
            ShowItems(null);
            TSingleton<CreditServerMgr>.S.RequestUserRanking(CreditDefine.RANKING_DEFAULT_COUNT, OnUserRanking);
        }

        protected override void OnClose()
        {
            base.OnClose();
            ClearItems();
        }

        private void OnUserRanking(CreditHttpPortData.User_Ranking.DataReceive data)
        {
            // The answer may come after the panel was closed.
            if (this == null || !gameObject.activeInHierarchy)
            {
                return;
            }

            ShowItems(data != null && data.code == 0 ? data.data : null);
        }

        private void ShowItems(List<CreditHttpPortData.User_Ranking.RankData> users)
        {
            List<RankData> datas = new List<RankData>();
            if (users != null)
            {
                users.ForEach(p => datas.Add(new RankData(p.name, p.coin.ToString(), p.avatar)));
            }

            List<RankData> remoteDatas = TSingleton<CreditRemoteConfMgr>.S.rankingParamHandler.GetRankDatas();
            if (remoteDatas != null)
            {
                datas.AddRange(remoteDatas);
            }

            datas.Sort((a, b) => ParseValue(b.value).CompareTo(ParseValue(a.value)));
            if (datas.Count > CreditDefine.RANKING_DEFAULT_COUNT)
            {
                datas.RemoveRange(CreditDefine.RANKING_DEFAULT_COUNT, datas.Count - CreditDefine.RANKING_DEFAULT_COUNT);
            }

            ClearItems();
            for (int i = 0; i < datas.Count; i++)
            {
                var obj = Instantiate(m_ItemBase.gameObject);
                obj.transform.parent = m_Scroll.content;
                obj.SetActive(true);
                m_ObjItems.Add(obj);
                obj.GetComponent<CreditRankItemBase>().SetItem(this, i, datas[i]);
            }
        }

        private void ClearItems()
        {
            m_ObjItems.ForEach(p =>
            {
                Destroy(p);
            });
            m_ObjItems.Clear();
        }

        /// <summary>
        /// The coins of a row as a number; text that is not a number counts as 0.
        /// </summary>
        private static double ParseValue(string value)
        {
            double result;
            return double.TryParse(value, out result) ? result : 0;
        }

        private void OnClickBack()
        {
            CloseSelfPanel();
        }
    }
}
