using UnityEngine;

/// <summary>
/// Marks a container that is saved: IDComponent names it in the scene and MyID is its number,
/// a stable hash of that name unless one is given.
/// </summary>
public class SaveState : MonoBehaviour
{
	public enum SideWalkCategoryEnum
	{
		Grownups,
		Babies,
		FantasyCharacters
	}

	public SideWalkCategoryEnum SideWalkCategory;

	public IDComponent IDComponent = new IDComponent();

	[SerializeField]
	private int myID;

	public int MyID
	{
		get
		{
			if (myID == 0)
			{
				myID = System.BitConverter.ToInt32(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(IDComponent.SceneID)), 0);
			}
			return myID;
		}
	}
}
