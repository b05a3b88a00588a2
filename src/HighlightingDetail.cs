/*
 * Gives its object a pulsing green highlight: on Start the material switches to a shader looked up
 * by name and is tinted green with texture influence and outline size set to zero, then each frame
 * the color swings between green and dark green.
 */
using UnityEngine;

public class HighlightingDetail : MonoBehaviour
{
    private Material _mat;
    private float _time;
    private readonly Color _green = new Color(0.2627451f, 0.84705883f, 0.2627451f, 0.56f);
    private readonly Color _darkGreen = new Color(0.0f, 0.3f, 0.0f, 0.6f);
    private string _silhouetteShader;
    private Color _basecolor;

    private void Start()
    {
        _silhouetteShader = "Custom/OutlineShader2";
        // Renderer.material returns this renderer's own instance, so other objects sharing the
        // material keep their look.
        _mat = GetComponent<Renderer>().material;
        _mat.shader = Shader.Find(_silhouetteShader);
        _basecolor = _mat.color;
        _mat.color = _green;
        _mat.SetFloat("_TexInfluence", 0.0f);
        _mat.SetFloat("_OutlineSize", 0.0f);
    }

    void Update()
    {
        _time += Time.deltaTime;
        // |sin(t*pi/2)| completes a pulse every 2 seconds; after 5 seconds fastPulse doubles the rate
        // to one pulse per second.
        var slowPulse = Color.Lerp(_green, _darkGreen, Mathf.Abs(Mathf.Sin(_time * Mathf.PI / 2)));
        var fastPulse = Color.Lerp(_green, _darkGreen, Mathf.Abs(Mathf.Sin(_time * Mathf.PI * 1)));
        _mat.color = _time < 5 ? slowPulse : fastPulse;
    }
}
