/*
 * Fades the material colour between transparent and opaque white over time seconds, after delay
 * seconds from Start; fading out destroys the whole GameObject, fading in removes only this
 * component.
 */
using UnityEngine;

public class Appear_Disappear : MonoBehaviour {
	public bool appear = false;
	public float time = 1f;
	public float delay = 0f;
	public string colorPropName = "_Color";

	private Material mat;
	private float startTime;

	// Use this for initialization
	void Start () {
		mat = GetComponent<Renderer>().material;
		mat.SetColor(colorPropName, appear ? new Color(1, 1, 1, 0) : Color.white);
		
		startTime = Time.timeSinceLevelLoad;
	}
	
	// Update is called once per frame
	void Update () {
		// Example: time 2, delay 0.5 and 1.5 s elapsed give progress 0.5; negative progress means
		// the delay is still running.
		var progress = (Time.timeSinceLevelLoad - startTime - delay) / time;
		if (progress < 0) return;

		if (progress < 1f)
		{
			mat.SetColor(colorPropName, Color.Lerp(new Color(1, 1, 1, 0), Color.white, appear ? progress : 1f - progress));

		}
		else
		{
			mat.SetColor(colorPropName, appear ? Color.white : new Color(1, 1, 1, 0));
			if (!appear)
				Destroy(gameObject);
			else
				DestroyObject(this);
		}
	}
}
