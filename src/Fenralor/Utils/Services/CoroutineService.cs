using UnityEngine;

namespace Fenralor.Utils.Services
{
    /// <summary>
    /// A global behaviour that runs coroutines for objects that are not behaviours.
    /// </summary>
    public class CoroutineService : MonoBehaviour, IService
    {
    }
}
