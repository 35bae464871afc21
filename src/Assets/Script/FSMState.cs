/*
 * Base for states that a FiniteStateMachine enters, runs each update, then exits.
 */
using UnityEngine;

public abstract class FSMState<T>
{
    public abstract void Enter(T _entity);
    public abstract void Execute(T _entity, float _delta_time);
    public abstract void Exit(T _entity);
}
