using UnityEngine;

/// <summary>
/// Requires an object named InterfaceMainObj in the scene, otherwise this throws.
/// </summary>
public class SetRTAPosition : MonoBehaviour
{
    void Awake()
    {
        var obj = GameObject.Find("InterfaceMainObj");
        transform.parent = obj.transform;
    }
}
