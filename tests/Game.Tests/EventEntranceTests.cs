/*
 * Drives EventEntranceDialog through TestGame against the eventProfile held by GameServer. It
 * checks which event buttons appear, the schedule label, the voice cue, and the close paths by tap
 * and by the back command. The no-event theory trims the server's SeasonEventList and then
 * restarts, so the dialog reads the shortened list.
 */
using System;
using System.Text.Json.Nodes;
using Xunit;

public class EventEntranceTests
{
	[Fact]
	public void RunningEventsShowABannerEachTheLastOnesScheduleAndTheVoice()
	{
		TestGame.Start();
		TestGame.Open<EventEntranceDialog>("EventEntranceDialog");
		Assert.True(TestGame.Shows("EventButton_0") && TestGame.Shows("EventButton_1"));
		// Event 2 is past its end.
		Assert.False(TestGame.Shows("EventButton_2"));
		// The expected label is built in local time from the same epoch seconds as the test data,
		// so the check holds in any time zone.
		DateTime start = DateTimeOffset.FromUnixTimeSeconds(1751328000).LocalDateTime;
		DateTime end = DateTimeOffset.FromUnixTimeSeconds(4102444800).LocalDateTime;
		Assert.Equal($"{start.Month}/{start.Day} {start.Hour}:{start.Minute:00} - {end.Month}/{end.Day} {end.Hour}:{end.Minute:00}", TestGame.Label("EventPanel/EventTitle"));
		// The voice line is played when the dialog opens with running events. The theory below
		// checks that it is absent when there are none.
		Assert.Contains("PlaySe VOICE_010", TestGame.Output.ToString());

		TestGame.Tap("EventButton_1");
		Assert.Contains("event: 1", TestGame.Output.ToString());
		TestGame.Tap("ExitButton");
		Assert.Contains("closed", TestGame.Output.ToString());
		Assert.False(TestGame.Shows("EventEntranceDialog"));
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void WithNoneOrOnlyExpiredEventsTheNoEventPanelShows(int left)
	{
		TestGame.Start();
		JsonArray list = GameServer.State["eventProfile"]["SeasonEventList"].AsArray();
		// Removes from the front until `left` entries remain. With 0 none remain, and with 1 only
		// the last entry, which is already expired, remains.
		while (list.Count > left)
		{
			list.RemoveAt(0);
		}
		// Restart is needed so that the game loads the edited server state.
		TestGame.Restart();
		TestGame.Open<EventEntranceDialog>("EventEntranceDialog");
		Assert.Equal("event_banner_no", Scene.FindByPath("EventPanel").GetComponent<UISprite>().spriteName);
		Assert.DoesNotContain("VOICE_010", TestGame.Output.ToString());
	}

	[Fact]
	public void BackKeyClosesAndCallsTheClosedCallback()
	{
		TestGame.Start();
		TestGame.Open<EventEntranceDialog>("EventEntranceDialog");
		Scene.Command("back");
		Assert.Contains("closed", TestGame.Output.ToString());
		Assert.False(TestGame.Shows("EventEntranceDialog"));
	}
}
