// Stand-in for the Unity engine's SystemInfo: the graphics device's name comes from the
// GRAPHICS_DEVICE_NAME environment variable, so a host can play another device. Written for this project.
using System;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string graphicsDeviceName => Environment.GetEnvironmentVariable("GRAPHICS_DEVICE_NAME") ?? "Stand-in Renderer";
	}
}
