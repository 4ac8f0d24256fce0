// Stand-in for Unity's UnityEngine.UI ToggleGroup: of its toggles at most one is on.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] private bool m_AllowSwitchOff;

        public bool allowSwitchOff
        {
            get { return m_AllowSwitchOff; }
            set { m_AllowSwitchOff = value; }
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
            foreach (Toggle t in GetComponentsInChildren<Toggle>(true))
                if (t.group == this && !members.Contains(t))
                    members.Add(t);
            return members;
        }
    }
}
