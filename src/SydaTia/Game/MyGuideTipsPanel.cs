/*
 * The guide's tip box. It shows the lines a guide command hands it one tap at a time and, after
 * the last one, answers the command's callback (which finishes the guide step).
 */
using System;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class MyGuideTipsPanel : AbstractAnimPanel
    {
        [SerializeField] private Transform m_TipsRoot;
        [SerializeField] private Text m_TipsText;
        [SerializeField] private Button m_NextBtn;

        private string[] m_Lines = new string[0];
        private int m_LineIndex;
        private Action m_CallBack;
        private bool m_Answered;

        /// <summary>Arguments: string[] lines, Action called after the last line, optional Vector3 position of the box.</summary>
        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            m_Lines = args.Length > 0 && args[0] is string[] ? (string[])args[0] : new string[0];
            m_CallBack = args.Length > 1 ? args[1] as Action : null;
            m_TipsRoot.localPosition = args.Length > 2 && args[2] is Vector3 ? (Vector3)args[2] : Vector3.zero;
            m_LineIndex = 0;
            m_Answered = false;
            ShowLine();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            m_NextBtn.onClick.AddListener(OnNextClick);
        }

        protected override void OnClose()
        {
            base.OnClose();
            m_NextBtn.onClick.RemoveAllListeners();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        private void ShowLine()
        {
            m_TipsText.text = m_LineIndex < m_Lines.Length ? m_Lines[m_LineIndex] : string.Empty;
        }

        /// <summary>A tap shows the next line; after the last line it answers the callback once.</summary>
        private void OnNextClick()
        {
            if (m_Answered)
            {
                return;
            }
            m_LineIndex++;
            if (m_LineIndex < m_Lines.Length)
            {
                ShowLine();
                return;
            }
            m_Answered = true;
            if (m_CallBack != null)
            {
                m_CallBack();
            }
            else
            {
                CloseSelfPanel();
            }
        }
    }
}
