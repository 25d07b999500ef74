/*
 * Named directional pad regions: four directions plus a center.
 */
namespace DigitalRubyShared
{
    public enum FingersDPadItem
    {
        Up,
        Right,
        Down,
        Left,
        Center
    }
}
