/*
 * Checks the effect scripting system. An EffectData built from EffectCommand objects is published,
 * then written and read back through the binary writer and reader. Effect scripts loaded by the
 * EffectManager that Scene.Open returns are played, with EngineLoop advancing time. Count reads
 * the manager's private effect lists by reflection, so the tests depend on the field names
 * mEffectList and mRemoveEffectList.
 */
using System.Collections;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EffectTests
{
	/// <summary>
	/// The command's name is the enum member's text and its index is the member's number. Each
	/// string becomes a parameter in order, so WAIT_TIME with "1.5" and "x" gives ParamNum 2.
	/// </summary>
	static EffectCommand Command(EffectCommandEnum.COMMAND c, params string[] ps)
	{
		EffectCommand cmnd = new EffectCommand(c.ToString(), (int)c);
		foreach (string p in ps)
		{
			cmnd.AddParam(p);
		}
		return cmnd;
	}

	[Fact]
	public void ScriptRoundTripsThroughSerialize()
	{
		EffectData data = new EffectData("Demo");
		data.AddCommand(Command(EffectCommandEnum.COMMAND.BG_IN));
		data.AddCommand(Command(EffectCommandEnum.COMMAND.WAIT_TIME, "1.5", "x"));
		// Publish appends an END command. That is why two commands added here come back as three.
		data.Publish();
		MemoryStream ms = new MemoryStream();
		data.Serialize(new JALTAROBinaryWriter(ms));
		// Rewinds the stream so the reader starts at the first byte written.
		ms.Position = 0;
		EffectData back = EffectData.Deserialize(new JALTAROBinaryReader(ms));

		Assert.Equal("Demo", back.Name);
		Assert.Equal(new[] { "BG_IN", "WAIT_TIME", "END" }, System.Array.ConvertAll(back.CommandList, c => c.Name));
		Assert.Equal((int)EffectCommandEnum.COMMAND.WAIT_TIME, back.CommandList[1].Index);
		Assert.Equal((int)EffectCommandEnum.COMMAND.END, back.CommandList[2].Index);
		Assert.Equal(new[] { "1.5", "x" }, back.CommandList[1].Parameter);
		Assert.Equal(2, back.CommandList[1].ParamNum);
	}

	[Fact]
	public void PublishAddsEndOnlyWhenMissing()
	{
		EffectData data = new EffectData("WithEnd");
		data.AddCommand(Command(EffectCommandEnum.COMMAND.WAIT_TIME, "1"));
		// END is added by name with an empty parameter, so Publish must recognise it rather than
		// append a second one. The repeated Publish checks that calling it again changes nothing.
		data.AddCommand(new EffectCommand("END", string.Empty));
		data.Publish();
		Assert.Equal(2, data.CommandList.Length);

		data.Publish();
		Assert.Equal(2, data.CommandList.Length);
	}

	[Fact]
	public void EffectPlaysFromTheShippedFileAndEnds()
	{
		Scene.Start();
		EffectManager effects = (EffectManager)Scene.Open("Effect", "EF_INTRO");
		Assert.True(effects.EffectDataDict.ContainsKey("EF_LONG"));

		Assert.NotNull(Scene.FindByPath("EffectAnchorCenter/BG"));
		// The precision argument 1 compares to one decimal place.
		Assert.Equal(0.0f, Scene.FindByPath("BG").transform.localPosition.y, 1);
		// Two seconds is past the script's 1.5 second wait, so by then the effect has ended and
		// removed its objects.
		EngineLoop.Run(2.0f);
		Assert.Null(Scene.FindByPath("BG"));
		Assert.Null(Scene.FindByPath("SkipButton"));
		// Both the active list and the pending-removal list must be empty, so the entity was
		// removed and not only marked for removal.
		Assert.Equal(0, Count(effects, "mEffectList"));
		Assert.Equal(0, Count(effects, "mRemoveEffectList"));

		// The wait's "1.5" is the same where the decimal separator is a comma.
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			effects.AddEffect("EF_INTRO");
			EngineLoop.Run(2.0f);
			Assert.Equal(0, Count(effects, "mEffectList"));
		}
		finally
		{
			// Restored in finally so that a failing assertion does not leave later tests running
			// under the de-DE culture.
			CultureInfo.CurrentCulture = culture;
		}

		// An unknown effect name adds nothing, and opening the scene with a null name returns
		// null.
		effects.AddEffect("NOPE");
		Assert.Equal(0, Count(effects, "mEffectList"));
		Assert.Null(Scene.Open("Effect", null));
	}

	[Fact]
	public void SkipButtonEndsEveryEffectHalfASecondLater()
	{
		Scene.Start();
		EffectManager effects = (EffectManager)Scene.Open("Effect", "EF_LONG");
		effects.AddEffect("EF_LONG");
		EngineLoop.Step();
		// Two entries: the effect started by Scene.Open and the one added here, which the Step
		// registers.
		Assert.Equal(2, Count(effects, "mEffectList"));

		UICamera.Click(Scene.FindByPath("SkipButton"));
		// Both effects still run 0.4 s after the click and are gone by 0.6 s, so the skip ends
		// them after a delay between those two points.
		EngineLoop.Run(0.4f);
		Assert.Equal(2, Count(effects, "mEffectList"));
		EngineLoop.Run(0.2f);
		Assert.Equal(0, Count(effects, "mEffectList"));
	}

	[Fact]
	public void CancelByNameMatchesOnlyThatEffect()
	{
		Scene.Start();
		EffectManager effects = (EffectManager)Scene.Open("Effect", "EF_LONG");
		// The entity is built directly and driven by Update with explicit time deltas, not through
		// the engine loop.
		EffectEntity entity = new EffectEntity(effects, effects.EffectDataDict["EF_INTRO"], null, Vector3.zero);
		entity.Update(0.1f);
		// Cancelling with another effect's name must leave this entity running through the whole
		// delay.
		entity.Cancel("EF_LONG");
		entity.Update(0.6f);
		Assert.True(entity.IsActive);

		// "INTRO" does cancel the EF_INTRO entity. Two 0.3 s updates cover the half-second delay,
		// and a further zero-length update is needed before IsActive reports false.
		entity.Cancel("INTRO");
		entity.Update(0.3f);
		entity.Update(0.3f);
		entity.Update(0.0f);
		Assert.False(entity.IsActive);
	}

	static int Count(EffectManager effects, string list)
	{
		// Looks up a private instance field by name and counts it as an ICollection. If the field
		// is renamed, GetField returns null and the test throws.
		return ((ICollection)typeof(EffectManager).GetField(list, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(effects)).Count;
	}
}
