using UnityEngine;

/// <summary>
/// A diagnostic overlay drawn over the screen, showing memory use, battery and signal.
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
