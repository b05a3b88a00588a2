using System.Collections;
using Mage.Effects;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Beldero.Utils
{
    /// <summary>
    /// Leaves the scene with a screen fade: LoadScene fades out, then loads the scene; later calls
    /// while loading are ignored.
    /// </summary>
    public class SceneFader : MonoBehaviour
    {
        public float fadeDuration = 0.5f;

        bool _loading;

        public void LoadScene(int index)
        {
            if (_loading)
                return;
            _loading = true;
            StartCoroutine(FadeThenLoad(index));
        }

        IEnumerator FadeThenLoad(int index)
        {
            MgScreenFaderController.Run(MageAppFadingMode.Out, fadeDuration);
            yield return new WaitForSeconds(fadeDuration);
            SceneManager.LoadScene(index);
        }
    }
}
