/*
 * Reads the iapAudioParams preference as an enabled flag and a delay in seconds, and if the flag
 * is "true" plays a clip from Sounds/IAP/ named after the current language once the delay passes;
 * destroying the object aborts all sounds.
 */
using System;
using System.Collections;
using Beldero.Utils;
using UnityEngine;

namespace JalroVia.UI
{
    public class IAP_PlaySound:MonoBehaviour
    {
        private const string path = @"Sounds/IAP/";
        private const string trueParam = "true";
        private const char separator = ',';

        void Start()
        {
            var iapAudioParams = PlayerPrefs.GetString("iapAudioParams", "true,1").Split(separator);
            var canPlayStart = iapAudioParams[0] == trueParam;
            // The default "true,1" waits one second; parsing follows the device's current culture.
            var waitTime = Convert.ToDouble(iapAudioParams[1]);
            if (canPlayStart)
                StartCoroutine(PlaySound((float) waitTime));
        }

        private void OnDestroy()
        {
            Beldero.Utils.Audio.AbortAllSounds();
        }

        private IEnumerator PlaySound(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            var clip = Resources.Load(path + GlobalSingletonBehaviour<AppState>.instance.currentLangStr) as AudioClip;
            if (clip)
                Beldero.Utils.Audio.PlaySound(clip);
        }
    }
}
