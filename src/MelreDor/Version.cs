/*
 * Exposes the current version string, taken from the last entry of History; for example, 2.2.1
 * yields "2.2.1" through System.Version.ToString.
 */
using System;

namespace MelreDor
{
    public static class Version
    {
        public static string Current
        {
            get
            {
                // Picks the entry by position, not by comparing versions; an empty array would
                // throw here.
                return History[History.Length - 1].ToString();
            }
        }

        // oldest first
        static readonly System.Version[] History = new System.Version[] {
            new System.Version(1,0,0),
            new System.Version(2,0,1),
            new System.Version(2,1,0),
            new System.Version(2,2,0),
            new System.Version(2,2,1)
        };
    }
}
