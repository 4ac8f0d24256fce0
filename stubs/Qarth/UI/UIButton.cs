// Stand-in for the Qarth framework's UIButton: a UnityEngine.UI Button with the framework's press options.
using UnityEngine;
using UnityEngine.UI;

namespace Qarth
{
    public class UIButton : Button
    {
        /// <summary>Whether a press scales the button (kept only: nothing is drawn).</summary>
        [SerializeField] public bool IsNeedOutChange = true;
    }
}
