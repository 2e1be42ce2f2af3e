// Stand-in for the maker's SNS registry: one BIJSNS stand-in per SNS.
using System.Collections.Generic;

public class SocialManager
{
	private static SocialManager sInstance = new SocialManager();
	private Dictionary<SNS, BIJSNS> mSNS = new Dictionary<SNS, BIJSNS>();

	public static SocialManager Instance
	{
		get { return sInstance; }
	}

	public BIJSNS this[SNS sns]
	{
		get
		{
			BIJSNS found;
			if (!mSNS.TryGetValue(sns, out found))
			{
				found = new BIJSNS(sns);
				mSNS.Add(sns, found);
			}
			return found;
		}
	}
}
