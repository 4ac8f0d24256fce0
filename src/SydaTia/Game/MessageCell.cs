/*
 * Describes one popup message: its text, an optional image name, a button callback, positions for
 * text, image and button, and a flag to force the image. Instances come from Builder or the
 * constructor and are set up through setters that return the same instance for chaining. PostMsg
 * then hands the instance to the popup panel.
 */
using System;
using Qarth;
namespace SydaTia.Game
{
    public class MessageCell
    {
        public string lable { get { return m_lable; } }
        public string imgName { get { return m_ImgName; } }
        public Action callBack { get { return m_CallBack; } }
        public BerthType textLablePos { get { return m_TextLablePos; } }
        public BerthType imgPosType { get { return m_ImgPos; } }
        public BerthType buttonType { get { return m_ButtonPos; } }
        public bool isForceShowImg { get { return m_IsForceShowImg; } }
        protected string m_lable;
        protected string m_ImgName;
        protected BerthType m_TextLablePos;
        protected BerthType m_ImgPos;
        protected BerthType m_ButtonPos;
        protected Action m_CallBack;
        protected bool m_IsForceShowImg = false;
        //message cell panel返回后执行的方法
        public Action appendCallBack;
        public MessageCell(string msg, string imgName = "", Action callBack = null)
        {
            m_lable = msg;
            m_ImgName = imgName;
            m_CallBack = callBack;
        }
        public MessageCell ResetLable(string des)
        {
            m_lable = des;
            return this;
        }
        /// <summary>
        /// Positions are only set when this is called; otherwise the three BerthType fields keep
        /// the enum's default value.
        /// </summary>
        public MessageCell UpdateItemPostionInfo(BerthType textPos = BerthType.Center, BerthType imgPos = BerthType.Top, BerthType buttonPos = BerthType.Bottom)
        {
            m_TextLablePos = textPos;
            m_ImgPos = imgPos;
            m_ButtonPos = buttonPos;
            return this;
        }
        public void PostMsg()
        {
            // Passes this instance itself to the panel, so finish configuring it before posting.
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.PopupPanel, this);
        }
        public MessageCell OnMsgPanelClosed(Action action)
        {
            // OnMsgPanelClosed and AppendCallBack assign the same field, so the last call replaces
            // any earlier action.
            appendCallBack = action;
            return this;
        }
        public MessageCell SetForceShowImg(bool isForceShow)
        {
            m_IsForceShowImg = isForceShow;
            return this;
        }

        public MessageCell AppendCallBack(Action callBack)
        {
            appendCallBack = callBack;
            return this;
        }

        public static MessageCell Builder(string msg, string imgName = "", Action callBack = null)
        {
            return new MessageCell(msg, imgName, callBack);
        }
    }
}
