using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Saved state of the jackpot activity (CreditJPInfoMgr loads and saves it): draw chances,
    /// the draws done, the pieces collected, the wins per jackpot item and the jackpot tasks.
    /// Load it after the tables, since it follows the creditJackpotItem and creditJPTask rows.
    /// </summary>
    public class CreditJackpotData : IDataClass
    {
        /// <summary>
        /// Chances given each day when no remote act_params arrived.
        /// </summary>
        private const int DEFAULT_DAILY_SUPPLY = 8;
        /// <summary>
        /// Handler of the creditJPTask rows that count valid invitations.
        /// </summary>
        private const string INVITE_TASK_HANDLER = "CheckInvite";

        /// <summary>
        /// Draw chances left.
        /// </summary>
        public int m_DrawCount;

        /// <summary>
        /// Draws done so far; the jackpot items' shot times count these.
        /// </summary>
        public int m_CurrentDrawnCount;

        /// <summary>
        /// Chances the daily claim (act_chancedaily) gives.
        /// </summary>
        public int m_DailySupply = DEFAULT_DAILY_SUPPLY;

        /// <summary>
        /// Phone and TV pieces.
        /// </summary>
        public double m_PhoneChip;
        public double m_SuperPhoneChip;
        public double m_TotalCoinsChip;

        public List<CreditDrawItemData> m_LstDrawItems;
        public List<CreditJPTaskData> m_LstJPTasks;

        private Dictionary<int, CreditDrawItemData> m_DicDrawItems;
        private Dictionary<int, CreditJPTaskData> m_DicJPTasks;
        private CreditJPTaskData m_ADTaskData;

        public CreditJackpotData()
        {
            SetDirtyRecorder(CreditJPInfoMgr.dataDirtyRecorder);
        }

        /// <summary>
        /// The video-chance task (act_chancevideo); current counts today's chances from videos.
        /// </summary>
        public CreditJPTaskData m_ADTask
        {
            get { return m_ADTaskData; }
        }

        public override void InitWithEmptyData()
        {
            m_DailySupply = DEFAULT_DAILY_SUPPLY;
            m_DrawCount = m_DailySupply;
            m_CurrentDrawnCount = 0;
            m_PhoneChip = m_SuperPhoneChip = m_TotalCoinsChip = 0;
            m_LstDrawItems = new List<CreditDrawItemData>();
            m_LstJPTasks = new List<CreditJPTaskData>();
            m_DicDrawItems = null;
            m_DicJPTasks = null;
            BindTables();
        }

        public override void OnDataLoadFinish()
        {
            BindTables();
        }

        /// <summary>
        /// Adds a record for every jackpot item and jackpot task the tables have and the save
        /// has not, and finds the video-chance task.
        /// </summary>
        private void BindTables()
        {
            for (int i = 0; i < TDCreditJackpotItemTable.dataList.Count; i++)
            {
                int itemId = TDCreditJackpotItemTable.dataList[i].id;
                if (!GetDrawItemData().ContainsKey(itemId))
                {
                    CreditDrawItemData item = new CreditDrawItemData();
                    item.SetDirtyRecorder(m_Recorder);
                    item.id = itemId;
                    m_LstDrawItems.Add(item);
                    m_DicDrawItems.Add(itemId, item);
                }
            }

            for (int i = 0; i < TDCreditJPTaskTable.dataList.Count; i++)
            {
                TDCreditJPTask conf = TDCreditJPTaskTable.dataList[i];
                if (!GetCreditJPTaskDatas().ContainsKey(conf.id))
                {
                    CreditJPTaskData task = new CreditJPTaskData();
                    task.id = conf.id;
                    task.des = conf.des;
                    m_LstJPTasks.Add(task);
                    m_DicJPTasks.Add(conf.id, task);
                }

                if (conf.serverId == CreditDefine.MISSION_JACKPOT_VIDEO_CHANCE)
                {
                    m_ADTaskData = m_DicJPTasks[conf.id];
                }
            }

            SetDataDirty();
        }

        /// <summary>
        /// Wins per jackpot item, keyed by TDCreditJackpotItem id.
        /// </summary>
        public Dictionary<int, CreditDrawItemData> GetDrawItemData()
        {
            if (m_DicDrawItems == null)
            {
                m_DicDrawItems = new Dictionary<int, CreditDrawItemData>();
                //容错
                if (m_LstDrawItems == null)
                {
                    m_LstDrawItems = new List<CreditDrawItemData>();
                }

                for (int i = 0; i < m_LstDrawItems.Count; i++)
                {
                    m_LstDrawItems[i].SetDirtyRecorder(m_Recorder);
                    m_DicDrawItems[m_LstDrawItems[i].id] = m_LstDrawItems[i];
                }
            }

            return m_DicDrawItems;
        }

        public CreditDrawItemData GetSingleDrawItemData(int id)
        {
            CreditDrawItemData item;
            return GetDrawItemData().TryGetValue(id, out item) ? item : null;
        }

        /// <summary>
        /// Jackpot task progress, keyed by TDCreditJPTask id.
        /// </summary>
        public Dictionary<int, CreditJPTaskData> GetCreditJPTaskDatas()
        {
            if (m_DicJPTasks == null)
            {
                m_DicJPTasks = new Dictionary<int, CreditJPTaskData>();
                //容错
                if (m_LstJPTasks == null)
                {
                    m_LstJPTasks = new List<CreditJPTaskData>();
                }

                for (int i = 0; i < m_LstJPTasks.Count; i++)
                {
                    m_DicJPTasks[m_LstJPTasks[i].id] = m_LstJPTasks[i];
                }
            }

            return m_DicJPTasks;
        }

        /// <summary>
        /// The remote number of chances a day (act_params init_chance); a player who has not
        /// drawn yet starts with it.
        /// </summary>
        public void SetDailySupply(int supply)
        {
            m_DailySupply = supply;
            if (m_CurrentDrawnCount == 0)
            {
                m_DrawCount = supply;
            }
            SetDataDirty();
        }

        /// <summary>
        /// A video chance (act_chancevideo) came through: one more draw, counted on the video task.
        /// </summary>
        public void AddVideoChance()
        {
            AddDrawnCount(1);
            if (m_ADTaskData != null)
            {
                m_ADTaskData.current++;
            }
        }

        /// <summary>
        /// A credit task trigger (CreditTaskType name) counts one on the jackpot tasks of that
        /// Handler, as on the daily tasks. The video task counts its chances instead.
        /// </summary>
        public void AddTaskProgress(string handler)
        {
            for (int i = 0; i < TDCreditJPTaskTable.dataList.Count; i++)
            {
                TDCreditJPTask conf = TDCreditJPTaskTable.dataList[i];
                CreditJPTaskData task;
                if (conf.handler == handler && GetCreditJPTaskDatas().TryGetValue(conf.id, out task) && task != m_ADTaskData)
                {
                    task.current++;
                    SetDataDirty();
                }
            }
        }

        /// <summary>
        /// Pieces collected toward a prize made of pieces of type. Phone and TV pieces share one
        /// count, as the jackpot draw adds them together.
        /// </summary>
        public double GetPieces(PropertyType type)
        {
            switch (type)
            {
                case PropertyType.IphonePiece:
                case PropertyType.TvPiece:
                    return m_PhoneChip;
                case PropertyType.IphoneSuperPiece:
                case PropertyType.TvSuperPiece:
                    return m_SuperPhoneChip;
                case PropertyType.CoinBagPiece:
                    return m_TotalCoinsChip;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// A claimed prize uses its pieces.
        /// </summary>
        public void UsePieces(PropertyType type, double count)
        {
            switch (type)
            {
                case PropertyType.IphonePiece:
                case PropertyType.TvPiece:
                    AddPhoneChips(-count);
                    break;
                case PropertyType.IphoneSuperPiece:
                case PropertyType.TvSuperPiece:
                    AddSuperPhoneChips(-count);
                    break;
                case PropertyType.CoinBagPiece:
                    AddCoinBagPiece(-count);
                    break;
            }
        }

        /// <summary>
        /// The daily claim (act_chancedaily): the chances become the daily supply and the video
        /// chances of the day start again.
        /// </summary>
        public void ResetData()
        {
            m_DrawCount = m_DailySupply;
            if (m_ADTaskData != null)
            {
                m_ADTaskData.current = 0;
            }
            SetDataDirty();
        }

        /// <summary>
        /// Adds draw chances (negative to spend them).
        /// </summary>
        public void AddDrawnCount(int count)
        {
            m_DrawCount += count;
            if (m_DrawCount < 0)
            {
                m_DrawCount = 0;
            }
            SetDataDirty();
        }

        /// <summary>
        /// Takes back one draw done (its result never arrived).
        /// </summary>
        public void SubCurrentDrawCount()
        {
            if (m_CurrentDrawnCount > 0)
            {
                m_CurrentDrawnCount--;
                SetDataDirty();
            }
        }

        public void AddPhoneChips(double count)
        {
            m_PhoneChip += count;
            SetDataDirty();
        }

        public void AddSuperPhoneChips(double count)
        {
            m_SuperPhoneChip += count;
            SetDataDirty();
        }

        public void AddCoinBagPiece(double count)
        {
            m_TotalCoinsChip += count;
            SetDataDirty();
        }

        /// <summary>
        /// The invitation tasks (Handler CheckInvite) count the valid invitations the server
        /// reports.
        /// </summary>
        public void UpdateInviteData(CreditHttpPortData.Get_Invitation_Record.DataReceive inviteData)
        {
            if (inviteData == null || inviteData.data == null)
            {
                return;
            }

            for (int i = 0; i < TDCreditJPTaskTable.dataList.Count; i++)
            {
                TDCreditJPTask conf = TDCreditJPTaskTable.dataList[i];
                if (conf.handler == INVITE_TASK_HANDLER && GetCreditJPTaskDatas().ContainsKey(conf.id))
                {
                    m_DicJPTasks[conf.id].current = inviteData.data.valid;
                }
            }
            SetDataDirty();
        }
    }
}
