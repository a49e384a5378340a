using UnityEngine;
using Fenralor;
using Fenralor.Utils.Flow;
using System;

namespace Fenralor.Utils
{
    /// <summary>
    /// Interface for transition handles.
    /// </summary>
    public interface ITransitionHandle
    {
        /// <summary>
        /// Occurs when the action is ended.
        /// </summary>
        event Action Ended;

        /// <summary>
        /// Occurs when the action is skipped.
        /// </summary>
        event Action Skipped;

        /// <summary>
        /// Occurs when the switch between the layers is allowed.
        /// </summary>
        event Action AllowedToSwitch;

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        string Name { get; }

        /// <summary>
        /// Gets a value indicating whether this transition handle is ended.
        /// </summary>
        /// <value><c>true</c> if this instance is ended; otherwise, <c>false</c>.</value>
        bool IsEnded { get; }

        /// <summary>
        /// Gets a value indicating whether this action is skipped.
        /// </summary>
        /// <value><c>true</c> if this instance is skipped; otherwise, <c>false</c>.</value>
        bool IsSkipped { get; }

        /// <summary>
        /// Gets a value indicating whether the switch between the layers is allowed.
        /// </summary>
        /// <value><c>true</c> if this instance is switch allowed; otherwise, <c>false</c>.</value>
        bool IsSwitchAllowed { get; }

        /// <summary>
        /// Gets a value indicating whether the layer(s) in this transition should block any touch input.
        /// </summary>
        /// <value><c>true</c> if this instance should block interactivity; otherwise, <c>false</c>.</value>
        bool BlockInteractivity { get; }

        /// <summary>
        /// Allows the switch between the layers.
        /// </summary>
        void AllowSwitch ();

        /// <summary>
        /// Skips this transition handle.
        /// </summary>
        void Skip ();
    }
}
