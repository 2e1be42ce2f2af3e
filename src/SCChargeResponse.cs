/// <summary>
/// サブ通貨の受け取りの応答
/// </summary>
public class SCChargeResponse
{
	public int mc;
	public int sc;
	public long server_time;
	public int code;
}
