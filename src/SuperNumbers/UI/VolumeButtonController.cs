/*
 * Mute toggle for background music: Awake finds the BackgroundMusic AudioSource if none is
 * assigned, restores the saved Volume preference (default 0.3) and shows child 0 when sound is on
 * or child 1 when muted; each tap swaps between 0 and 0.3, flips the two children and saves the
 * new value.
 */
using UnityEngine;

namespace SuperNumbers.UI
{
    public class VolumeButtonController : BaseButtonController
    {
        public AudioSource _musicSource;
        private const string backgroundMusicObjName = @"BackgroundMusic";
        private const string volumeParamName = @"Volume";
        private readonly float maxVolumeParam = 0.3f;

        void Awake()
        {
            transform.localPosition = RecalculateTransform();
            
            if (_musicSource == null || !_musicSource)
            {
                var musicSourceObj = GameObject.Find(backgroundMusicObjName);
                if (musicSourceObj != null)
                    _musicSource = musicSourceObj.GetComponent<AudioSource>();
                else
                    return;
            }

            var currVolume = PlayerPrefs.GetFloat(volumeParamName, maxVolumeParam);
            transform.GetChild(0).gameObject.SetActive(currVolume > 0);
            transform.GetChild(1).gameObject.SetActive(currVolume <= 0);
            _musicSource.volume = currVolume;
        }

        private void OnMouseDownMT()
        {
            OnClick();
        }

        public override void OnClick()
        {
            base.OnClick();
            // Any volume above 0 toggles to 0; 0 toggles to 0.3.
            var currVolume = _musicSource.volume;
            transform.GetChild(0).gameObject.SetActive(currVolume <= 0);
            transform.GetChild(1).gameObject.SetActive(currVolume > 0);
            _musicSource.volume = currVolume > 0 ? 0 : maxVolumeParam;
            PlayerPrefs.SetFloat(volumeParamName, currVolume > 0 ? 0 : maxVolumeParam);
        }
    }
}
