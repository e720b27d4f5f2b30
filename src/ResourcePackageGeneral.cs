using UnityEngine;

/// <summary>
/// The sounds and effects that every part of the playset shares, from the one package in the scene.
/// </summary>
public class ResourcePackageGeneral : MonoBehaviour
{
	public static ResourcePackageGeneral Instance { get; private set; }

	public AudioClip Sfx_Trash;
	public AudioClip Sfx_Poof;
	public GameObject Pfx_Confetti;
	public AudioClip Sfx_CharacterWalkFast;
	public AudioClip Sfx_CharacterWalkSlow;

	void Awake()
	{
		Instance = this;
	}
}
