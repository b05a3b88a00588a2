/*
 * Watches a horizontally scrolled object every frame. Once it comes to rest on an item boundary,
 * the action inspects the character at the centre and sends an in or out event when the result
 * changes. OnUpdate compares this frame's x with the previous one. CheckIsPainted and IsPainted
 * examine the first child of the centre object, SendEvent records the last event sent in inOrOut,
 * and SetFlagsEnabled switches the PlayMakerFSM on each flag object. The moving field makes the
 * check run once per stop, not on every frame at rest.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Monster_Logic")]
    public class ButtonsAnimController : FsmStateAction
    {
        public FsmGameObject[] flags;

        public FsmGameObject centerCharacterControl;
        public FsmGameObject Bobr;

        public FsmEvent inEvent;
        public FsmEvent outEvent;

        private bool _isPainted;
        private float _currentX;
        private float _previousX;
        private bool moving = true;

        private bool inOrOut;
        /// <summary>
        /// Reference point that the centre character's world position is measured against; z is
        /// dropped before measuring.
        /// </summary>
        private Vector3 zeroCharacterPos = new Vector3(38,-80,0);
        private float length;

        public override void OnUpdate()
        {
            var scrollWidget = Bobr.Value.GetComponent<HScrollProxyWidget>();

            length = scrollWidget.settings.itemWidth;
            _currentX = Bobr.Value.transform.position.x;

            if (_currentX == _previousX)
            {
                // The x is truncated to an int before taking the remainder by the item width, so x
                // 300.7 with width 150 counts as aligned. The check also needs x unchanged since
                // the last frame and moving still set, so it runs once after each stop.
                if (((int)_currentX % length) == 0 && moving)
                {
                    CheckIsPainted();
                    SendEvent(_isPainted);

                    moving = false;
                }
            }
            else
            {
                moving = true;
            }

            if (moving)
            {
                SetFlagsEnabled(false);
            }
            else
            {
                SetFlagsEnabled(true);
            }


            // This call comes last, so each frame the flags end up enabled exactly when the last
            // event sent was inEvent.
            if (inOrOut)
            {
                SetFlagsEnabled(true);
            }
            else
            {
                SetFlagsEnabled(false);
            }

            // Saved after the checks so that the next frame compares against this frame's
            // position.
            _previousX = _currentX;
        }

        private void CheckIsPainted()
        {
            Transform characterTransform;
            float minLength = 99999;
            characterTransform = centerCharacterControl.Value.transform.GetChild(0);
            Vector3 offset = zeroCharacterPos - characterTransform.position;
            offset.z = 0f;


            // Because minLength starts at 99999, this passes whenever the child lies closer than
            // that to the reference point.
            if (offset.magnitude < minLength)
            {
                minLength = offset.magnitude;

                // A child whose name contains "_Icon" counts as not painted without any further
                // lookup.
                bool isIcon = characterTransform.name.Contains("_Icon");
                if (isIcon)
                {
                    _isPainted = false;
                    return;
                }
                // The result is inverted: _isPainted becomes true when the matching number object
                // is inactive.
                _isPainted = !IsPainted();
            }
        }

        private void SendEvent(bool isPainted)
        {
            if (_isPainted)
            {
                // Events fire only on a change. inOrOut holds which event was sent last, so
                // repeated stops with the same result send nothing.
                if (!inOrOut)
                {
                    inOrOut = true;
                    Fsm.Event(inEvent);
                }
            }
            else
            {
                if (inOrOut)
                {
                    inOrOut = false;
                    Fsm.Event(outEvent);
                }
            }
        }

        private void SetFlagsEnabled(bool isEnabled)
        {
            foreach (var flag in flags)
            {
                var flagFSM = flag.Value.GetComponent<PlayMakerFSM>();

                // Flag objects without a PlayMakerFSM are skipped, and enabled is written only
                // when it differs from the wanted value.
                if (flagFSM)
                {
                    if (flagFSM.enabled != isEnabled)
                    {
                        flagFSM.enabled = isEnabled;
                    }
                }
            }
        }

        private bool IsPainted()
        {
            Transform characterTransform;
            characterTransform = centerCharacterControl.Value.transform.GetChild(0);
            // Expects a name such as "3_PERS_CONTROL", which yields 3 and then a lookup of "3_NUM"
            // under the centre object. A name of any other shape makes int.Parse throw.
            int characterNumber = int.Parse(characterTransform.name.Replace("_PERS_CONTROL", string.Empty));

            return MgUnityExtension.FindChild(centerCharacterControl.Value, characterNumber + "_NUM").activeSelf;
        }

    }
}
