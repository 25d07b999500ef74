using System;
using System.Collections.Generic;

namespace DigitalRubyShared
{
    /// <summary>
    /// Delegate that is called by a gesture recognizer when its state is updated
    /// </summary>
    /// <param name="gesture">Gesture recognizer</param>
    public delegate void GestureRecognizerStateUpdatedDelegate(GestureRecognizer gesture);

    /// <summary>
    /// Delegate that is raised when gestures are updated
    /// </summary>
    /// <param name="gesture">Gesture recognizer that raised the gesture</param>
    /// <param name="touches">Touches that have been started, but not yet ended or failed yet</param>
    public delegate void GestureRecognizerUpdated(GestureRecognizer gesture, ICollection<GestureTouch> touches);

    /// <summary>
    /// Gesture states
    /// </summary>
    public enum GestureRecognizerState
    {
        /// <summary>
        /// Gesture recognizer is being evaluated, but has not reached a terminal state yet
        /// </summary>
        Possible = 1,

        /// <summary>
        /// Gesture recognized has started, but has a delay before going to executing state.
        /// </summary>
        Began = 2,

        /// <summary>
        /// Gesture is executing and the gesture is meaningful
        /// </summary>
        Executing = 4,

        /// <summary>
        /// Gesture has completed, but may re-enter executing state
        /// </summary>
        Ended = 8,

        /// <summary>
        /// Gesture has entered a state where touch input is no longer needed but touches should still be tracked (ex. system gesture overrides a pan gesture)
        /// </summary>
        EndPending = 16,

        /// <summary>
        /// Gesture has failed and is reset
        /// </summary>
        Failed = 32
    }
}
