/*
 * Handles the Escape key only while AppState shows no UI view: a visible HomeButton gets its
 * return-to-menu coroutine started, otherwise one exit view is spawned under the main camera's
 * first child unless the one made earlier still exists.
 */
using System.Collections;
using UnityEngine;
using SuperNumbers.Containers;

namespace SuperNumbers.UI
{
    public class EscButtonHandle : MonoBehaviour
    {
        private GameObject _exitViewObj;
        private bool _destroyingView;
        private bool _isEscClicked;

        private void Update()
        {
            DoAction();
        }

        private void DoAction()
        {
            if (_destroyingView)
            {
                if (Time.time > 1f)
                {
                    _destroyingView = false;
                }
            }
            else if (Input.GetKeyUp(KeyCode.Escape) && !_isEscClicked &&
                     GlobalSingletonBehaviour<AppState>.instance.uiViewMode == MageAppUIViewMode.DummyView)
            {
                // The lookup runs on each qualifying key release, by exact object name.
                var homeButton = GameObject.Find("HomeButton");
                if (homeButton && homeButton.activeSelf)
                {
                    StartCoroutine(ReturnToMainScreen(homeButton));
                }
                else if (!_exitViewObj)
                {
                    CreateExitView();
                }
            }
        }

        private void CreateExitView()
        {
            var exitViewObj = Instantiate(ContainerSingletone.instance.exitView);
            exitViewObj.transform.SetParent(Camera.main.gameObject.transform.GetChild(0));
            exitViewObj.transform.localPosition = new Vector3(0, 0, 1000);
            exitViewObj.transform.localScale = Vector3.one * 1.5f;
            _exitViewObj = exitViewObj;
        }

        private IEnumerator ReturnToMainScreen(GameObject homeButton)
        {
            var buttonsController = homeButton.GetComponentInParent<HomeButtonController>();
            if (buttonsController) StartCoroutine(buttonsController.ReturnToMainMenu());
            // The flag is raised for 1.5 s so repeated presses cannot start the return to the menu
            // again while it runs.
            _isEscClicked = true;
            yield return new WaitForSeconds(1.5f);
            _isEscClicked = false;
        }
    }
}
