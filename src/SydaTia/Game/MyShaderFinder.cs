/*
 * Declares a component with no members, so it adds no behavior.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class MyShaderFinder : MonoBehaviour
    {
    }
}
