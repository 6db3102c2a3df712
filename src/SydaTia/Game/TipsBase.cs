/*
 * Base for every tip shown inside TipsMsgPanel. The panel allocates a pooled tip, calls Init with
 * itself and an argument array whose first item is the TipsType, and calls Trick each frame;
 * RecycleSelf hands the tip back to the panel, which drops it from its list and returns it to the
 * pool.
 */
using UnityEngine;
using DG.Tweening;
using Ixberex;

namespace SydaTia.Game
{
    public class TipsBase : MonoBehaviour
    {
        protected TipsMsgPanel m_TipsMsgPanel;

        private TipsType m_TipsType;
        public TipsType TipsItemType 
        { 
            get 
            { 
                return m_TipsType; 
            }
            set 
            {
                m_TipsType = value;
            }
        }

        protected virtual void Awake()
        {

        }

        protected virtual void OnEnable()
        {

        }

        protected virtual void OnDisable()
        {

        }

        public virtual void Trick()
        {

        }
     
        public virtual void Init(TipsMsgPanel tipsMsgPanel, params object[] parm)
        {
            m_TipsMsgPanel = tipsMsgPanel;
            // parm[0] must be a TipsType; an empty array throws here.
            TipsItemType = (TipsType)parm[0];
            // Pooled objects can come back with any transform, so Init resets it.
            transform.localScale = Vector3.one;
            transform.localEulerAngles = Vector3.zero;
            transform.localPosition = Vector3.zero;
            transform.rectTransform().sizeDelta = Vector3.zero;
        }

        public virtual void Refresh(TipsMsgPanel tipsMsgPanel, params object[] parm)
        {
            m_TipsMsgPanel = tipsMsgPanel;
            TipsItemType = (TipsType)parm[0];
        }

        public virtual void RecycleSelf()
        {
            if (m_TipsMsgPanel != null)
            {
                m_TipsMsgPanel.Recycle(this);
            }
            else
            {
                Log.e("m_TipsMsgPanel == null  ");
            }
        }

        protected void SetScaleChange(Transform trs, float startScale, float targetScale, System.Action ac = null)
        {
            // Kills running tweens on trs first so, for example, a close that starts mid-open does
            // not race the opening scale.
            trs.DOKill();
            trs.localScale = new Vector3(startScale, startScale, startScale);

            trs.DOScale(targetScale, 0.25f).OnComplete(() => 
            {
                if (ac != null) 
                {
                    ac();
                }
            });
        }
    }
}
