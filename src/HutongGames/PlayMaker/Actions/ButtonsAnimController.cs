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
        private float _p1;
        private float _p2;
        private bool moving = true;

        private bool inOrOut;
        private Vector3 zeroCharacterPos = new Vector3(38,-80,0);
        private float length;

        public override void OnUpdate()
        {
            var lengthScript = Bobr.Value.GetComponent<HScrollProxyWidget>();

            length = lengthScript.settings.itemWidth;
            _p1 = Bobr.Value.transform.position.x;

            // Equal x on two frames in a row means the strip has stopped. The exact float compare
            // needs the position to stay exactly the same.
            if (_p1 == _p2)
            {
                // The position is cut to an int before the modulo, so it counts as aligned only
                // when that whole number is a multiple of itemWidth. Example: width 200 with x
                // 400.7 matches.
                if (((int)_p1 % length) == 0 && moving)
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

            // This result is overwritten straight away by the inOrOut branch below, so only
            // inOrOut decides the final flag state.
            if (moving)
            {
                IsFlagsEnabled(false);
            }
            else
            {
                IsFlagsEnabled(true);
            }


            if (inOrOut)
            {
                IsFlagsEnabled(true);
            }
            else
            {
                IsFlagsEnabled(false);
            }

            // Remembers this frame's x for the next frame's stop test.
            _p2 = _p1;
        }

        private void CheckIsPainted()
        {
            Transform haracterTransform;
            float minLength = 99999;
            haracterTransform = centerCharacterControl.Value.transform.GetChild(0);
            Vector3 vector = zeroCharacterPos - haracterTransform.position;
            vector.z = 0f;


            if (vector.magnitude < minLength)
            {
                minLength = vector.magnitude;

                // A child whose name contains "_Icon" always counts as not painted.
                bool num = haracterTransform.name.Contains("_Icon");
                if (num)
                {
                    _isPainted = false;
                    return;
                }
                _isPainted = !IsPainted();
            }
        }

        private void SendEvent(bool isPainted)
        {
            if (_isPainted)
            {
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

        private void IsFlagsEnabled(bool isEnabled)
        {
            foreach (var Flag in flags)
            {
                var flagFSM = Flag.Value.GetComponent<PlayMakerFSM>();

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
            Transform haracterTransform;
            haracterTransform = centerCharacterControl.Value.transform.GetChild(0);
            int num = int.Parse(haracterTransform.name.Replace("_PERS_CONTROL", string.Empty));

            return MgUnityExtension.FindChild(centerCharacterControl.Value, num + "_NUM").activeSelf;
        }

    }
}
