using System.Collections.Generic;
using UnityEngine;

namespace RenveVo.StateMachine
{
    /// <summary>
    /// A stack of the BaseUI screens under this object, found by GameObject name. The top is the
    /// current screen; a screen pushed above another leaves it shown unless it was hidden first,
    /// and popping shows a hidden one again.
    /// </summary>
    public class ScreenManager : MonoBehaviour
    {
        private class Entry
        {
            public BaseUI screen;
            public bool hidden;
        }

        private readonly List<Entry> m_Stack = new List<Entry>();

        public void PushScreen(string screen)
        {
            BaseUI ui = Find(screen);
            // A screen sits in the stack once: pushing it again moves it to the top.
            m_Stack.RemoveAll(e => e.screen == ui);
            m_Stack.Add(new Entry { screen = ui });
            ui.OnEnter(this);
        }

        public void HideAndPushScreen(string screen)
        {
            if (m_Stack.Count > 0)
            {
                Entry top = m_Stack[m_Stack.Count - 1];
                top.hidden = true;
                top.screen.OnExit(this);
            }
            PushScreen(screen);
        }

        public void Pop()
        {
            if (m_Stack.Count == 0)
            {
                return;
            }
            Entry top = m_Stack[m_Stack.Count - 1];
            m_Stack.RemoveAt(m_Stack.Count - 1);
            top.screen.OnExit(this);

            if (m_Stack.Count > 0 && m_Stack[m_Stack.Count - 1].hidden)
            {
                Entry below = m_Stack[m_Stack.Count - 1];
                below.hidden = false;
                below.screen.OnEnter(this);
            }
        }

        private BaseUI Find(string screen)
        {
            foreach (BaseUI ui in GetComponentsInChildren<BaseUI>(true))
            {
                if (ui.name == screen)
                {
                    return ui;
                }
            }
            return null;
        }
    }
}
