/*
 * Defines the two glow modes, selective and fullscreen, with fixed integer values.
 */
namespace MK.Glow
{
    public enum GlowType
    {
        Selective = 0,
        Fullscreen = 1
    }
}
