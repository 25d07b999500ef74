/*
 * Touch lifecycle phases: Unknown is 0 and the rest number upward from 1.
 */
namespace DigitalRubyShared
{
    /// <summary>
    /// https://developer.apple.com/documentation/uikit/uitouch/uitouchphase
    /// </summary>
    public enum TouchPhase
    {
        Unknown = 0,
        Began,
        Stationary,
        Moved,
        Ended,
        Cancelled
    }
}
