using UnityEngine;
using System.Collections;
using Fenralor;
using Fenralor.Utils.Flow;

namespace Fenralor.Utils
{
    /// <summary>
    /// Interface for transitionables.
    /// </summary>
    public interface ITransitionable
    {
        /// <summary>
        /// Gets the name of this instance.
        /// </summary>
        /// <value>The name.</value>
        string Name { get; }

        /// <summary>
        /// Gets the intro action.
        /// </summary>
        /// <returns>The intro action.</returns>
        /// <param name="handle">Handle.</param>
        IEnumerator GetIntroRoutine (ITransitionHandle handle);

        /// <summary>
        /// Gets the outro action.
        /// </summary>
        /// <returns>The outro action.</returns>
        /// <param name="handle">Handle.</param>
        IEnumerator GetOutroRoutine (ITransitionHandle handle);
    }
}
