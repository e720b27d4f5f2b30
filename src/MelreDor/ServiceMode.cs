/*
 * Two modes, Remote and Local, with Remote as the default value 0.
 */
namespace MelreDor
{
    public enum ServiceMode
    {
        Remote,
        Local
    }
}
