// Stand-in for the FullInspector plug-in: the settings asset base class and its serializer type.
using UnityEngine;

namespace FullInspector
{
    /// <summary>
    /// A ScriptableObject whose fields the inspector shows through the serializer TSerializer.
    /// On this host the engine fills the asset's fields from its JSON file.
    /// </summary>
    public abstract class BaseScriptableObject<TSerializer> : ScriptableObject
    {
    }

    /// <summary>
    /// Names the FullSerializer backend as the serializer of a BaseScriptableObject.
    /// </summary>
    public sealed class FullSerializerSerializer
    {
    }
}
