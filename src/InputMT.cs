using UnityEngine;

/// <summary>
/// Pointer input for the game: the pointer state, and each frame a press sends "OnMouseDownMT" to
/// the object whose collider is under the pointer.
/// </summary>
public class InputMT : MonoBehaviourSingleton<InputMT>
{
    public static Vector3 mousePosition
    {
        get { return Input.mousePosition; }
    }

    public static bool GetMouseButton(int button)
    {
        return Input.GetMouseButton(button);
    }

    public static bool GetMouseButtonUp(int button)
    {
        return Input.GetMouseButtonUp(button);
    }

    private void Update()
    {
        if (!Input.GetMouseButtonDown(0))
            return;
        Camera cam = Camera.main;
        RaycastHit hit;
        if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit))
            hit.collider.gameObject.SendMessage("OnMouseDownMT", SendMessageOptions.DontRequireReceiver);
    }
}
