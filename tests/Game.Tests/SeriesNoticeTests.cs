/*
 * Drives the series notice dialog through the test game. One case checks that the banner widget
 * keeps its texture's pixel size and that Cancel reports a positive close; the other checks that
 * the dialog still opens without a banner and that the back command reports a negative close.
 */
using Xunit;

public class SeriesNoticeTests
{
	[Fact]
	public void TheBannerShowsAtItsPixelSizeAndCloseReportsPositive()
	{
		TestGame.Start();
		TestGame.Open<SeriesNoticeDialog>("SeriesNoticeDialog", "SM_FIRST");
		UITexture banner = Scene.FindByPath("SeriesNoticeDialog/Banner").GetComponent<UITexture>();
		Assert.Equal((300, 120), (banner.mainTexture.width, banner.mainTexture.height));
		Assert.Equal((300, 120), (banner.width, banner.height));
		TestGame.Tap("CancelButton");
		Assert.Contains("closed: POSITIVE SM_FIRST", TestGame.Output.ToString());
	}

	[Fact]
	public void WithoutItsBannerFileTheNoticeOpensAndBackReportsNegative()
	{
		TestGame.Start();
		TestGame.Open<SeriesNoticeDialog>("SeriesNoticeDialog", "SM_SECOND");
		Assert.True(TestGame.Shows("SeriesNoticeDialog/CancelButton"));
		Assert.False(TestGame.Shows("Banner"));
		Scene.Command("back");
		Assert.Contains("closed: NEGATIVE SM_SECOND", TestGame.Output.ToString());
		Assert.False(TestGame.Shows("SeriesNoticeDialog"));
	}
}
