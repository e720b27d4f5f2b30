/*
 * Writes a message to Unity's log, prefixed with the namespace name in brackets.
 */
namespace MelreDor
{
    public static class DebugUtil
    {
        public static void Log(string message)
        {
            UnityEngine.Debug.Log("[MelreDor] " + message);
        }
    }
}
