/// <summary>
/// The server's answer when sub-currency is received.
/// </summary>
public class SCChargeResponse
{
	public int mc;
	public int sc;
	public long server_time;
	public int code;
}
