// Stand-in for PlayMaker's core: the base class of the actions a state runs.
using System.Collections;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    /// <summary>
    /// An action in an FSM state: OnEnter when the state is entered, OnUpdate each frame until it
    /// finishes, OnExit when the state is left.
    /// </summary>
    public abstract class FsmStateAction
    {
        public Fsm Fsm { get; internal set; }
        public string Name { get; set; }
        public bool Finished { get; internal set; }

        /// <summary>Marks the action done; the state gets FINISHED once all its actions are.</summary>
        public void Finish() => Finished = true;

        /// <summary>Runs the coroutine on the FSM's PlayMakerFSM component.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Fsm.FsmComponent.StartCoroutine(routine);

        internal FsmStateAction Copy() => (FsmStateAction)MemberwiseClone();

        // Editor-time defaults; the host does not call it.
        public virtual void Reset() { }
        public virtual void OnEnter() { }
        public virtual void OnUpdate() { }
        public virtual void OnExit() { }
    }
}
