using Fenralor.Utils.Services;

namespace Fenralor.Utils.Flow {
	/// <summary>
	/// Runs the intro and outro of flow states, keeping the state's CurrentTransition while they run.
	/// </summary>
	public static class FlowStateTransitionableUtils {
		/// <summary>
		/// Runs the intro of the state entered from the other state (or null).
		/// </summary>
		public static ITransitionHandle ExecuteIntro(FlowState state, CoroutineService coroutineService, FlowState other) {
			return Track(state, ITransitionableUtils.ExecuteIntro(state, coroutineService));
		}

		/// <summary>
		/// Runs the outro of the state left for the other state (or null).
		/// </summary>
		public static ITransitionHandle ExecuteOutro(FlowState state, CoroutineService coroutineService, FlowState other) {
			return Track(state, ITransitionableUtils.ExecuteOutro(state, coroutineService));
		}

		// The state's CurrentTransition is the handle until it ends (at once if it already has).
		private static ITransitionHandle Track(FlowState state, ITransitionHandle handle) {
			state.CurrentTransition = handle;
			handle.Ended += () => {
				if (state.CurrentTransition == handle) {
					state.CurrentTransition = null;
				}
			};
			return handle;
		}
	}
}
