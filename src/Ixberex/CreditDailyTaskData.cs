/*
 * Holds daily-task progress and attendance state: a persisted recorder per task config row plus a
 * lazily built id lookup, whether the player has joined, and when they last became an attender.
 * InitAll creates or rebinds recorders, StartTasks marks the player joined and registers each
 * recorder's handler, and ResetTask throws away all progress and rebuilds fresh recorders.
 * CheckContinueTask restarts the handlers for a joined player who is not an attender.
 */
using System;
using System.Collections.Generic;
using SydaTia.Game;
using QuickEngine.Extensions;
using UnityEngine;

namespace Ixberex
{
    public class CreditDailyTaskData : DataDirtyHandler
    {
        /** 是否进入过每日任务 */
        public bool isJoined;

        /** 是否成为过任务者 */
        public bool isAttender;

        //每日任务可参加的最大人数
        public int attenderNum;

        //上一次成为任务者的时间
        public string lastAttTime = "";
        
        //存储
        public List<CreditDailyTaskRecorder> lstCreditTasks;

        //内存映射
        private Dictionary<int, CreditDailyTaskRecorder> m_DicCreditTasks = null;

        public void InitAll()
        {
            for (var i = 0; i < TDCreditTaskTable.count; i++)
            {
                var conf = TDCreditTaskTable.dataList[i];
                if (!GetDailyMap().ContainsKey(conf.id))
                {
                    var recorder = new CreditDailyTaskRecorder();
                    //必须先设置，母体
                    recorder.SetDirtyRecorder(m_Recorder);

                    recorder.BindConf(conf);
                    GetDailyMap().TryAddKey(recorder.id, recorder);

                    lstCreditTasks.Add(recorder);
                    SetDataDirty();
                }
                else
                {
                    GetDailyMap()[conf.id].BindConf(conf);
                }
                
            }

            SetDataDirty();
        }

        public Dictionary<int, CreditDailyTaskRecorder> GetDailyMap()
        {
            if (m_DicCreditTasks == null)
            {
                m_DicCreditTasks = new Dictionary<int, CreditDailyTaskRecorder>();

                //容错
                if (lstCreditTasks == null)
                {
                    lstCreditTasks = new List<CreditDailyTaskRecorder>();
                }

                for (int i = 0; i < lstCreditTasks.Count; i++)
                {
                    lstCreditTasks[i].SetDirtyRecorder(m_Recorder);
                    m_DicCreditTasks.Add(lstCreditTasks[i].id, lstCreditTasks[i]);
                }
            }

            return m_DicCreditTasks;
        }

        public void StartTasks()
        {
            isJoined = true;
            foreach (var recorder in GetDailyMap().Values)
            {
                // Only recorders unfinished at BindConf time received a handler, so completed ones
                // are skipped; handlers are registered here, not in BindConf.
                if (recorder.GetHandler() != null)
                {
                    recorder.GetHandler().RegisterHandler(recorder);
                }
            }
            SetDataDirty();
        }

        public bool IsTasksAllComplete()
        {
            // Returns true for an empty map too, since no recorder can fail the check.
            foreach (var recorder in GetDailyMap().Values)
            {
                if (!recorder.completed)
                {
                     return false;
                }
            }

            return true;
        }

        public void ResetTask()
        {
            // The map is cleared rather than nulled, so InitAll below fills it directly instead of
            // rebuilding it from the emptied list.
            if (m_DicCreditTasks != null)
            {
                m_DicCreditTasks.Clear();
            }

            if (lstCreditTasks != null)
            {
                lstCreditTasks.Clear();
            }

            isJoined = false;
            
            // Rebuilds fresh recorders with zero progress, one per config row.
            InitAll();
            SetDataDirty();
        }

        public void ResetAttend()
        {
            isAttender = false;
            attenderNum = 0;
            SetDataDirty();
            
        }

        public bool AttendOverDay()
        {
            if (string.IsNullOrEmpty(lastAttTime))
            {
                return false;
            }
            DateTime was;
            // If parsing fails, was keeps DateTime.MinValue, so the span is huge and the method
            // returns true.
            DateTime.TryParse(lastAttTime, out was);
            var ts1 = DateTime.Now - was;
            Log.i("att pass: " + ts1.Days);
            // Days counts whole 24-hour spans: 23 hours later, even across midnight, gives 0 and
            // false, while 25 hours gives 1 and true.
            return ts1.Days > 0;
        }

        public void BecomeAttender()
        {
            isAttender = true;
            // Stored in the current culture's format, which AttendOverDay reads back with
            // TryParse.
            lastAttTime = DateTime.Now.ToString();
            SetDataDirty();
        }

        public void CheckContinueTask()
        {
            if(!isAttender && isJoined)
            {
                StartTasks();
            }
        }

        public void SetMaxAttenderNum(int count)
        {
            // Only grows: a stored 8 with count 5 stays 8, while count 12 sets 12; ResetAttend
            // puts it back to 0.
            attenderNum = Mathf.Max(count, attenderNum);
            SetDataDirty();
        }
    }
}
