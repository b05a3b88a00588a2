using UnityEngine;

namespace Beldero.Utils
{
    /// <summary>
    /// Handle of one clip played on the object's Animation; isPlaying is true while that clip runs.
    /// </summary>
    public class AnimBasic : MonoBehaviour
    {
        Animation _animation;
        string _clip;

        public bool isPlaying
        {
            get { return _animation != null && _clip != null && _animation.IsPlaying(_clip); }
        }

        /// <summary>
        /// A missing Animation or clip plays nothing; rewind restarts a clip already running.
        /// </summary>
        internal void Play(string clip, float speed, bool rewind, WrapMode wrapMode)
        {
            _animation = GetComponent<Animation>();
            _clip = clip;
            AnimationState state = _animation != null ? _animation[clip] : null;
            if (state == null)
                return;

            state.speed = speed;
            if (wrapMode != WrapMode.Default)
                state.wrapMode = wrapMode;
            if (rewind)
                state.time = 0f;
            _animation.Play(clip);
        }
    }
}
