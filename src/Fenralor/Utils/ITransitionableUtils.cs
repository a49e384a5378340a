using System.Collections;
using System.Collections.Generic;
using Fenralor.Utils.Services;

namespace Fenralor.Utils
{
    /// <summary>
    /// Runs the intro and outro routines of transitionables on a coroutine service.
    /// </summary>
    public static class ITransitionableUtils
    {
        /// <summary>
        /// Starts the intro of the transitionable and returns its handle.
        /// </summary>
        public static ITransitionHandle ExecuteIntro(ITransitionable transitionable, CoroutineService coroutineService)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Starts the outro of the transitionable and returns its handle.
        /// </summary>
        public static ITransitionHandle ExecuteOutro(ITransitionable transitionable, CoroutineService coroutineService)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// A routine that drives the handle from a bundle of handles: switch allowed once all allow it, ended once all end.
        /// </summary>
        public static IEnumerator TransitionBundleRoutine(ITransitionHandle handle, IEnumerable<ITransitionHandle> handles)
        {
            throw new System.NotImplementedException();
        }
    }
}
