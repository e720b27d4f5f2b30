// Stand-in for the platform's native plugin behind MelreDor.Controller.Instance.Native:
// a vendor ID that stays the same on this machine, and the settings tile's shows and
// hides recorded and logged. Written for this project.
using System;
using System.Security.Cryptography;
using System.Text;

namespace MelreDor
{
	public class NativePlugin
	{
		public string VendorId { get; } = new Guid(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToString().ToUpperInvariant();

		public bool SettingsTileShown { get; private set; }

		public void ShowSettingsTile()
		{
			SettingsTileShown = true;
			UnityEngine.Debug.Log("Native: settings tile shown");
		}

		public void HideSettingsTile()
		{
			SettingsTileShown = false;
			UnityEngine.Debug.Log("Native: settings tile hidden");
		}
	}
}
