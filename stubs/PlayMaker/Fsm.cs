// Stand-in for PlayMaker's core: the state machine, its states and transitions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    /// <summary>A state: its actions, and the transitions (event name -> target state) out of it.</summary>
    public class FsmState
    {
        internal readonly Dictionary<string, FsmState> transitions = new Dictionary<string, FsmState>();

        internal FsmState(string name, FsmStateAction[] actions)
        {
            Name = name;
            Actions = actions;
        }

        public string Name { get; }
        public FsmStateAction[] Actions { get; }
    }

    /// <summary>
    /// The state machine of a PlayMakerFSM. The first state added is the start state. An event
    /// with a transition from the active state exits it (OnExit on all its actions) and enters the
    /// target (OnEnter on its actions in order); other events are ignored. When every action of
    /// the active state has finished, the FSM gets FINISHED.
    /// </summary>
    public class Fsm
    {
        readonly List<FsmState> states = new List<FsmState>();
        int transitionCount;

        public Fsm(PlayMakerFSM component) { FsmComponent = component; }

        public PlayMakerFSM FsmComponent { get; }
        public GameObject GameObject => FsmComponent.gameObject;
        public FsmState ActiveState { get; private set; }
        public string ActiveStateName => ActiveState?.Name;

        /// <summary>The owner, unless the reference names another GameObject.</summary>
        public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
        {
            return ownerDefault.OwnerOption == OwnerDefaultOption.SpecifyGameObject ? ownerDefault.GameObject.Value : GameObject;
        }

        public FsmState AddState(string name, FsmStateAction[] actions)
        {
            var state = new FsmState(name, actions);
            foreach (var action in state.Actions)
            {
                action.Fsm = this;
                action.Name ??= action.GetType().Name;
                PrepareVariables(action, false);
            }
            states.Add(state);
            return state;
        }

        /// <summary>
        /// A fresh machine for a copy of the component made by Instantiate: the same states and
        /// transitions, with copied actions and unnamed variables; not started.
        /// </summary>
        internal Fsm CopyFor(PlayMakerFSM component)
        {
            var copy = new Fsm(component);
            foreach (var s in states)
            {
                var actions = s.Actions.Select(a => a.Copy()).ToArray();
                foreach (var a in actions) PrepareVariables(a, true);
                copy.AddState(s.Name, actions);
            }
            foreach (var s in states)
                foreach (var t in s.transitions) copy.AddTransition(s.Name, t.Key, t.Value.Name);
            return copy;
        }

        public void AddTransition(string fromState, string eventName, string toState) =>
            GetState(fromState).transitions[eventName] = GetState(toState);

        FsmState GetState(string name) =>
            states.First(s => s.Name == name);

        bool started;

        /// <summary>Enters the start state, once (PlayMakerFSM.Start, or the first event an active FSM gets before it).</summary>
        internal void Start()
        {
            if (started) return;
            started = true;
            if (states.Count > 0) Enter(states[0]);
        }

        /// <summary>OnUpdate on the unfinished actions of the active state (PlayMakerFSM.Update).</summary>
        internal void Update()
        {
            var state = ActiveState;
            if (state == null) return;
            int count = transitionCount;
            bool ran = false;
            foreach (var action in state.Actions)
            {
                if (action.Finished) continue;
                ran = true;
                action.OnUpdate();
                if (transitionCount != count) return;
            }
            if (ran) CheckFinished(state, count);
        }

        public void Event(FsmEvent fsmEvent)
        {
            if (fsmEvent != null) Event(fsmEvent.Name);
        }

        public void Event(string eventName)
        {
            if (eventName != null && !started && FsmComponent.isActiveAndEnabled) Start();
            if (eventName == null || ActiveState == null) return;
            if (!ActiveState.transitions.TryGetValue(eventName, out var target)) return;
            var old = ActiveState;
            ActiveState = null;
            foreach (var action in old.Actions) action.OnExit();
            Enter(target);
        }

        void Enter(FsmState state)
        {
            int count = ++transitionCount;
            ActiveState = state;
            foreach (var action in state.Actions) action.Finished = false;
            foreach (var action in state.Actions)
            {
                action.OnEnter();
                if (transitionCount != count) return;
            }
            CheckFinished(state, count);
        }

        void CheckFinished(FsmState state, int count)
        {
            if (transitionCount == count && state.Actions.All(a => a.Finished)) Event(FsmEvent.Finished);
        }

        /// <summary>
        /// Unset Fsm* variable fields of the action (any access level) get new default variables,
        /// unset arrays of them empty arrays; with copy, unnamed variables are replaced by copies.
        /// </summary>
        static void PrepareVariables(FsmStateAction action, bool copy)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var type = action.GetType(); type != typeof(FsmStateAction); type = type.BaseType)
                foreach (var field in type.GetFields(flags))
                {
                    Type t = field.FieldType, element = t.GetElementType();
                    object value = field.GetValue(action);
                    if (IsVariable(t)) field.SetValue(action, value == null ? Activator.CreateInstance(t) : copy ? CopyVariable(value) : value);
                    else if (t.IsArray && (IsVariable(element) || element == typeof(FsmEvent)))
                    {
                        if (value == null) field.SetValue(action, Array.CreateInstance(element, 0));
                        else if (copy)
                        {
                            var array = (Array)((Array)value).Clone();
                            for (int i = 0; i < array.Length; i++) array.SetValue(CopyVariable(array.GetValue(i)), i);
                            field.SetValue(action, array);
                        }
                    }
                }
        }

        static object CopyVariable(object value) => value switch
        {
            NamedVariable v when string.IsNullOrEmpty(v.Name) => v.Copy(),
            FsmOwnerDefault o => new FsmOwnerDefault { OwnerOption = o.OwnerOption, GameObject = (FsmGameObject)CopyVariable(o.GameObject) },
            _ => value,
        };

        static bool IsVariable(Type t) =>
            !t.IsAbstract && (typeof(NamedVariable).IsAssignableFrom(t) || t == typeof(FsmOwnerDefault));
    }
}
