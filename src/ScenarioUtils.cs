using Beldero.Utils;
using UnityEngine;

/// <summary>
/// Sound and animation helpers of the scenarios.
/// </summary>
public static class ScenarioUtils
{
    /// <summary>
    /// Plays the clip on a one-shot AudioSource object, removed when a non-looping clip ends;
    /// keepOnLoad lets the sound go on across scene loads. A null clip plays nothing.
    /// </summary>
    public static AudioSource PlaySound(AudioClip clip, float volume = 1, float pitch = 1, bool loop = false, bool keepOnLoad = false)
    {
        if (clip == null)
            return null;
        var go = new GameObject("_sound_" + clip.name);
        if (keepOnLoad)
            Object.DontDestroyOnLoad(go);
        var source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.pitch = pitch;
        source.loop = loop;
        source.Play();
        if (!loop)
            Object.Destroy(go, clip.length / Mathf.Max(Mathf.Abs(pitch), 0.01f));
        return source;
    }

    /// <summary>
    /// Starts the clip from its beginning at the given speed, with the object's own sound; the
    /// returned AnimBasic tells whether it still plays.
    /// </summary>
    public static AnimBasic PlayWithSound(GameObject obj, string clip, float speed)
    {
        return Anim.PlayWithSound(obj, clip, speed, true, WrapMode.Default, 1f);
    }
}
