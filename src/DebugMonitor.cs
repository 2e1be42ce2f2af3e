using UnityEngine;

/// <summary>
/// 画面に重ねて出す診断表示（使用メモリ、電池、電波）
/// </summary>
public class DebugMonitor : MonoBehaviour
{
	public bool ShowUsedMemory { get; set; }
	public bool ShowBatteryPower { get; set; }
	public bool ShowSignalStrength { get; set; }

	private GUIStyle mStyle = new GUIStyle();

	public void OnGUI()
	{
		string text = "DebugMonitor";
		if (ShowUsedMemory)
		{
			text += string.Format("\nMemory: {0:0.0}MB", System.GC.GetTotalMemory(false) / 1048576.0);
		}
		if (ShowBatteryPower)
		{
			text += "\nBattery: " + JALTAROUnity.getBatteryLevel() + "%";
		}
		if (ShowSignalStrength)
		{
			text += "\nSignal: " + JALTAROUnity.getSignalStrength();
		}
		GUI.Box(new Rect(0, 0, 200, 60), new GUIContent(text), mStyle);
	}
}
