/*
 * Pans and pinch-zooms an orthographic camera from touch input, then eases the zoom back when no
 * finger is down. Start captures the initial size and derives the pan limit from it. Update reads
 * the touches each frame and keeps the previous frame's positions in a two-slot array whose null
 * pattern records whether the last frame had no, one or two fingers. correctPos restricts which
 * screen heights can drive movement, and each frame ends by clamping the camera's x and y to a
 * square around the origin.
 */
using UnityEngine;

public class TouchCamera : MonoBehaviour
{
    /// <summary>
    /// When false, a one-finger drag is still tracked but does not move the camera; pinch zoom
    /// ignores this flag.
    /// </summary>
    [HideInInspector] public bool swipeMode;
    Camera cam;
    Vector2 oldTouchVector;
    /// <summary>
    /// Finger spacing from the previous two-finger frame; the pinch scales the size by this divided
    /// by the new spacing.
    /// </summary>
    float oldTouchDistance;
    /// <summary>
    /// Where the current one-finger touch began; a drag starts only after moving past a threshold
    /// from here.
    /// </summary>
    Vector2 startMousePos;
    bool isDragging;
    /// <summary>
    /// Previous frame's touch positions: both null means no touch, only slot 0 set means one
    /// finger, and both set means two fingers. Update uses this to detect a change in finger count.
    /// </summary>
    Vector2?[] oldTouchPositions =
    {
        null,
        null
    };
    GUIStyle _labelStyle;
    
    /// <summary>
    /// Orthographic size captured in Start; the zoom limits and correctPos are all relative to it.
    /// </summary>
    float baseSize;
	/// <summary>
	/// Pan limit on |x| and |y|; the initial value is replaced in Start.
	/// </summary>
	float tS=1024;
	/// <summary>
	/// down and up are offsets used in correctPos, measured from the bottom and the top of a span
	/// of 2 * baseSize.
	/// </summary>
	float down = 370;
	float up = 140;
	
    void Start()
    {
        _labelStyle = new GUIStyle();
        _labelStyle.fontSize = 32;
        _labelStyle.normal.textColor = Color.red;
        cam = GetComponent<Camera>();
        baseSize = cam.orthographicSize;
		// Half the visible width at the starting size, e.g. size 5 with a 16:9 aspect gives about
		// 8.89.
		tS = baseSize * cam.aspect;
        isDragging = false;
    }
    void Update()
    {
        if (Input.touchCount == 0)
        {
            oldTouchPositions[0] = null;
            oldTouchPositions[1] = null;
            if (cam.orthographicSize > baseSize)
            {
                cam.orthographicSize -= Time.deltaTime * cam.orthographicSize * 2;
                if (cam.orthographicSize < baseSize)
                    cam.orthographicSize = baseSize;
            }
            // A pinch allows sizes down to baseSize/15; after release, anything below baseSize/10
            // grows back linearly and stops at baseSize/10.
            if (cam.orthographicSize < baseSize/10)
            {
                cam.orthographicSize += Time.deltaTime * baseSize/10;
                if (cam.orthographicSize > baseSize/10)
                    cam.orthographicSize = baseSize/10;
            }
            isDragging = false;
        }
        else
        {


            if (Input.touchCount == 1)
            {
                // First frame of a single touch, either after no touch or after a second finger
                // lifted: reset tracking instead of moving.
                if (oldTouchPositions[0] == null || oldTouchPositions[1] != null)
                {
                    // The drag origin moves only when the previous frame had no touch and no drag
                    // is underway; after a pinch, the older origin is kept.
                    if (!isDragging && oldTouchPositions[1] == null)
                        startMousePos = Input.GetTouch(0).position;
                    oldTouchPositions[0] = Input.GetTouch(0).position;
                    oldTouchPositions[1] = null;
                }
                else
                {
                    Vector2 pos = Input.GetTouch(0).position;
                    // A drag begins once the finger is more than Screen.width/60 pixels (integer
                    // division, e.g. 32 for 1920) from its origin, and it stays on until all
                    // fingers lift.
                    if (!isDragging)
                    isDragging = Mathf.Abs((pos - startMousePos).magnitude) > Screen.width/60;
                    // Moves the camera opposite to the finger. Pixels become world units by size /
                    // pixelHeight * 2, since the view is 2 * size tall: at size 5 and 1000 px
                    // high, a 100 px drag moves 1 unit.
                    if (isDragging && correctPos(pos))
                        if (swipeMode)
                            transform.position += transform.TransformDirection((((Vector2)oldTouchPositions[0] - pos) * cam.orthographicSize / cam.pixelHeight) * 2);
                    oldTouchPositions[0] = pos;
                }
            }
            else
            {
                // First frame with two or more fingers: record touches 0 and 1 and their spacing,
                // so the next frame has a baseline to compare against.
                if (oldTouchPositions[1] == null)
                {
                   
                    oldTouchPositions[0] = Input.GetTouch(0).position;
                    oldTouchPositions[1] = Input.GetTouch(1).position;
                    this.oldTouchVector = (Vector2)(oldTouchPositions[0] - oldTouchPositions[1]);
                    this.oldTouchDistance = oldTouchVector.magnitude;

                }
                else
                {
                    // Pixel size of the camera; subtracting it from the sum of two positions gives
                    // twice the midpoint's offset from the view center.
                    Vector2 screen = new Vector2(cam.pixelWidth, cam.pixelHeight);

                   
                    Vector2[] newTouchPositions = {
                    Input.GetTouch(0).position,
                    Input.GetTouch(1).position
                };
                    Vector2 newTouchVector = newTouchPositions[0] - newTouchPositions[1];
                    float newTouchDistance = newTouchVector.magnitude;
                    if (correctPos(newTouchPositions[0]) && correctPos(newTouchPositions[1]))
                    {
                        // Zoom is anchored at the fingers. Add the old midpoint's offset from
                        // center in world units at the old size, rescale, then subtract the new
                        // midpoint's offset at the new size. The world point under the old
                        // midpoint thus ends up under the new one, and moving both fingers also
                        // pans.
                        transform.position += transform.TransformDirection(((Vector2)oldTouchPositions[0] + (Vector2)oldTouchPositions[1] - screen) * cam.orthographicSize / screen.y);
                        // Spreading the fingers from 200 to 400 px halves the size, which zooms
                        // in; the result is then clamped to the range baseSize/15 to baseSize*1.2.
                        cam.orthographicSize *= oldTouchDistance / newTouchDistance;
                        if (cam.orthographicSize < baseSize / 15)
                            cam.orthographicSize = baseSize / 15;
                        if (cam.orthographicSize > baseSize * 1.2f)
                            cam.orthographicSize = baseSize * 1.2f;
                        transform.position -= transform.TransformDirection((newTouchPositions[0]+ newTouchPositions[1] - screen) * cam.orthographicSize / screen.y);
                        
                    }
                    // Stored even when a finger is outside the allowed band, so the next frame
                    // compares against current positions and re-entering the band does not jump.
                    oldTouchPositions[0] = newTouchPositions[0];
                    oldTouchPositions[1] = newTouchPositions[1];
                    oldTouchVector = newTouchVector;
                    oldTouchDistance = newTouchDistance;
                }
            }
        }

        // This clamp runs every frame, after any branch, and keeps x and y within [-tS, tS].
        Vector3 myPos = transform.position;
        if (myPos.x > tS)
            myPos.x = tS;
        if (myPos.y > tS)
            myPos.y = tS;
        if (myPos.x < -tS)
            myPos.x = -tS;
        if (myPos.y < -tS)
        myPos.y = -tS;
        transform.position = myPos;
    }

    /// <summary>
    /// Accepts a touch whose height, as a fraction of the screen, lies between down / (2 *
    /// baseSize) and 1 - up / (2 * baseSize); with baseSize 512 that is about 0.36 to 0.86.
    /// </summary>
    bool correctPos(Vector2 p)
    {
		float yPos=p.y/Screen.height;
		return yPos > down/baseSize/2 && yPos < (baseSize*2-up)/baseSize/2 ;
    }

	
	/// <summary>
	/// Draws the current orthographic size in red at the top-left corner on every GUI pass.
	/// </summary>
	void OnGUI()
	{
        GUI.Label(new Rect(5, 25, 200, 100), cam.orthographicSize.ToString(), _labelStyle);
	}
}
