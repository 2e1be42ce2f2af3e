// Stand-in for the maker's SNS sign-in layer: sign-in and user info answer from a setting (SNS_USER="id:name"); no network, no pictures.
using System;
using UnityEngine;

public enum SNS
{
	Facebook,
	GooglePlayGameServices,
}

public interface IBIJSNSUser
{
	string ID { get; }
	string Name { get; }
}

public class BIJSNS
{
	public enum Operation
	{
		JOB_GIFT,
	}

	public class Response
	{
		public int result;
		public object detail;

		public override string ToString()
		{
			return "result=" + result;
		}
	}

	public delegate void Handler(Response res, object userdata);

	private class User : IBIJSNSUser
	{
		public string ID { get; set; }
		public string Name { get; set; }
	}

	private bool mLogined;

	/// <summary>The achievements handed to this service (the achievements service's own data), by name, with their counts.</summary>
	public System.Collections.Generic.Dictionary<string, int> Achievements { get; } = new System.Collections.Generic.Dictionary<string, int>();

	public BIJSNS(SNS kind)
	{
		Kind = kind;
	}

	public SNS Kind { get; private set; }

	public bool IsOpEnabled(Operation op)
	{
		return true;
	}

	public bool IsLogined()
	{
		return mLogined;
	}

	/// <summary>Signs in as the user the SNS_USER setting names; without it the sign-in fails.</summary>
	public void Login(Handler callback, object userdata)
	{
		mLogined = SettingUser() != null;
		callback(new Response { result = mLogined ? 0 : 1 }, userdata);
	}

	public void GetUserInfo(string userId, Handler callback, object userdata)
	{
		callback(new Response { result = mLogined ? 0 : 1, detail = mLogined ? SettingUser() : null }, userdata);
	}

	/// <summary>A user's profile picture: this stand-in has none.</summary>
	public static Texture2D GetPicture(int uuid)
	{
		return null;
	}

	private static User SettingUser()
	{
		string[] setting = (Environment.GetEnvironmentVariable("SNS_USER") ?? "").Split(':', 2);
		return setting.Length == 2 ? new User { ID = setting[0], Name = setting[1] } : null;
	}

	/// <summary>Counts one more step of the named achievement.</summary>
	public void IncrementAchievement(string name)
	{
		int count;
		Achievements.TryGetValue(name, out count);
		Achievements[name] = count + 1;
		Debug.Log(Kind + ": achievement " + name + " recorded (" + (count + 1) + ")");
	}

	/// <summary>Signs out and forgets the user's data kept for this SNS, the achievements too.</summary>
	public void ClearData(Handler callback, object userdata)
	{
		Debug.Log(Kind + ": " + Achievements.Count + " achievements cleared");
		Achievements.Clear();
		mLogined = false;
		callback(new Response { result = 0 }, userdata);
	}
}
