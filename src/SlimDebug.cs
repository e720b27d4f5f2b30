/*
 * Logs without a stack trace by setting Application.stackTraceLogType to None for the one call,
 * then restoring the previous setting.
 */
using UnityEngine;

public class SlimDebug
{
	public static void Log(string message)
	{
		var currentType = Application.stackTraceLogType;
		Application.stackTraceLogType = StackTraceLogType.None;
		Debug.Log(message);
		Application.stackTraceLogType = currentType;
	}

	public static void LogFormat(string format, params object[] args)
	{
		string message = string.Format(format, args);
		Log(message);
	}
}
