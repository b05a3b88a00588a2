using UnityEngine;

namespace Beldero.Utils
{
    public static class ObjectUtils
    {
        /// <summary>
        /// True when the pointer (touchIndex below 0: the mouse, else that touch) seen through the
        /// camera (null: Camera.main) lies inside the x/y bounds of the object's renderer.
        /// </summary>
        public static bool DetectSpriteCollision(Transform obj, int touchIndex, Camera camera)
        {
            Renderer renderer = obj.GetComponent<Renderer>();
            if (camera == null)
                camera = Camera.main;
            if (renderer == null || camera == null || touchIndex >= Input.touchCount)
                return false;

            Vector3 pointer = touchIndex < 0 ? Input.mousePosition : (Vector3)Input.GetTouch(touchIndex).position;
            Vector3 worldPoint = camera.ScreenToWorldPoint(pointer);
            Bounds bounds = renderer.bounds;
            return worldPoint.x >= bounds.min.x && worldPoint.x <= bounds.max.x && worldPoint.y >= bounds.min.y && worldPoint.y <= bounds.max.y;
        }
    }
}
