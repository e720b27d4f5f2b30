/// <summary>
/// Receives ButtonTapped from a TelvelixButton it registered with through AddListener.
/// </summary>
public interface ITelvelixButtonListener
{
	void ButtonTapped(TelvelixButton button);
}
