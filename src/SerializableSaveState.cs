/// <summary>
/// The saved copy of a thing's SaveState.
/// </summary>
public class SerializableSaveState
{
	public IDComponent IDComponent = new IDComponent();
	public int MyID;

	public SerializableSaveState Clone()
	{
		var clone = new SerializableSaveState();
		clone.IDComponent.SceneID = IDComponent.SceneID;
		clone.MyID = MyID;
		return clone;
	}
}
