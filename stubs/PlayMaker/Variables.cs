// Stand-in for PlayMaker's core: FSM variables, owner references and events.
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    /// <summary>A variable an FSM or an action holds; global and FSM variables have a name.</summary>
    public abstract class NamedVariable
    {
        public string Name { get; set; }

        internal NamedVariable Copy() => (NamedVariable)MemberwiseClone();
    }

    /// <summary>A named variable holding a value of type T.</summary>
    public abstract class NamedVariable<T> : NamedVariable
    {
        public T Value { get; set; }
    }

    /// <summary>Float variable.</summary>
    public class FsmFloat : NamedVariable<float>
    {
        public static implicit operator FsmFloat(float value) => new FsmFloat { Value = value };
    }

    /// <summary>Int variable.</summary>
    public class FsmInt : NamedVariable<int>
    {
        public static implicit operator FsmInt(int value) => new FsmInt { Value = value };
    }

    /// <summary>Bool variable.</summary>
    public class FsmBool : NamedVariable<bool>
    {
        public static implicit operator FsmBool(bool value) => new FsmBool { Value = value };
    }

    /// <summary>String variable (empty by default).</summary>
    public class FsmString : NamedVariable<string>
    {
        public FsmString() { Value = ""; }
        public static implicit operator FsmString(string value) => new FsmString { Value = value };
    }

    /// <summary>GameObject variable.</summary>
    public class FsmGameObject : NamedVariable<GameObject>
    {
        public static implicit operator FsmGameObject(GameObject value) => new FsmGameObject { Value = value };
    }

    /// <summary>Vector2 variable.</summary>
    public class FsmVector2 : NamedVariable<Vector2>
    {
        public static implicit operator FsmVector2(Vector2 value) => new FsmVector2 { Value = value };
    }

    /// <summary>Vector3 variable.</summary>
    public class FsmVector3 : NamedVariable<Vector3>
    {
        public static implicit operator FsmVector3(Vector3 value) => new FsmVector3 { Value = value };
    }

    /// <summary>Which GameObject an FsmOwnerDefault names.</summary>
    public enum OwnerDefaultOption { UseOwner, SpecifyGameObject }

    /// <summary>The FSM's owner, or another GameObject when SpecifyGameObject is chosen.</summary>
    public class FsmOwnerDefault
    {
        public OwnerDefaultOption OwnerOption { get; set; }
        public FsmGameObject GameObject { get; set; } = new FsmGameObject();
    }

    /// <summary>An event, matched to transitions by name.</summary>
    public class FsmEvent
    {
        static readonly Dictionary<string, FsmEvent> events = new Dictionary<string, FsmEvent>();

        public FsmEvent(string name) { Name = name; }
        public string Name { get; }

        /// <summary>Sent by a state when all its actions have finished.</summary>
        public static FsmEvent Finished { get; } = GetFsmEvent("FINISHED");

        public static FsmEvent GetFsmEvent(string name)
        {
            if (!events.TryGetValue(name, out var e)) events[name] = e = new FsmEvent(name);
            return e;
        }
    }

    /// <summary>A set of named variables: the global one, or an FSM's own.</summary>
    public class FsmVariables
    {
        public static FsmVariables GlobalVariables { get; } = new FsmVariables();

        readonly Dictionary<string, NamedVariable> variables = new Dictionary<string, NamedVariable>();

        /// <summary>The string variable of that name, created on first ask.</summary>
        public FsmString GetFsmString(string name)
        {
            if (!variables.TryGetValue(name, out var v)) variables[name] = v = new FsmString { Name = name };
            return (FsmString)v;
        }
    }
}
