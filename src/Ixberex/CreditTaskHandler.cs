/*
 * Counts task progress from events. RegisterHandler binds a handler to one CreditTaskRecorder and
 * subscribes it to OnCreditTaskTrigger. When an event's task type matches the recorder, the
 * handler adds to the recorder and then sends OnCreditTaskChecked with it. RegisterHandler has to
 * run first, because OnEventTrigger reads m_Recorder. The play-time subclass also runs a repeating
 * 60-second timer that sends a CheckPlayTime trigger until its recorder reports completion.
 */
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// 每日任务的处理器
    /// </summary>
    public class CreditTaskHandler
    {
        protected CreditTaskRecorder m_Recorder;

        /// <summary>
        /// 注册事件
        /// </summary>
        protected virtual void RegisterEvent()
        {
            TSingleton<EventSystem>.S.Register(CreditEventID.OnCreditTaskTrigger, OnEventTrigger);
        }

        /// <summary>
        /// 反事件处理
        /// </summary>
        protected virtual void UnRegisterEvent()
        {
            TSingleton<EventSystem>.S.UnRegister(CreditEventID.OnCreditTaskTrigger, OnEventTrigger);
        }

        /// <summary>
        /// 加载已有进度
        /// </summary>
        protected virtual void LoadCurrentNum()
        {
        }

        /// <summary>
        /// Arguments are: task type, an optional amount (default 1), then an optional parameter. If
        /// the recorder has a parameter and a third argument differs from it, the event is ignored.
        /// Example: (type, "3") adds 3, while (type) adds 1.
        /// </summary>
        protected virtual void OnEventTrigger(int key, params object[] args)
        {
            if (args != null && args.Length > 0)
            {
                if (args[0].ToString() == m_Recorder.GetTaskType().ToString())
                {
                    // 游戏 id 特殊处理下
                    if (args.Length > 2 && !string.IsNullOrEmpty(m_Recorder.GetTaskTypeParam()) &&
                        m_Recorder.GetTaskTypeParam() != args[2].ToString())
                    {
                        return;
                    }
                    int num = 1;
                    if (args.Length > 1)
                    {
                        // The amount is parsed from its text, so a non-numeric amount throws
                        // before the recorder changes.
                        num = int.Parse(args[1].ToString());
                    }
                    m_Recorder.AddCurrent(num);
                    // 派发任务检查信号
                    TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditTaskChecked, m_Recorder);
                }
            }
        }

        /// <summary>
        /// 注册处理
        /// </summary>
        public void RegisterHandler(CreditTaskRecorder r)
        {
            m_Recorder = r;
            RegisterEvent();
        }

        /// <summary>
        /// 反注册处理
        /// </summary>
        public void UnRegisterHandler()
        {
            UnRegisterEvent();
        }
    }

    /// <summary>
    /// 检查游戏时间的事件处理
    /// </summary>
    public class CreditTaskHandler_CheckPlayTime : CreditTaskHandler
    {
        /// <summary>
        /// -1 means no timer is scheduled; CleanTimer puts it back after cancelling.
        /// </summary>
        private int m_PlayTimer = -1;

        protected override void RegisterEvent()
        {
            base.RegisterEvent();

            // Cancelling before posting means a repeated registration still leaves a single timer
            // running.
            CleanTimer();
            // 间隔60s 派发检查事件
            m_PlayTimer = TMonoSingleton<Timer>.S.Post2Really(OnTimerOneMinute, 60, -1);
        }

        protected override void UnRegisterEvent()
        {
            base.UnRegisterEvent();

            CleanTimer();
        }

        private void CleanTimer()
        {
            if (m_PlayTimer > 0)
            {
                TMonoSingleton<Timer>.S.Cancel(m_PlayTimer);
                m_PlayTimer = -1;
            }
        }

        /// <summary>
        /// Each tick sends a trigger with no amount, so any handler whose recorder has type
        /// CheckPlayTime adds 1 per minute.
        /// </summary>
        private void OnTimerOneMinute(int count)
        {
            // 设置的时间表里面记录的时间已经完成了,取消定时器
            if (m_Recorder.completed)
            {
                CleanTimer();
                return;
            }
            // 派发检查事件
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditTaskTrigger, CreditTaskType.CheckPlayTime);
        }
    }
}
