/*
 * Times one scene over possibly several start/stop pairs and keeps a breakdown per tool. Only one
 * startTime is kept, so each Stop measures from the latest Start of any tool.
 */
using System.Collections.Generic;
using System.Text;

public class SceneTime
{
	private double startTime;
	private double duration;
	private Dictionary<string, ToolTime> toolTimes = new Dictionary<string, ToolTime>();

	public void Start(string tool)
	{
		ToolTime toolTime = BuildTime.FindOrCreate<ToolTime>(tool, toolTimes, true);
		toolTime.Start();
		startTime = Timestamp.Now();
	}

	public void Stop(string tool)
	{
		ToolTime toolTime = BuildTime.FindOrWarn<ToolTime>(tool, toolTimes);
		toolTime?.Stop();
		duration += Timestamp.Now() - startTime;
	}

	/// <summary>
	/// `new` hides object.ToString, so only calls made through a SceneTime reference produce this
	/// text.
	/// </summary>
	public new string ToString()
	{
		StringBuilder sceneText = new StringBuilder();
		sceneText.AppendFormat("Total: {0:0.00}s\n", duration);
		foreach (KeyValuePair<string, ToolTime> pair in toolTimes)
		{
			sceneText.AppendFormat("\t\t- {0}: {1:0.00}s\n", pair.Key, pair.Value.GetDuration());
		}
		return sceneText.ToString();

	}
}
