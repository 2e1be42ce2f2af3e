using System.Text.Json.Serialization;
using UnityEngine;

/// <summary>
/// A friend.
/// </summary>
public class MyFriend
{
	public MyFriendData Data = new MyFriendData();
	/// <summary>
	/// The friend's SNS photo, once it has been loaded.
	/// </summary>
	[JsonIgnore]
	public Texture2D Icon;
}
