using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads SNS users' pictures, starting on the first request. A missing picture counts as a failure.
/// </summary>
public class FBUserManager
{
	/// <summary>
	/// How long to wait for a picture, in seconds, before checking the result.
	/// </summary>
	public const float LOAD_TIME = 0.5f;

	private Dictionary<int, FBUserData> mUsers = new Dictionary<int, FBUserData>();
	private bool mPriority;

	public void SetPriority(bool a_high)
	{
		mPriority = a_high;
	}

	public FBUserData.STATE GetIconStatus(int a_uuid)
	{
		FBUserData user;
		if (!mUsers.TryGetValue(a_uuid, out user))
		{
			user = new FBUserData();
			user.State = FBUserData.STATE.LOADING;
			user.LoadStartTime = Time.time;
			mUsers.Add(a_uuid, user);
		}
		else if (user.State == FBUserData.STATE.LOADING && Time.time - user.LoadStartTime >= LOAD_TIME)
		{
			user.Icon = BIJSNS.GetPicture(a_uuid);
			user.State = user.Icon != null ? FBUserData.STATE.SUCCESS : FBUserData.STATE.FAILURE;
		}
		return user.State;
	}

	public Texture2D GetIcon(int a_uuid)
	{
		FBUserData user;
		return mUsers.TryGetValue(a_uuid, out user) ? user.Icon : null;
	}
}
