/*
 * Failure reasons for in-app purchase setup; Unknown is the only value.
 */
namespace Telvelix
{
    public enum IAPInitFailure
    {
        Unknown
    }
}
