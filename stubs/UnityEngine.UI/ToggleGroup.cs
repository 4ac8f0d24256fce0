// Stand-in for Unity's UnityEngine.UI ToggleGroup: of its toggles at most one is on.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] private bool m_AllowSwitchOff;

        // Toggles given this group from code; toggles below this object that resolve to it belong too.
        private readonly List<Toggle> m_Registered = new List<Toggle>();

        public bool allowSwitchOff
        {
            get { return m_AllowSwitchOff; }
            set { m_AllowSwitchOff = value; }
        }

        internal void Register(Toggle toggle)
        {
            if (!m_Registered.Contains(toggle))
                m_Registered.Add(toggle);
        }

        internal bool AnyOtherOn(Toggle toggle)
        {
            foreach (Toggle t in Members())
                if (t != toggle && t.isOn)
                    return true;
            return false;
        }

        // Turns off, with notification, every other member that is on.
        internal void TurnOthersOff(Toggle toggle)
        {
            foreach (Toggle t in Members())
                if (t != toggle && t.isOn)
                    t.isOn = false;
        }

        private List<Toggle> Members()
        {
            List<Toggle> members = new List<Toggle>();
            foreach (Toggle t in m_Registered)
                if (t != null && t.group == this)
                    members.Add(t);
            foreach (Toggle t in GetComponentsInChildren<Toggle>(true))
                if (t.group == this && !members.Contains(t))
                    members.Add(t);
            return members;
        }
    }
}
