/*
 * Defines a node for command chains: a subclass overrides Start to do its work and calls
 * FinishCommand to report completion to the one listener. Nodes link through nextCommand, which
 * this class stores but never follows itself.
 */
namespace Qarth
{
    /// <summary>
    /// 命令的节点
    /// 
    /// </summary>
    public class CommandNode
    {
        public delegate void CommandNodeEvent(CommandNode commond);
        private CommandNode.CommandNodeEvent m_OnCommandComplate;
        private CommandNode m_NextCommand;
        /// <summary>
        /// 下一个节点
        /// </summary>
        public CommandNode nextCommand
        {
            get
            {
                return this.m_NextCommand;
            }
            set
            {
                this.m_NextCommand = value;
            }
        }
        /// <summary>
        /// 设置结束事件
        /// </summary>
        /// <param name="c"></param>
        public void SetCommandNodeEventListener(CommandNode.CommandNodeEvent c)
        {
            // Only one listener is kept, so a later call replaces the earlier one, and null turns
            // the report off.
            this.m_OnCommandComplate = c;
        }
        /// <summary>
        /// 开始执行节点任务
        /// </summary>
        public virtual void Start()
        {
        }
        /// <summary>
        /// 执行完成 
        /// </summary>
        protected virtual void FinishCommand()
        {
            if (this.m_OnCommandComplate != null)
            {
                this.m_OnCommandComplate(this);
            }
        }
    }
}
