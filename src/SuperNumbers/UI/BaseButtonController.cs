/*
 * Base for corner buttons: a click plays the Click sound and starts the Animation unless playing,
 * and RecalculateTransform returns a local position inset from a top corner of the orthographic
 * view.
 */
using SuperNumbers.Containers;

namespace SuperNumbers.UI
{
    using SuperNumbers.Helper;
    using UnityEngine;

    public class BaseButtonController : MonoBehaviour
    {
        public bool isLeftButton = false;
        private const string clickPath = @"Sounds/Click";

        public virtual void OnClick()
        {
            ClickSound();
            
            var animation = gameObject.GetComponent<Animation>();
            if (!animation.isPlaying) animation.Play();
        }

        public  Vector3 RecalculateTransform()
        {
            var camHeight = Camera.main.orthographicSize;
            var camWidth = camHeight*Camera.main.aspect;

            var bounds = GetBoundsSize.Instance.GetBoundsAll(gameObject.transform);
            // Example: orthographicSize 5, aspect 2 and bounds extents 0.5 give offset 0.5, x = 10
            // - 1 = 9 and y = 4; left buttons get x = -9.
            var offset = camHeight / 10;
            var xPos = camWidth - (bounds.extents.x + offset);
            var yPos = camHeight - (bounds.extents.y + offset);
            var zPos = 0f;
            return new Vector3(isLeftButton ? -xPos : xPos, yPos, zPos);
        }

        private void ClickSound()
        {
            var clip = Resources.Load(clickPath) as AudioClip;
            ScenarioUtils.PlaySound(clip);
        }
    }
}
