using System;
using UnityEngine;

namespace Fenralor.Utils.Cutscene
{
	/// <summary>
	/// An interface for cutscene elements.
	/// </summary>
	public interface ICutsceneElement : IDisposable
	{
        /// <summary>
        /// Gets the end time.
        /// </summary>
        /// <value>The end time.</value>
        float EndTime { get; }

        /// <summary>
        /// Start this cutscene element.
        /// </summary>
        void Start();

        /// <summary>
        /// Update this cutscene element
        /// </summary>
        /// <param name="eventChannel">Event channel.</param>
        /// <param name="cutsceneHolder">Cutscene holder.</param>
        /// <param name="time">Time.</param>
        void Update(IEventDispatcher eventChannel, Transform cutsceneHolder, float time);
    }
}
