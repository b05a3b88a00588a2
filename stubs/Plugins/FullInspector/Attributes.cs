// Stand-in for the FullInspector plug-in: the inspector attributes the settings classes carry.
using System;

namespace FullInspector
{
    /// <summary>Shows a member in the inspector.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class ShowInInspectorAttribute : Attribute
    {
    }

    /// <summary>Keeps a member out of serialization.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class NotSerializedAttribute : Attribute
    {
    }

    /// <summary>Sort key of a member in the inspector.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class InspectorOrderAttribute : Attribute
    {
        public InspectorOrderAttribute(double order) { }
    }

    /// <summary>A header above a member.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class InspectorHeaderAttribute : Attribute
    {
        public InspectorHeaderAttribute(string header) { }
    }

    /// <summary>A tab the member is shown in; a member may be in several.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class InspectorCategoryAttribute : Attribute
    {
        public InspectorCategoryAttribute(string category) { }
    }

    /// <summary>Space in pixels above a member.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class InspectorMarginAttribute : Attribute
    {
        public InspectorMarginAttribute(int margin) { }
    }

    /// <summary>A line above a member.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class InspectorDividerAttribute : Attribute
    {
    }

    /// <summary>Hides the member's own label and shows only its content.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class InspectorHidePrimaryAttribute : Attribute
    {
    }

    /// <summary>Indents a member.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class InspectorIndentAttribute : Attribute
    {
    }

    /// <summary>Tooltip of a member.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class InspectorTooltipAttribute : Attribute
    {
        public InspectorTooltipAttribute(string tooltip) { }
    }

    /// <summary>Label of a member.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class InspectorNameAttribute : Attribute
    {
        public InspectorNameAttribute(string displayName) { }
    }

    /// <summary>Shows a member only while the named bool member is true.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class InspectorShowIfAttribute : Attribute
    {
        public InspectorShowIfAttribute(string conditionalMemberName) { }
    }

    /// <summary>Hides a member while the named bool member is true.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class InspectorHideIfAttribute : Attribute
    {
        public InspectorHideIfAttribute(string conditionalMemberName) { }
    }

    /// <summary>A comment box above a member.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class InspectorCommentAttribute : Attribute
    {
        public InspectorCommentAttribute(CommentType type, string comment) { }
    }

    /// <summary>Shows a member read-only.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class InspectorDisabledAttribute : Attribute
    {
    }

    /// <summary>Shows a member folded.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class InspectorCollapsedFoldoutAttribute : Attribute
    {
    }

    /// <summary>A slider from Min to Max; Step is NaN for a free slider.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class InspectorRangeAttribute : Attribute
    {
        public InspectorRangeAttribute(float min, float max, float step) { }
    }

    /// <summary>Shows a method as a button.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class InspectorButtonAttribute : Attribute
    {
    }
}
