/// <summary>
/// Runs one FSMState at a time for an owner. Configure must come first, since ChangeState and
/// Update do nothing without an owner. Each change remembers the outgoing state so
/// RevertToPreviousState can return to it.
/// </summary>
public class FiniteStateMachine<T>
{
    private T Owner;
    private FSMState<T> CurrentState;
    private FSMState<T> PreviousState;

    public FiniteStateMachine()
    {
    }

    public void Awake()
    {
        CurrentState = null;
        PreviousState = null;
    }

    public void Configure(T owner, FSMState<T> InitialState)
    {
        Owner = owner;
        ChangeState(InitialState);
    }

    public void Update(float _delta_time)
    {
        if (Owner != null && CurrentState != null)
            CurrentState.Execute(Owner, _delta_time);
    }

    public bool ChangeState(FSMState<T> NewState)
    {
        if (Owner == null)
            return false;

        //변경되는 상태가 현재 상태라도 무조건 돌린다.
        PreviousState = CurrentState;

        // The old state exits before the new one enters, even when both are the same state.
        if (CurrentState != null)
            CurrentState.Exit(Owner);

        CurrentState = NewState;

        if (CurrentState != null)
            CurrentState.Enter(Owner);

        return true;
    }

    public void RevertToPreviousState()
    {
        // Reverting stores the current state as previous, so repeated reverts toggle between two
        // states.
        if (PreviousState != null)
            ChangeState(PreviousState);
    }
}
