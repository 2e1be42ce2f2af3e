/// <summary>
/// サブ通貨を付与する相手
/// </summary>
public class SCTarget
{
}
