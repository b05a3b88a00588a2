// Stand-in for PlayMaker's core: the component that runs an FSM on a GameObject.
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// Runs its Fsm: Start enters the start state, each Update runs OnUpdate on the unfinished
/// actions of the active state. States and transitions are built in code with AddState and
/// AddTransition.
/// </summary>
public class PlayMakerFSM : MonoBehaviour
{
    Fsm fsm;

    // A copy made by Instantiate holds the original's machine until it gets one of its own here.
    public Fsm Fsm => fsm != null && ReferenceEquals(fsm.FsmComponent, this) ? fsm : fsm = fsm?.CopyFor(this) ?? new Fsm(this);
    public string ActiveStateName => Fsm.ActiveStateName;

    /// <summary>Adds a state; the first one added is the start state.</summary>
    public FsmState AddState(string name, params FsmStateAction[] actions) => Fsm.AddState(name, actions);

    public void AddTransition(string fromState, string eventName, string toState) => Fsm.AddTransition(fromState, eventName, toState);

    public void SendEvent(string eventName) => Fsm.Event(eventName);

    void Start() => Fsm.Start();

    void Update() => Fsm.Update();
}
