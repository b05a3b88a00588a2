/*
 * Drags the owner object with the pointer while its state is active, keeping the offset from the
 * moment of grabbing. It can also turn the object back toward the main camera's rotation during
 * the drag. OnEnter records the offset and the turning axis. OnUpdate moves and turns the object,
 * snaps the rotation once it stops approaching the camera's, and checks the distance to Vedro.
 * OnExit can push the object to a randomised depth. PosDelta is the shared state: Rotate adds its
 * own displacement to it, so FollowMouse keeps the object where rotation put it.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Monster_Transform")]
    [Tooltip("Follow mouse (using Sam's formula)")]
    public class FollowMouse_Klyaksa : FsmStateAction
    {
        [RequiredField]
        [Tooltip("The GameObject to Move")]
        public FsmOwnerDefault gameObject;

        [Tooltip("The GameObject Vedro")]
        public FsmGameObject Vedro;
        [RequiredField]
        [Tooltip("The GameObject Vedro")]
        public FsmGameObject cameraObj;
        public FsmEvent CustomMouseUpEvent;
        public FsmEvent ArrivedEvent;
        public FsmBool needRotateToZero = false;
        public FsmBool needToReturnByZ = false;
        public FsmFloat speedRotate = 100;
        public FsmFloat DistanceToCamera = 8000;
        public FsmFloat CheckedDistanceToVedro;
        private Vector3 InputPosDeltaWithoutZ;
        private Vector3 sideToRotate;
        private float lastAngle;

        private Camera cam;
        private Transform transform;
        private float PosZold;
        private Vector3 PosDelta;
        /// <summary>
        /// Clears only the two object references; every other field keeps its value.
        /// </summary>
        public override void Reset()
        {
            gameObject = null;
            cameraObj = null;
        }

        public override void OnEnter()
        {
            if (cameraObj.Value == null)
            {
                return;
            }

            cam = cameraObj.Value.GetComponent<Camera>();

            GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);

            if (go == null)
            {
                return;
            }


            transform = go.transform;
            PosZold = transform.position.z;

            Vector3 pointerPos = cam.ScreenToWorldPoint(InputMT.mousePosition);
            PosDelta.x = transform.position.x - pointerPos.x;
            PosDelta.y = transform.position.y - pointerPos.y;
            // The x and y offsets keep the grab point under the pointer. z is fixed, so the object
            // sits 4000 beyond the pointer's world z rather than at its own depth.
            PosDelta.z = 4000;
            InputPosDeltaWithoutZ = new Vector3(PosDelta.x, PosDelta.y, 0);

            // Picks the axis that brings the z angle back to 0 the short way. At 350 degrees it
            // turns about +z up to 360; at 10 degrees it turns about -z down to 0.
            if (transform.rotation.eulerAngles.z > 180)
            {
                sideToRotate = Vector3.forward;
            }
            else
            {
                sideToRotate = Vector3.back;
            }
            // Baseline for the snapping check in OnUpdate.
            lastAngle = Quaternion.Angle(transform.rotation, Camera.main.transform.rotation);
        }

        public override void OnUpdate()
        {
            FollowMouse();
            if (needRotateToZero.Value)
            {
                Rotate();
            }
            // If the angle to the camera's rotation grew by more than 0.1 degree since the last
            // frame, turning has passed its target. The rotation then snaps to the camera's and
            // turning stops. Example: last 2.0 and now 2.5 gives -0.5, so it snaps. Otherwise the
            // current angle becomes the new baseline.
            if (lastAngle - Quaternion.Angle(transform.rotation, Camera.main.transform.rotation) < -0.1)
            {
                Vector3 posLastUpdate = transform.position;
                transform.rotation = Camera.main.transform.rotation;
                needRotateToZero.Value = false;
                Vector3 posNewUpdate = transform.position;
                Vector3 delta = posNewUpdate - posLastUpdate;
                PosDelta += delta;
            }
            else
            {
                lastAngle = Quaternion.Angle(transform.rotation, Camera.main.transform.rotation);
            }

            if (Vedro.Value != null)
            {
                // Distance is measured in x and y only. ArrivedEvent is sent every frame the
                // object stays within CheckedDistanceToVedro. "UpdateTimer" goes to Vedro's FSM
                // every frame, whatever the distance.
                CheckRangeToFinishObj(CheckedDistanceToVedro.Value);
                SendUpdateTimerEvent();
            }

            // Also fires when the button is simply not held, so the drag ends even if the release
            // itself went unseen.
            if (InputMT.GetMouseButtonUp(0) || !InputMT.GetMouseButton(0))
            {
                Fsm.Event(CustomMouseUpEvent);
            }
        }

        public override void OnExit()
        {
            if (needToReturnByZ.Value)
            {
                Vector3 pos = transform.position;
                // Depth becomes -10000 plus DistanceToCamera minus 0 to 1900 in steps of 100,
                // since the integer Random.Range excludes 20. With the default 8000 that gives
                // -2000 down to -3900.
                pos.z = -10000 + DistanceToCamera.Value - (Random.Range(0, 20) * 100);
                transform.position = pos;
            }
        }

        private void SendUpdateTimerEvent()
        {
            PlayMakerFSM fsm;
            fsm = Vedro.Value.GetComponent<PlayMakerFSM>();
            if (fsm)
            {
                fsm.SendEvent("UpdateTimer");
            }
        }


        private void FollowMouse()
        {
            if (cam == null)
            {
                Debug.Log("cam == null");
                return;
            }

            if (transform == null)
            {
                Debug.Log("transform == null");
                return;
            }

            Vector3 pointerPos = cam.ScreenToWorldPoint(InputMT.mousePosition);
            transform.position = pointerPos + PosDelta;
        }

        public void Rotate()
        {
            Vector3 posLastUpdate = transform.position;
            // speedRotate is in degrees per second, scaled by the frame time.
            float angle = speedRotate.Value * Time.deltaTime;
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(InputMT.mousePosition);
            // The pivot takes the object's own depth, so the turn stays in its plane around the
            // pointer.
            mousePos.z = transform.position.z;
            transform.RotateAround(mousePos, sideToRotate, angle);
            Vector3 posNewUpdate = transform.position;
            Vector3 delta = posNewUpdate - posLastUpdate;
            // Turning about the pointer moves the object. Adding that move to PosDelta stops the
            // next FollowMouse from undoing it.
            PosDelta += delta;
        }

        private void CheckRangeToFinishObj(float distance)
        {
            GameObject obj = Fsm.GetOwnerDefaultTarget(gameObject);

            GameObject vedroObj = Vedro.Value;

            // z is zeroed on both positions so only the screen-plane gap counts.
            Vector3 ownPos = obj.transform.position;
            ownPos = new Vector3(ownPos.x, ownPos.y, 0);
            Vector3 vedroPos = vedroObj.transform.position;
            vedroPos = new Vector3(vedroPos.x, vedroPos.y, 0);

            if (Vector3.Distance(ownPos, vedroPos) < distance)
            {
                Fsm.Event(ArrivedEvent);
            }
        }
    }
}
