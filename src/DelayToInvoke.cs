/*
 * Provides a scene-wide instance and a static coroutine that runs an action after a delay.
 */
using UnityEngine;
using System;
using System.Collections;

public class DelayToInvoke : MonoBehaviour
{
    private static DelayToInvoke m_instance;
    public static DelayToInvoke GetInstance
    {
        get
        {
            // Falls back to searching the scene, and stays null if no DelayToInvoke exists.
            if (m_instance == null) m_instance = FindObjectOfType<DelayToInvoke>();
            return m_instance;
        }
    }
    void Awake()
    {
        if (m_instance == null)
        {
            m_instance = this;
        }
    }
    /// <summary>  
    /// 延时执行代理  
    /// </summary>  
    public static IEnumerator DelayToInvokeDo(Action action, float delaySeconds)
    {
        // WaitForSeconds uses scaled time; the caller must start this with StartCoroutine.
        yield return new WaitForSeconds(delaySeconds);
        action();
    }
}
