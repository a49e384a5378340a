using System.Collections;
using System.Collections.Generic;
using System.Linq;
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
            var handle = new TransitionHandle(transitionable.Name + " intro");
            coroutineService.StartCoroutine(Run(transitionable.GetIntroRoutine(handle), handle));
            return handle;
        }

        /// <summary>
        /// Starts the outro of the transitionable and returns its handle.
        /// </summary>
        public static ITransitionHandle ExecuteOutro(ITransitionable transitionable, CoroutineService coroutineService)
        {
            var handle = new TransitionHandle(transitionable.Name + " outro");
            coroutineService.StartCoroutine(Run(transitionable.GetOutroRoutine(handle), handle));
            return handle;
        }

        /// <summary>
        /// A routine that drives the handle from a bundle of handles: switch allowed once all allow it, ended once all end.
        /// </summary>
        public static IEnumerator TransitionBundleRoutine(ITransitionHandle handle, IEnumerable<ITransitionHandle> handles)
        {
            while (handles.Any(h => !h.IsSwitchAllowed))
            {
                yield return null;
            }
            handle.AllowSwitch();
            while (handles.Any(h => !h.IsEnded))
            {
                yield return null;
            }
        }

        // Runs the routine, then ends its handle (allowing the switch if the routine did not).
        private static IEnumerator Run(IEnumerator routine, TransitionHandle handle)
        {
            yield return routine;
            handle.End();
        }
    }
}
