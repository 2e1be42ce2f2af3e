/// <summary>
/// Invites SNS friends. The stand-in SNS sends nothing.
/// </summary>
public class InviteDialog : PostDialog
{
	protected override string Kind
	{
		get { return "Invite"; }
	}
}
