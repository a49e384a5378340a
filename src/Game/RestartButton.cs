/*
 * Makes the Button on the same object restart the game by resetting the global service locator and
 * then loading scene index 0. The listener is added in Awake and removed in OnDestroy.
 */
using Fenralor.Utils.Services;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Game
{

    public class RestartButton : MonoBehaviour
    {
        Button button;

        public RestartButton()
        {
        }

        protected void Awake()
        {
            this.button = GetComponent<Button>();
            this.button.onClick.AddListener(this.Restart);
        }
        protected void OnDestroy()
        {
            this.button.onClick.RemoveListener(this.Restart);
        }
        public void Restart()
        {
            Debug.LogFormat("<color=red>Restart</color>");
            // The locator is reset before the scene load is requested, so objects in the loaded
            // scene look up services after the reset.
            GlobalServiceLocator.Instance.Reset();
            SceneManager.LoadScene(0);
        }
    }
}
