/// <summary>
/// A cash register of the playset; a hit on a trash surface may name one.
/// </summary>
public class CashRegister : ComponentContainer
{
}
