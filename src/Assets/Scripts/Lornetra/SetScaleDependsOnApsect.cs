/*
 * Chooses one of four inspector scales from the main camera's aspect ratio in Awake; a field still
 * equal to Vector3.one counts as unset and keeps the current scale.
 */
using UnityEngine;

namespace Assets.Scripts.Lornetra
{
    public class SetScaleDependsOnApsect : MonoBehaviour
    {
        public Vector3 iPhoneScale = Vector3.one;
        public Vector3 iPhone5Scale = Vector3.one;
        public Vector3 iPadScale = Vector3.one;
        public Vector3 iPhoneXScale = Vector3.one;

        void Awake()
        {
            var aspect = Camera.main.aspect;
            // Landscape bands are checked from widest down: 1920x1080 gives about 1.78 and uses
            // iPhone5Scale, while anything under 1.6 uses iPadScale.
            if (aspect >= 2f)
            {
                if (iPhoneXScale != Vector3.one)
                    transform.localScale = iPhoneXScale;
            }
            else if (aspect >= 1.75f)
            {
                if (iPhone5Scale != Vector3.one)
                    transform.localScale = iPhone5Scale;
            }
            else if (aspect >= 1.6f)
            {
                if (iPhoneScale != Vector3.one)
                    transform.localScale = iPhoneScale;
            }
            else
            {
                if (iPadScale != Vector3.one)
                    transform.localScale = iPadScale;
            }
        }
    }
}
