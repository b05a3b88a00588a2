// Stand-in for the FullInspector plug-in: types the inspector interfaces in src/ name.

namespace FullInspector
{
    /// <summary>A property or field the inspector shows.</summary>
    public sealed class InspectedProperty
    {
    }

    /// <summary>A method the inspector shows.</summary>
    public sealed class InspectedMethod
    {
    }

    /// <summary>Editor metadata kept for one node of an inspected object graph.</summary>
    public sealed class fiGraphMetadata
    {
    }

    /// <summary>An editor made with the inspector toolkit.</summary>
    public sealed class tkControlEditor
    {
    }
}

namespace FullInspector.Internal
{
    /// <summary>A reference to a Unity object the inspector keeps metadata for.</summary>
    public sealed class fiUnityObjectReference
    {
    }
}
