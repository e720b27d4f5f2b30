// Stand-in for the Unity engine's immediate-mode GUI and screen: buttons are recorded for
// the screen listing, and the host clicks one by its label. Written for this project.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		internal static string pendingClick;
		internal static string clicked;
		internal static List<string> drawn = new List<string>();
		static List<string> drawing = new List<string>();

		internal static void Reset()
		{
			pendingClick = clicked = null;
			drawn.Clear();
		}

		internal static void BeginFrame()
		{
			clicked = null;
			drawing = new List<string>();
		}

		internal static void EndFrame()
		{
			drawn = drawing;
			pendingClick = null;
		}

		public static bool Button(Rect position, string text)
		{
			drawing.Add(text);
			if (pendingClick == null || clicked != null) return false;
			if (!text.StartsWith(pendingClick)) return false;
			clicked = text;
			return true;
		}
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}
}
