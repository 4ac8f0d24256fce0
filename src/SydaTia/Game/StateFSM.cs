/*
 * The animation state machine of the Spine characters (PersonState states).
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Holds the states a character registered by name. ChangeState leaves the current state and enters the named one with
/// the skeleton and skin; UpdateState runs the current state once a frame.
/// </summary>
public class StateFSM
{
    private readonly Dictionary<string, StateObject> m_States = new Dictionary<string, StateObject>();
    private StateObject m_CurrentState;

    /// <summary>Registers a state under a name; a second registration of the same name replaces the first.</summary>
    public void Register(string stateName, StateObject state)
    {
        if (string.IsNullOrEmpty(stateName) || state == null)
        {
            return;
        }
        m_States[stateName] = state;
    }

    /// <summary>
    /// Switches to the state registered as stateName, which then plays that animation with the given skin. An
    /// unknown name is logged and the current state keeps running.
    /// </summary>
    public void ChangeState(SkeletonGraphic skeletonGraphic, string spineSkinName, string stateName)
    {
        StateObject state;
        if (stateName == null || !m_States.TryGetValue(stateName, out state))
        {
            Debug.LogWarning("StateFSM: no state registered as " + stateName);
            return;
        }
        if (m_CurrentState != null)
        {
            m_CurrentState.ExitState();
        }
        m_CurrentState = state;
        m_CurrentState.EnterState(skeletonGraphic, spineSkinName, stateName);
    }

    public void UpdateState()
    {
        if (m_CurrentState != null)
        {
            m_CurrentState.UpdateState();
        }
    }
}
