/*
 * Collects wall-clock timings for a build run. Start clears every per-tool and per-scene record
 * and notes the start time. StartTool/StopTool and StartScene/StopScene add elapsed time to
 * ToolTime and SceneTime entries keyed by name. Stop logs a report with the total, each tool and
 * each scene. Scene calls also start and stop the tool-level timer for the same tool, so a tool's
 * total includes the time spent in its scenes.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class BuildTime
{
	private double startTime;
	private double duration;
    private string tag;
	private Dictionary<string, SceneTime> sceneTimes = new Dictionary<string, SceneTime>();
	private Dictionary<string, ToolTime> toolTimes = new Dictionary<string, ToolTime>();

    public BuildTime(string tag)
    {
        this.tag = tag;
    }

    /// <summary>
    /// Logs a warning when the key was never started and then returns default (null for reference
    /// types), so callers use ?. to skip the stop.
    /// </summary>
    public static T FindOrWarn<T>(string key, Dictionary<string, T> times)
	{
		if (!times.TryGetValue(key, out var result))
			Debug.LogWarningFormat("trying to stop {0} that has not been started", key);
		return result;
	}

	/// <summary>
	/// A repeated start reuses the existing entry, so durations add up across runs instead of
	/// resetting; warn only adds a log line about the reuse.
	/// </summary>
	public static T FindOrCreate<T>(string key, Dictionary<string, T> times, bool warn = false) where T : new()
	{
		if (times.TryGetValue(key, out var result))
		{
			if (warn)
				Debug.LogWarning("running " + key + " more than once");
		}
		else
		{
			result = new T();
			times[key] = result;
		}

		return result;
	}

	public void Start()
	{
		SlimDebug.LogFormat("[{1}] Timing starting at {0}", System.DateTime.Now, tag);
		sceneTimes.Clear();
		toolTimes.Clear();
		startTime = Timestamp.Now();
	}

	public void StartTool(string tool, bool warn = true)
	{
		ToolTime toolTime = FindOrCreate(tool, toolTimes, warn);
		toolTime.Start();
	}

	public void StopTool(string tool)
	{
		ToolTime toolTime = FindOrWarn(tool, toolTimes);
		toolTime?.Stop();
	}

	public void StartScene(string scene, string tool)
	{
		// warn is false here because one tool is expected to be started once per scene.
		StartTool(tool, false);
		SceneTime sceneTime = FindOrCreate(scene, sceneTimes);
		sceneTime.Start(tool);
	}

	public void StopScene(string scene, string tool)
	{
		StopTool(tool);
		SceneTime sceneTime = FindOrWarn(scene, sceneTimes);
		sceneTime?.Stop(tool);
	}

	public void Stop()
	{
		duration = Timestamp.Now() - startTime;

		StringBuilder timingText = new StringBuilder();
		timingText.AppendFormat("[{2}] Timing finished at: {0} duration {1:0.00}s\n", System.DateTime.Now, duration, tag);
		timingText.Append("Tools:\n");
		foreach (KeyValuePair<string, ToolTime> pair in toolTimes)
		{
			timingText.AppendFormat("\t-{0}: {1:0.00}s\n", pair.Key, pair.Value.GetDuration());
		}
		timingText.Append("Scenes:\n");

		foreach (KeyValuePair<string, SceneTime> pair in sceneTimes)
		{
			timingText.AppendFormat("\t-{0}: {1}\n", pair.Key, pair.Value.ToString());
		}
		SlimDebug.Log(timingText.ToString());
	}

}
