/*
 * A node in a linked chain of commands. Start begins the node's work, and FinishCommand hands the
 * finished node to the one registered listener, which can then follow nextCommand.
 */
using UnityEngine;

namespace Ixberex
{
    public class CommandNode
    {
        public delegate void CommandNodeEvent(CommandNode commond);
        private CommandNodeEvent m_OnCommandComplate;
        private CommandNode m_NextCommand;
        public CommandNode nextCommand
        {
            set { m_NextCommand = value; }
            get { return m_NextCommand; }
        }

        public void SetCommandNodeEventListener(CommandNodeEvent c)
        {
            // Replaces any earlier listener; only one is kept.
            m_OnCommandComplate = c;
        }

        /// <summary>
        /// 开始执行节点
        /// </summary>
        public virtual void Start()
        {

        }

        /// <summary>
        /// 完成该节点，如果派生类中覆盖这个方法，一定要保证最后最后调用下基类的FinishCommand方法
        /// </summary>
        protected virtual void FinishCommand()
        {
            // With no listener set, finishing a node has no effect.
            if (m_OnCommandComplate != null)
                m_OnCommandComplate(this);
        }
    }
}
