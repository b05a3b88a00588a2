// Stand-in for PlayMaker's core: the attributes that describe actions and their fields to the editor.
using System;

namespace HutongGames.PlayMaker
{
    /// <summary>Editor hint for how a field is edited.</summary>
    public enum UIHint { Variable, Animation }

    /// <summary>Menu category of an action.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActionCategoryAttribute : Attribute
    {
        public ActionCategoryAttribute(string category) { }
    }

    /// <summary>Help text of an action or a field.</summary>
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string text) { }
    }

    /// <summary>The field must be set in the editor.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RequiredFieldAttribute : Attribute { }

    /// <summary>Editor hint of a field.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class UIHintAttribute : Attribute
    {
        public UIHintAttribute(UIHint hint) { }
    }
}
