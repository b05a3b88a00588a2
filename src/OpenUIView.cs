using UnityEngine;

/// <summary>
/// Marks the object that opens a view (UIViewRecognizer looks it up); it holds no logic of its own.
/// </summary>
public class OpenUIView : MonoBehaviour
{
}
