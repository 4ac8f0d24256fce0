/*
 * Abstract base for animation states that keeps the StateFSM it belongs to; subclasses implement
 * enter, update and exit.
 */
using Spine.Unity;
using UnityEngine;

public  abstract class StateObject
{
    protected StateFSM sm;

    public abstract void EnterState(SkeletonGraphic skeletonGraphic, string spineSkinName, string statename);
    public abstract void ExitState();
    public abstract void UpdateState();
    public StateObject(StateFSM _sm)
    {
        sm = _sm;
    }

}
