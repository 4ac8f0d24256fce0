/*
 * Makes the CanvasScaler match height on screens at least as wide as 1334:750, and match width
 * otherwise.
 */
using UnityEngine.UI;
using UnityEngine;

public class UIStartFit : MonoBehaviour
{
    void Awake()
    {
        var aspect = (float)Screen.width / (float)Screen.height;
        if (aspect >= 1334.0f / 750.0f)
        {
            transform.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
        }
        else
        {
            transform.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
        }
    }
}
