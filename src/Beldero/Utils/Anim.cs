using UnityEngine;

namespace Beldero.Utils
{
    /// <summary>
    /// Plays an animation clip on an object together with the object's own sound (its AudioSource).
    /// </summary>
    public static class Anim
    {
        public static AnimBasic PlayWithSound(GameObject obj, string clip, float speed, bool rewind, WrapMode wrapMode, float volume)
        {
            AnimBasic anim = obj.GetComponent<AnimBasic>();
            if (anim == null)
                anim = obj.AddComponent<AnimBasic>();
            anim.Play(clip, speed, rewind, wrapMode);

            AudioSource source = obj.GetComponent<AudioSource>();
            if (source != null && source.clip != null)
            {
                source.volume = volume;
                source.Play();
            }
            return anim;
        }
    }
}
