/*
 * In Awake and again every frame, reparents this object under the main camera's first child,
 * scales it by the camera's aspect ratio and places it 60 units below that child's origin.
 */
using UnityEngine;

namespace Lornetra.InApp
{
    public class SetInAppScale : MonoBehaviour
    {
        private readonly Vector3 iPhoneXScale = new Vector3(0.7f, 0.7f, 1);
        private readonly Vector3 iPhone5Scale = new Vector3(0.8f, 0.8f, 1);
        private readonly Vector3 iPhoneScale = new Vector3(0.8f, 0.8f, 1);
        private readonly Vector3 iPadScale = new Vector3(0.8f, 0.8f, 1);

        void Awake()
        {
            SetParams();
        }

        private void Update()
        {
            SetParams();
        }

        private void SetParams()
        {
            var aspect = Camera.main.aspect;
            transform.SetParent(Camera.main.transform.GetChild(0));
            // Only aspects of 2 or more get 0.7; the other three branches all give 0.8, for
            // example 1.78 from a 1920x1080 screen.
            if (aspect >= 2f)
                transform.localScale = iPhoneXScale;
            else if (aspect >= 1.75f)
                transform.localScale = iPhone5Scale;
            else if (aspect <= 1.6f)
                transform.localScale = iPhoneScale;
            else
                transform.localScale = iPadScale;
            transform.localPosition = new Vector3(0, -60, 0);

        }
    }
}
