using UnityEngine;

/// <summary>
/// Disables game objects based on the platform.
/// This is a component to disable the gameobject early in its life cycle.
/// </summary>
public class DisableBasedOnPlatform : MonoBehaviour
{
	enum Platform
	{
		Android,
		iOS
	}
	/// <summary>
	/// The object is kept active only on this platform; on any other it is deactivated in Awake.
	/// </summary>
	[SerializeField] Platform keepEnabledOn;

	private void Awake()
	{
		if (Application.platform != (keepEnabledOn == Platform.Android ? RuntimePlatform.Android : RuntimePlatform.IPhonePlayer))
		{
			gameObject.SetActive(false);
		}
	}
}
