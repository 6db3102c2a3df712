using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// The merge board: the slots of m_Container and the recycle bin. Building the panel hands
    /// the board to MergeMgr, which puts the saved cars back on it.
    /// </summary>
    public class MergePanel : AbstractPanel
    {
        [SerializeField]
        private DragnDropContainer m_Container;

        protected override void OnUIInit()
        {
            m_Container.Init();
            m_Container.SetHoldingPanel(this);
            // The bin is found among the children, so the prefab can give it its own Image.
            GetComponentInChildren<DragnDropRecycle>().Init(m_Container);
            TSingleton<MergeMgr>.S.SetContainer(m_Container);
        }
    }
}
