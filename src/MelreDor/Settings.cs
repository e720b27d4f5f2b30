/*
 * Component that shows or hides the settings tile through the native bridge on
 * Controller.Instance. The animated flag only changes the log text and is never passed to the
 * bridge.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MelreDor
{
    public class Settings : MonoBehaviour
    {

        public delegate void SettingsChangedCallback();

        public void Awake()
        {
        }

        public void Clear()
        {
            // Stops only coroutines that were started on this component.
            StopAllCoroutines();
        }

        public void TurnContentOn(bool animated)
        {
            DebugUtil.Log("Settings -> Turn Content on " + (animated ? "animated" : ""));
            MelreDor.Controller.Instance.Native.ShowSettingsTile();
        }

        public void TurnContentOff(bool animated)
        {
            DebugUtil.Log("Parents -> Turn Content off " + (animated ? "animated" : ""));
            MelreDor.Controller.Instance.Native.HideSettingsTile();
        }
    }
}
