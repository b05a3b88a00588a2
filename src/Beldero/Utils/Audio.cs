using UnityEngine;

namespace Beldero.Utils
{
    /// <summary>
    /// Plays one-off sounds on a shared audio source that lives across scenes, and stops them all.
    /// </summary>
    public static class Audio
    {
        static AudioSource _source;

        static AudioSource Source
        {
            get
            {
                if (_source == null)
                {
                    var go = new GameObject("_auto_Audio");
                    Object.DontDestroyOnLoad(go);
                    _source = go.AddComponent<AudioSource>();
                }
                return _source;
            }
        }

        public static void PlaySound(AudioClip clip)
        {
            if (clip != null)
                Source.PlayOneShot(clip);
        }

        public static void AbortAllSounds()
        {
            if (_source != null)
                _source.Stop();
        }
    }
}
