// Stand-in for the Unity engine's Debug and Application: messages go to the console and
// to Application.logMessageReceived. Written for this project.
using System;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public enum StackTraceLogType { None, ScriptOnly, Full }

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		public static StackTraceLogType stackTraceLogType { get; set; } = StackTraceLogType.ScriptOnly;

		/// <summary>The platform that RUNTIME_PLATFORM names (IPhonePlayer, Android), else LinuxPlayer.</summary>
		public static RuntimePlatform platform => Enum.TryParse(Environment.GetEnvironmentVariable("RUNTIME_PLATFORM"), out RuntimePlatform played) ? played : RuntimePlatform.LinuxPlayer;

		/// <summary>The folder that PERSISTENT_DATA_PATH names, else the working folder.</summary>
		public static string persistentDataPath => System.IO.Directory.CreateDirectory(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Environment.CurrentDirectory).FullName;

		internal static void Log(object message, LogType type)
		{
			string text = message?.ToString() ?? "Null";
			Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
			string stackTrace = stackTraceLogType == StackTraceLogType.None ? "" : Environment.StackTrace;
			logMessageReceived?.Invoke(text, stackTrace, type);
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Application.Log(message, LogType.Log);
		public static void LogWarning(object message) => Application.Log(message, LogType.Warning);
		public static void LogError(object message) => Application.Log(message, LogType.Error);
		/// <summary>
		/// Here the stack trace handed to logMessageReceived is the one at this call, taken in
		/// Application.Log, not the exception's own trace, which Unity passes; only the type name
		/// and message reach the log text.
		/// </summary>
		public static void LogException(Exception exception) => Application.Log(exception.GetType().Name + ": " + exception.Message, LogType.Exception);
		public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
	}
}
