/*
 * Corner button that positions itself in Awake and, on every tap, plays the base click effect and
 * spawns a new copy of the settings menu.
 */
using SuperNumbers.Containers;
using UnityEngine;

namespace SuperNumbers.UI
{
    public class SettingsButtonController : BaseButtonController
    {
        void Awake()
        {
            transform.localPosition = RecalculateTransform();
        }

        private void OnMouseDownMT()
        {
            OnClick();
        }

        public override void OnClick()
        {
            base.OnClick();
            Instantiate(ContainerSingletone.instance.settingsMenu);
        }
    }
}
