using UnityEngine;

/// <summary>
/// Scroll settings of the monsters strip: tkIgnoreBounds holds the objects whose area the strip's
/// touch handling leaves alone (slot 2 is the screen object, set by AddTkIgnoreBounce).
/// </summary>
public class MonstersScrollController : MonoBehaviour
{
	public GameObject[] tkIgnoreBounds = new GameObject[3];
}
