using UnityEngine;

namespace Fenralor.Utils.Services
{
    /// <summary>
    /// The game's input devices.
    /// </summary>
    public class GlobalInputService : IService
    {
        /// <summary>
        /// Gets the value of the named virtual axis.
        /// </summary>
        public float GetAxis(string axisName)
        {
            return Input.GetAxis(axisName);
        }
    }
}
