using UnityEngine;

/// <summary>
/// Turns the object in the screen plane (about z) each frame so its x axis points at lookObject.
/// </summary>
public class Looker : MonoBehaviour
{
	public Transform lookObject;

	void Update()
	{
		if (lookObject == null) return;
		Vector3 offset = lookObject.position - transform.position;
		if (offset.x == 0f && offset.y == 0f) return;
		transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(offset.y, offset.x) * Mathf.Rad2Deg);
	}
}
