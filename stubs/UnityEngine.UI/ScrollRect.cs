// Stand-in for Unity's UnityEngine.UI ScrollRect: a component the code only enables and disables; nothing scrolls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
    }
}
