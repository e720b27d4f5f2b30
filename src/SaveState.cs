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
				myID = int.Parse(MD5Utils.GetMd5Hash(IDComponent.SceneID).Substring(0, 8), System.Globalization.NumberStyles.HexNumber);
			}
			return myID;
		}
	}
}
