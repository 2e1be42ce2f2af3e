/// <summary>
/// SNS の友だちを招待（SNS の代わりは何も送らない）
/// </summary>
public class InviteDialog : PostDialog
{
	protected override string Kind
	{
		get { return "Invite"; }
	}
}
