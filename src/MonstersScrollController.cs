using UnityEngine;

/// <summary>
/// Scrolls the monsters strip: a horizontal drag moves the strip's x by the drag's distance in
/// world units, and on release the strip settles on the nearest multiple of the item width of
/// its HScrollProxyWidget. A press that starts over one of tkIgnoreBounds (inside its collider)
/// does not scroll; slot 2 is the screen object, set by AddTkIgnoreBounce.
/// </summary>
public class MonstersScrollController : MonoBehaviour
{
	public GameObject[] tkIgnoreBounds = new GameObject[3];
	/// <summary>
	/// Item widths a second the strip moves at while it settles.
	/// </summary>
	public float settleSpeed = 4f;

	bool _dragging;
	bool _settling;
	float _lastPointerX;

	void Update()
	{
		Camera cam = Camera.main;
		if (cam == null) return;
		float pointerX = cam.ScreenToWorldPoint(Input.mousePosition).x;
		if (Input.GetMouseButtonDown(0))
		{
			_dragging = !StartsOverIgnoredBounds(cam);
			if (_dragging) _settling = false;
		}
		else if (_dragging && Input.GetMouseButton(0))
		{
			Vector3 position = transform.position;
			position.x += pointerX - _lastPointerX;
			transform.position = position;
		}
		else if (_dragging)
		{
			_dragging = false;
			_settling = true;
		}
		if (_settling) Settle();
		_lastPointerX = pointerX;
	}

	void Settle()
	{
		float width = GetComponent<HScrollProxyWidget>().settings.itemWidth;
		Vector3 position = transform.position;
		float target = Mathf.Round(position.x / width) * width;
		position.x = Mathf.MoveTowards(position.x, target, width * settleSpeed * Time.deltaTime);
		transform.position = position;
		_settling = position.x != target;
	}

	bool StartsOverIgnoredBounds(Camera cam)
	{
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		foreach (GameObject bounds in tkIgnoreBounds)
		{
			Collider area = bounds != null ? bounds.GetComponent<Collider>() : null;
			if (area != null && area.Raycast(ray, out hit, Mathf.Infinity))
				return true;
		}
		return false;
	}
}
