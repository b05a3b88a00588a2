/*
 * Reparents this object under the scene object InterfaceMainObj in Awake.
 */
using UnityEngine;

public class SetRTAPosition : MonoBehaviour
{
    void Awake()
    {
        transform.parent = GameObject.Find("InterfaceMainObj").transform;
    }
}
