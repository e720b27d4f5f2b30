/// <summary>
/// The spot where gifts are wrapped: a gift standing here does not unwrap.
/// </summary>
public class WrappingSpot : WorldSurface
{
}
