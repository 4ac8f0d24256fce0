/*
 * Empty MonoBehaviour with no fields or methods; attaching it changes nothing.
 */
using UnityEngine;

using UnityEngine.UI;


public class UIShaderFinder : MonoBehaviour
{

}
