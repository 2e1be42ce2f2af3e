/// <summary>
/// The record of a stage clear.
/// </summary>
public class PlayerClearData
{
	public int StageNo;
	public Def.SERIES Series;
	public int HightScore;
	public int GotStars;
}
