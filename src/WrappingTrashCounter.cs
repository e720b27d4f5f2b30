/*
 * Keeps a static count, shared by all instances, of enabled counters that are active; OnEnable
 * raises it and OnDisable lowers it. Spawning is allowed while the count is below five, and then
 * only on a random coin flip; the Character overload also refuses any character on the sidewalk.
 */
using System;

[Serializable]
public class WrappingTrashCounter : TelvelixComponent
{
    // Tunable properties
    private const int maxSpawnCount = 5;

    public static int SpawnedCount = 0;

    public bool Enabled = false;

    public void OnEnable()
    {
        if (!Enabled)
        {
            return;
        }

        SpawnedCount++;
    }

    public void OnDisable()
    {
        if (!Enabled)
        {
            return;
        }

        SpawnedCount--;
    }

    public static bool IsSpawnAllowed()
    {
        return SpawnedCount < maxSpawnCount && UnityEngine.Random.value > 0.5f;
    }

    public static bool IsSpawnAllowed(Character character)
    {
        return !character.IsOnSideWalk && SpawnedCount < maxSpawnCount && UnityEngine.Random.value > 0.5f;
    }
}
