/*
 * Slides its object at 1500 units per second from x at three times offset to x at offset, at y
 * -200 and z 900, then removes this component.
 */
using UnityEngine;

namespace SuperNumbers.MiniGames.ConveyerGame
{
    public class ConveyerController : MonoBehaviour
    {
        private bool _isFinished;
        private float offset;
        private Vector3 _neededPos;
        private float _speed = 1500f;

        private void Awake()
        {
            // GetFinishPos sets offset, so it must run before the start position; orthographicSize
            // 400 and aspect 1.5 give offset about 85.7, starting at x 257.1.
            _neededPos = GetFinishPos();
            transform.localPosition = new Vector3(offset * 3.0f, -200, 900);
        }

        private void Update()
        {
            if (transform.localPosition == _neededPos)
                _isFinished = true;

            if (_isFinished)
                Destroy(this);

            transform.localPosition =
                Vector3.MoveTowards(transform.localPosition, _neededPos, Time.deltaTime * _speed);
        }

        private Vector3 GetFinishPos()
        {
            var height = Camera.main.orthographicSize;
            var width = Camera.main.aspect * height;

            offset = width / 7.0f;

            Vector3 pos = Vector3.zero;
            pos.x = offset;
            pos.y = -200;
            pos.z = 900;

            return pos;
        }
    }
}
