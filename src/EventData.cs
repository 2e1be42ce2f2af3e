using System.Collections.Generic;

/// <summary>
/// 開催中イベントの端末側の設定（マスターデータ EventData.json、イベントID が鍵）
/// </summary>
public class EventData
{
	public Dictionary<int, SMSeasonEventSetting> InSessionEventList = new Dictionary<int, SMSeasonEventSetting>();
}
