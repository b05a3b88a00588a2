/*
 * Shows a copy of an effect prefab at the pointer while any finger is down, and destroys it half a
 * second after release. Update makes the copy follow the pointer each frame and creates it on the
 * first touching frame. CreateTouchGO also matches this camera's size to the main camera, puts
 * this camera's depth 10 above the main one, and removes the TransparentFX layer from the main
 * camera's culling mask.
 */
using System.Collections;
using UnityEngine;

public class TouchEffect : MonoBehaviour
{

    public GameObject effectTouch;
    GameObject _touchGO;

    void Update()
    {
        if (Input.touchCount>0)
        {
            // Unity's destroyed-object check makes this false once an earlier copy has been
            // destroyed, so a later touch creates a fresh one.
            if (_touchGO)
            {
                // Follows Input.mousePosition rather than a touch's own position; z is then fixed
                // at 5 in world space.
                Vector3 touchPos = gameObject.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
                touchPos = new Vector3(touchPos.x, touchPos.y, 5);
                _touchGO.transform.position = touchPos;
            }
            else
            {
                CreateTouchGO();
            }
        }

        if (Input.touchCount <= 0)
        {
            if (_touchGO != null)
            {
                StartCoroutine(DestroyTouchGO(_touchGO, 0.5f));
            }
        }
    }

    void CreateTouchGO()
    {
        gameObject.GetComponent<Camera>().orthographicSize = Camera.main.orthographicSize;
        gameObject.GetComponent<Camera>().depth = Camera.main.depth + 10;
        Camera.main.cullingMask &= ~(1 << LayerMask.NameToLayer("TransparentFX"));
        Vector3 touchPos = gameObject.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
        touchPos = new Vector3(touchPos.x, touchPos.y, 5);
        effectTouch.transform.position = touchPos;
        // The prefab is positioned before being copied; the copy is then parented to this camera
        // and placed again in world space.
        _touchGO = Instantiate(effectTouch);
        _touchGO.transform.parent = gameObject.transform;
        _touchGO.transform.position = touchPos;
        _touchGO.SetActive(true);
    }

    IEnumerator DestroyTouchGO(GameObject go, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Destroy(go);
        go = null;
    }
}
