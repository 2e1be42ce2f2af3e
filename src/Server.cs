/// <summary>
/// ゲームサーバーの API
/// </summary>
public static class Server
{
	public enum ErrorCode
	{
		SUCCESS = 0,
		NOT_AUTHORIZED = 401,
		MAINTENANCE_MODE = 503,
		NOT_ENOUGH_DOLLAR = 4001,
		PURCHASE_LIMIT = 4002,
	}
}
