/*
 * Top-corner button that, on tap or when EscButtonHandle starts ReturnToMainMenu, fades out, hides
 * switchableObjects, resets AppState's widget lock and view mode and loads scene 1; _isLoaded
 * blocks further taps for the four seconds this takes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SuperNumbers.UI
{
    public class HomeButtonController : BaseButtonController
    {
        public GameObject[] switchableObjects;
        private bool _isLoaded = false;

        void Awake()
        {
            transform.localPosition = RecalculateTransform();
        }

        private void OnMouseDownMT()
        {
            if (_isLoaded) return;
            OnClick();
        }

        public override void OnClick()
        {
            base.OnClick();

            StartCoroutine(ReturnToMainMenu());
        }

        public IEnumerator ReturnToMainMenu()
        {
            _isLoaded = true;
            MgScreenFaderController.Run(Mage.Effects.MageAppFadingMode.Out, 2f);
            // The scene switch starts 1.5 s into the 2-second fade-out, and the flag clears 2.5 s
            // after the load begins.
            yield return new WaitForSeconds(1.5f);

            if (switchableObjects.Length > 0)
                foreach (var obj in switchableObjects)
                    obj.gameObject.SetActive(false);

            GlobalSingletonBehaviour<AppState>.instance.lockWidgets = false;
            GlobalSingletonBehaviour<AppState>.instance.uiViewMode = MageAppUIViewMode.DummyView;
            SceneManager.LoadSceneAsync(1, LoadSceneMode.Single);
            yield return new WaitForSeconds(2.5f);

            _isLoaded = false;
        }
    }
}
