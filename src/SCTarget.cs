/// <summary>
/// A recipient of a sub-currency grant.
/// </summary>
public class SCTarget
{
}
