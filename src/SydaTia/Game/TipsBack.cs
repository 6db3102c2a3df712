/*
 * Confirmation tip for quitting the app, pooled and shown by TipsMsgPanel. Init scales it in and
 * listens for the back key; the close button, back button and back key all go through CloseSelf,
 * which stops listening, scales out and only then returns the object to the pool.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class TipsBack : TipsBase
    {
        [SerializeField]
        private Transform m_TrsScale;
        [SerializeField]
        private Button m_BtnOK;
        [SerializeField]
        private Button m_BtnClose;
        [SerializeField]
        private Button m_BtnBack;
        protected override void Awake()
        {
            base.Awake();
            m_BtnOK.onClick.AddListener(() =>
            {
                // Only the OK button quits, logging a "quit_app" analytics event; the other two
                // buttons just dismiss.
                Application.Quit();
                DataAnalysisMgr.S.CustomEvent("tips_back", "quit_app");
            });
            m_BtnClose.onClick.AddListener(() =>
            {
                CloseSelf();
            });
            m_BtnBack.onClick.AddListener(() =>
            {
                CloseSelf();
            });
        }
        public override void Init(TipsMsgPanel TipsMsgPanel, params object[] parm)
        {
            base.Init(TipsMsgPanel, parm);
            SetScaleChange(m_TrsScale, 0.0f, 1.0f);
            DataAnalysisMgr.S.CustomEvent("tips_back", "open");
            // Registered per Init and removed in CloseSelf, so each showing pairs one register
            // with one unregister; pressing back while the tip is up closes it.
            EventSystem.S.Register(EngineEventID.BackKeyDown, OnBackKeyDownEvent);
        }

        private void OnBackKeyDownEvent(int key, params object[] parms)
        {
            CloseSelf();
        }

        private void CloseSelf()
        {
            EventSystem.S.UnRegister(EngineEventID.BackKeyDown, OnBackKeyDownEvent);
            SetScaleChange(m_TrsScale, 1.0f, 0.0f, () =>
            {
                RecycleSelf();
            });
        }
    }
}
