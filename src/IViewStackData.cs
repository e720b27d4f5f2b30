/// <summary>
/// Reports which ViewType (landing page, category or details) the data belongs to.
/// </summary>
public interface IViewStackData
{
	ViewType GetViewType();
}
