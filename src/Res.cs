/// <summary>
/// リソースの種類
/// </summary>
public class Res
{
	public enum ANIMATION_KIND
	{
		SSANIME,
	}

	public enum SOUND_KIND
	{
		SE,
		BGM,
		VOICE,
	}
}
