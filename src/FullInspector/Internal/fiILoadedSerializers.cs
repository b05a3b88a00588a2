using System;

namespace FullInspector.Internal {

    /// <summary>
    /// Gives access to serializers that have been found and loaded.
    /// </summary>
    public interface fiILoadedSerializers {
        /// <summary>
        /// Returns the object serializer to use when an override type is unavailable, typically
        /// either ReflectedType or UnityObject.
        /// </summary>
        Type DefaultSerializerProvider { get; }

        /// <summary>
        /// The list of all the serializer providers.
        /// </summary>
        Type[] AllLoadedSerializerProviders { get; }
    }
}
