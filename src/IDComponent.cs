/// <summary>
/// Names a saved thing in its scene, so a save can be matched with it at the next start.
/// </summary>
[System.Serializable]
public class IDComponent
{
	public string SceneID = string.Empty;
}
