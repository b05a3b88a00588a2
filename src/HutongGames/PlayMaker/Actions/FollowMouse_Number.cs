/*
 * Drags the owner object with the pointer while its state is active, keeping the offset from the
 * moment of grabbing, with an optional turn back toward the main camera's rotation. OnEnter
 * records the offset, the original depth and the turning axis. OnUpdate moves and turns the
 * object, snaps the rotation once it stops approaching the camera's, checks the distance to Vedro
 * and watches for a button release. OnExit can restore the original depth, or move the object to a
 * fixed distance from the camera while saving its depth in floatToSA. _posDelta is shared: Rotate
 * adds its displacement to it so FollowMouse keeps the result.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Monster_Transform")]
    [Tooltip("Follow mouse (using Sam's formula)")]
    public class FollowMouse_Number : FsmStateAction
    {
        [RequiredField]
        [Tooltip("The GameObject to Move")]
        public FsmOwnerDefault gameObject;

        [Tooltip("The GameObject Vedro")]
        public FsmGameObject Vedro;
        [RequiredField]
        [Tooltip("The GameObject Vedro")]
        public FsmEvent CustomMouseUpEvent;
        public FsmEvent ArrivedEvent;
        public FsmBool needRotateToZero = false;
        public FsmBool needToReturnByZ = false;
        public FsmBool needToSpeshialAction = false;
        public FsmFloat speedRotate = 100;
        public FsmFloat DistanceToCamera = 8000;
        public FsmFloat CheckedDistanceToVedro;
        public FsmFloat floatToSA;
        private Vector3 _inputPosDeltaWithoutZ;
        private Vector3 _sideToRotate;
        private float _lastAngle;

        private Camera _cam;
        private Transform _transform;
        private float _posZold;
        private Vector3 _posDelta;

        public override void OnEnter()
        {
            // This is the main camera's own Camera component, and nothing guards against
            // Camera.main being null.
            _cam = Camera.main.gameObject.GetComponent<Camera>();

            GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);

            if (go == null)
            {
                return;
            }

            _transform = go.transform;
            _posZold = _transform.position.z;

            Vector3 pointerPos = _cam.ScreenToWorldPoint(InputMT.mousePosition);
            _posDelta.x = _transform.position.x - pointerPos.x;
            _posDelta.y = _transform.position.y - pointerPos.y;
            // With the default 8000, the object is held 8000 beyond the pointer's world z whatever
            // depth it started at. The starting depth is kept in _posZold for OnExit.
            _posDelta.z = DistanceToCamera.Value;
            _inputPosDeltaWithoutZ = new Vector3(_posDelta.x, _posDelta.y, 0);

            // Chooses the axis that returns the z angle to 0 the short way: at 350 degrees it
            // turns about +z, at 10 degrees about -z.
            if (_transform.rotation.eulerAngles.z > 180)
            {
                _sideToRotate = Vector3.forward;
            }
            else
            {
                _sideToRotate = Vector3.back;
            }
            _lastAngle = Quaternion.Angle(_transform.rotation, Camera.main.transform.rotation);
        }

        public override void OnUpdate()
        {
            FollowMouse();

            if (needRotateToZero.Value)
            {
                Rotate();
            }

            // A rise of more than 0.1 degree in the angle to the camera's rotation means turning
            // has overshot. The rotation snaps to the camera's and turning is switched off.
            // Example: 2.0 then 2.5 snaps.
            if (_lastAngle - Quaternion.Angle(_transform.rotation, Camera.main.transform.rotation) < -0.1)
            {
                Vector3 posLastUpdate = _transform.position;
                _transform.rotation = Camera.main.transform.rotation;
                needRotateToZero.Value = false;
                Vector3 posNewUpdate = _transform.position;
                Vector3 delta = posNewUpdate - posLastUpdate;
                _posDelta += delta;
            }
            else
            {
                _lastAngle = Quaternion.Angle(_transform.rotation, Camera.main.transform.rotation);
            }

            // "UpdateTimer" goes to Vedro's FSM every frame, and ArrivedEvent is sent every frame
            // the object is within range.
            if (Vedro.Value != null)
            {
                CheckRangeToFinishObj(CheckedDistanceToVedro.Value);

                SendUpdateTimerEvent();
            }

            // Only a release detected during this frame ends the drag.
            if (InputMT.GetMouseButtonUp(0))
            {
                Fsm.Event(CustomMouseUpEvent);
            }
        }

        public override void OnExit()
        {
            // When both flags are set, the original depth is restored first. floatToSA then
            // receives that restored value before the object moves to the camera's z plus
            // DistanceToCamera.
            if (needToReturnByZ.Value)
            {
                GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
                Vector3 pos = go.transform.position;

                pos.z = _posZold;
                go.transform.position = pos;
            }
            if (needToSpeshialAction.Value)
            {
                GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
                Vector3 pos = go.transform.position;
                floatToSA.Value = pos.z;
                // Example: a camera at z -10000 with the default 8000 puts the object at -2000.
                pos.z = Camera.main.transform.position.z + DistanceToCamera.Value;
                go.transform.position = pos;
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
            if (_cam == null)
            {
                Debug.Log("cam == null");
                return;
            }

            if (_transform == null)
            {
                Debug.Log("transform == null");
                return;
            }

            Vector3 pointerPos = _cam.ScreenToWorldPoint(InputMT.mousePosition);
            _transform.position = pointerPos + _posDelta;
        }

        public void Rotate()
        {
            Vector3 posLastUpdate = _transform.position;
            // Degrees per second, scaled by the frame time.
            float angle = speedRotate.Value * Time.deltaTime;
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(InputMT.mousePosition);
            mousePos.z = _transform.position.z;
            _transform.RotateAround(mousePos, _sideToRotate, angle);
            Vector3 posNewUpdate = _transform.position;
            Vector3 delta = posNewUpdate - posLastUpdate;
            // Turning about the pointer moves the object, so the move is folded into the offset
            // that FollowMouse applies.
            _posDelta += delta;
        }
        //Установить дистанцию для выполнения события
        private void CheckRangeToFinishObj(float distance)
        {
            GameObject obj = Fsm.GetOwnerDefaultTarget(gameObject);
            Vector3 ownPos = obj.transform.position;
            Vector3 vedroPos = Vedro.Value.transform.position;
            ownPos = new Vector3(ownPos.x, ownPos.y, 0);
            vedroPos = new Vector3(vedroPos.x, vedroPos.y, 0);
            // Only x and y count, because both z values were zeroed above.
            if (Vector3.Distance(ownPos, vedroPos) < distance)
            {
                Fsm.Event(ArrivedEvent);
            }
        }
    }
}
