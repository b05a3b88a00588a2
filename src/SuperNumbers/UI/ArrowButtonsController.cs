/*
 * On Awake, places an arrow button at the left or right edge of the main orthographic camera's
 * view, and plays its animation and a click sound when touched.
 */
using SuperNumbers.Helper;
using UnityEngine;

namespace SuperNumbers.UI
{
    public class ArrowButtonsController : MonoBehaviour
    {
        public bool isRightButton;

        const string clickPath = "Sounds/Click";

        const float offsetCoof = 20;
        const float zPos = -5000;

        void Awake()
        {
            SetTransformParams();
        }

        void SetTransformParams()
        {
            Bounds bounds = GetBoundsSize.Instance.GetBoundsAll(transform);

            var height = Camera.main.orthographicSize;
            var width = Camera.main.aspect * height;

            // Half the view width, less the button's half width and a twentieth of the half width:
            // size 5, aspect 1.6 and extents 1 give 8 - 1.4 = 6.6.
            float xToMove = width - (bounds.extents.x + width / offsetCoof);

            if (isRightButton)
                transform.localPosition = new Vector3(xToMove, 0, zPos);
            else
                transform.localPosition = new Vector3 (-xToMove, 0, zPos);
        }

        void PlayClickAnim()
        {
            gameObject.GetComponent<Animation>().Play();
        }

        void ClickSound()
        {
            AudioClip click = Resources.Load(clickPath) as AudioClip;
            ScenarioUtils.PlaySound(click, 1f);
        }

        void OnMouseDownMT()
        {
            PlayClickAnim();
            ClickSound();
        }
    }
}
