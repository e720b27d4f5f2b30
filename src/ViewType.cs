/// <summary>
/// Which shop view is shown: landing page, category or details.
/// </summary>
public enum ViewType
{
	LandingPage,
	Category,
	Details,
}
