using System.Text.Json.Serialization;
using UnityEngine;

/// <summary>
/// フレンド
/// </summary>
public class MyFriend
{
	public MyFriendData Data = new MyFriendData();
	/// <summary>
	/// 読み込んだ SNS の写真
	/// </summary>
	[JsonIgnore]
	public Texture2D Icon;
}
