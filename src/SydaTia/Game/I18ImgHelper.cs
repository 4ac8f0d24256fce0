/*
 * Declares an empty component class with no fields or behavior.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class I18ImgHelper : MonoBehaviour
    {
    }
}
