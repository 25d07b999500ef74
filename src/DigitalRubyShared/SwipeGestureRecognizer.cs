namespace DigitalRubyShared
{
    /// <summary>
    /// Swipe directions
    /// </summary>
    public enum SwipeGestureRecognizerDirection
    {
        /// <summary>
        /// These values are implicit, 0 to 3. Reordering them changes what any stored or serialized
        /// value means.
        /// </summary>
        Left,
        Right,
        Down,
        Up,
        /// <summary>
        /// Any matches no single side, so the switch in SwipeManager has no case for it and does
        /// nothing.
        /// </summary>
        Any
    }

    /// <summary>
    /// Ways to end a swipe gesture
    /// </summary>
    public enum SwipeGestureRecognizerEndMode
    {
        /// <summary>
        /// End immediately with no other touch interaction - this means that a swipe gesture can end as soon as it happens this frame, or another touch occurs that would cause it to fail. Subsequent touches may go through to other gestures. Use this mode in cases where you want the user to a swipe action multiple times in a row.
        /// </summary>
        EndImmediately,

        /// <summary>
        /// End continusously while all touches are matched - this means that a swipe gesture will end as the user is moving their finger(s) as long as the movement continues in the same direction and no touches fail. This mode will block subsequent touches from going through to other gestures once the swipe gesture enters Executing state and will end when the touch(es) end. Use this mode in cases where you want a swipe gesture to be continus as the user swipes and release at the end of the swipe.
        /// </summary>
        EndContinusously,

        /// <summary>
        /// End only when all touches end - this means that a swipe gesture will only end when all touches that started as part of the gesture end. The directions of the touches must match and no touches must fail. Use this mode if you want to do something when the touch ends from a swipe (such lock the swipe until another touch happens).
        /// </summary>
        EndWhenTouchEnds
    }
}
