// Stand-in for Unity's UnityEngine.UI Toggle: a click flips isOn; every change of isOn invokes onValueChanged.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] private bool m_IsOn;
        [SerializeField] private Graphic m_Graphic;
        [SerializeField] private ToggleGroup m_Group;

        // Runtime listeners only: a copy made by Instantiate gets a fresh event.
        private readonly ToggleEvent m_OnValueChanged = new ToggleEvent();

        public ToggleEvent onValueChanged
        {
            get { return m_OnValueChanged; }
        }

        // Setting it from code notifies too, as in Unity.
        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value); }
        }

        // The check mark. Unset, it is the Image of the child "Background/Checkmark" (Unity's default toggle layout)
        // or of a direct child "Checkmark".
        public Graphic graphic
        {
            get
            {
                if (m_Graphic == null)
                {
                    Transform mark = transform.Find("Background/Checkmark");
                    if (mark == null)
                        mark = transform.Find("Checkmark");
                    if (mark != null)
                        m_Graphic = mark.GetComponent<Image>();
                }
                return m_Graphic;
            }
            set { m_Graphic = value; }
        }

        // The group this toggle belongs to. Unset, it is a ToggleGroup already on the parent object, if any.
        public ToggleGroup group
        {
            get
            {
                if (m_Group == null && transform.parent != null)
                {
                    foreach (ToggleGroup g in transform.parent.GetComponents<ToggleGroup>())
                        if (g != null)
                        {
                            m_Group = g;
                            break;
                        }
                }
                return m_Group;
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable())
                return;
            isOn = !isOn;
        }

        private void Set(bool value)
        {
            if (m_IsOn == value)
                return;
            ToggleGroup g = group;
            bool grouped = g != null && g.isActiveAndEnabled && IsActive();
            // In a group that may not be switched off, the one toggle that is on stays on.
            if (!value && grouped && !g.allowSwitchOff && !g.AnyOtherOn(this))
                return;
            m_IsOn = value;
            if (value && grouped)
                g.TurnOthersOff(this);
            m_OnValueChanged.Invoke(m_IsOn);
        }
    }
}
