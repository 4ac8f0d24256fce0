/*
 * Holds an inspector-assigned array of toggles and has no behavior.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class MyFuncControlTest : MonoBehaviour
    {
        [SerializeField]
        Toggle[] toggles;
    }
}
