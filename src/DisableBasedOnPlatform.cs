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
	/// The object is kept active only when this is set to Android; any other value deactivates it
	/// in Awake.
	/// </summary>
	[SerializeField] Platform keepEnabledOn;

	private void Awake()
	{
		if (!keepEnabledOn.Equals(Platform.Android))
		{
			gameObject.SetActive(false);
		}
	}
}
