using UnityEngine;

/// <summary>
/// The sounds and effects of the field, from the one package in the scene.
/// </summary>
public class ResourcePackageField : MonoBehaviour
{
	public static ResourcePackageField Instance { get; private set; }

	public GameObject Pfx_RustyPoof;
	public AudioClip Sfx_AttachTractor;

	void Awake()
	{
		Instance = this;
	}
}
