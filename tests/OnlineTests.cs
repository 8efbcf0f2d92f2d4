/*
 * Drives the networked scenes: the lobby, the online match with its labels, clocks and leave
 * dialog, and the classic board. ServeThenJoin is the shared setup: one run serves a game, leaves
 * to the menu and joins it, leaving one entry in Network.connections. The move tests type a pit
 * and wait whole seconds, because moves play out over several seconds of frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnlineTests
{
	static int Count(string pit) => Play.Get<ButtonCount>(pit).count;

	// The lobby creates a game and opens it as its server; back in the menu, online joins it.
	static void ServeThenJoin()
	{
		Play.Open("lobby");
		Play.Lines("wait 3");
		Assert.Equal("OnlineScene", Play.Scene);
		Assert.Empty(Network.connections);
		// Escape and yes leave to the menu; online then joins the game the lobby registered.
		Play.Lines("key Escape", "yes", "online", "wait 1.5");
	}

	[Fact]
	public void TheLobbyCreatesAGameThenJoinsTheOneRegisteredEarlier()
	{
		ServeThenJoin();
		Assert.Equal("OnlineScene", Play.Scene);
		Assert.Single(Network.connections);
	}

	[Fact]
	public void AnOnlineMovePlaysOnlyWhileCanPlayNowOnline()
	{
		Play.Open("OnlineScene");
		var hand = Play.Get<MangalaControllerV2>("playerHand");
		// One second into the move the flag is off; six seconds later P2's four stones have sown
		// 1, 5, 5, 5 and it is on again.
		Play.Lines("pit 2", "wait 1");
		Assert.False(hand.canPlayNowOnline);
		Play.Lines("wait 6");
		Assert.Equal(new[] { 1, 5, 5, 5 }, new[] { Count("P2"), Count("P3"), Count("P4"), Count("P5") });
		Assert.True(hand.canPlayNowOnline);

		Play.Open("OnlineScene");
		// With the flag cleared before typing, the pit is ignored and P2 keeps its four.
		Play.Get<MangalaControllerV2>("playerHand").canPlayNowOnline = false;
		Play.Lines("pit 2", "wait 7");
		Assert.Equal(4, Count("P2"));
	}

	[Fact]
	public void EscapeAsksBeforeLeavingAndYesCostsAThousandOfTheScoreAtStart()
	{
		Play.Open("OnlineScene", () => PlayerPrefs.SetInt("Score", 3000));
		Play.Lines("key Escape");
		Assert.True(Play.Find("warningDialog").activeSelf);
		Play.Lines("no");
		Assert.False(Play.Find("warningDialog").activeSelf);
		// The score is raised after opening, yet yes leaves 3000 − 1000 = 2000: the cost comes
		// from the score read when the scene opened.
		PlayerPrefs.SetInt("Score", 3500);
		Play.Lines("key Escape", "yes");
		Assert.Equal(2000, PlayerPrefs.GetInt("Score"));
		Assert.Equal("playScene", Play.Scene);
	}

	[Fact]
	public void LeaveDisconnectsAndLoadsThePlayScene()
	{
		ServeThenJoin();
		Play.Lines("leave");
		Assert.Empty(Network.connections);
		Assert.Equal("playScene", Play.Scene);
	}

	[Fact]
	public void TheHintArrowShowsThreeSecondsAfterAConnectionWhileTheHintIsUnused()
	{
		ServeThenJoin();
		var arrow = Play.Find("arrow");
		Play.Lines("wait 2");
		Assert.False(arrow.activeSelf);
		Play.Lines("wait 1");
		Assert.True(arrow.activeSelf);
		Play.Lines("hinted");
		Assert.False(arrow.activeSelf);
	}

	[Fact]
	public void ANameLabelShowsItsPlayerAndFacesAwayFromTheLocalPlayer()
	{
		Play.Open("OnlineScene");
		var label = Play.Find("Player2Label").transform;
		Assert.Equal("Player2", Play.Get<TextMesh>("Player2Label").text);
		var forward = label.TransformPoint(new Vector3(0, 0, 1)) - label.position;
		// The label's local forward ends almost on world +z.
		Assert.True(forward.z > 0.99f);
		// The local player's own label stands straight above it.
		var own = Play.Find("Player1Label").transform.rotation;
		// The rotation must hold no NaN component, even though that label looks straight up.
		Assert.DoesNotContain(new[] { own.x, own.y, own.z, own.w }, float.IsNaN);
	}

	[Fact]
	public void TheClockCountsAndTheCountDownEndsInTheLoaderThenTheMenu()
	{
		Play.Open("OnlineScene");
		Play.Lines("wait 2.5");
		// At 2.5 seconds the clock shows 3 and the ten-minute countdown 9:58, each half second
		// rounded up; 597.5 more seconds end the countdown.
		Assert.Equal("00:03", Play.Get<Text>("clockText").text);
		Assert.Equal("09:58", Play.Get<Text>("countDownText").text);
		Play.Lines("wait 597.5");
		Assert.Equal("playScene", Play.Scene);
		Assert.StartsWith("Oyuncu", Play.Get<InputField>("nameField").text);
	}

	[Theory]
	[InlineData("history", "key Escape")]
	[InlineData("howto", "menu")]
	public void APageGoesBackToTheMenuAndEscapeDisconnects(string button, string line)
	{
		ServeThenJoin();
		Play.Lines("key Escape", "yes", button, line);
		Assert.Equal("playScene", Play.Scene);
		// Escape on the history page disconnects; the menu button on the how-to page keeps the
		// connection.
		Assert.Equal(line == "key Escape", Network.connections.Length == 0);
	}

	[Theory]
	[InlineData("sows one a pit", 3, new[] { 4, 4, 4, 4, 4, 4, 0, 4 }, new[] { 4, 4, 1, 5, 5, 5, 0, 4 }, "Sıra Rakipte")]
	[InlineData("a lone last stone in an empty pit takes the facing pit", 2, new[] { 4, 1, 0, 4, 4, 4, 0, 4 }, new[] { 4, 0, 0, 4, 4, 4, 5, 0 }, "Sıra Rakipte")]
	[InlineData("ending in the store plays again", 4, new[] { 4, 4, 4, 4, 4, 4, 0, 4 }, new[] { 4, 4, 4, 1, 5, 5, 1, 4 }, "Sıra Sende")]
	[InlineData("ending on the last pit passes the turn", 6, new[] { 4, 4, 4, 4, 4, 8, 0, 4 }, new[] { 4, 4, 4, 4, 4, 1, 1, 5 }, "Sıra Rakipte")]
	[InlineData("a lap goes on from the first pit", 6, new[] { 0, 4, 4, 4, 4, 9, 0, 4 }, new[] { 0, 4, 4, 4, 4, 1, 7, 5 }, "Sıra Rakipte")]
	[InlineData("an empty pit does nothing", 3, new[] { 4, 1, 0, 4, 4, 4, 0, 4 }, new[] { 4, 1, 0, 4, 4, 4, 0, 4 }, "Sıra Rakipte")]
	public void TheClassicBoard(string rule, int pit, int[] before, int[] after, string turn)
	{
		// Here "pit N" is one-based, and only P0–P5, PS and A3 are set and read; "pit 2" lifts
		// P1's single stone into the empty P2, which takes A3's four, PS 1+4 = 5.
		Play.Open("classic");
		var names = new[] { "P0", "P1", "P2", "P3", "P4", "P5", "PS", "A3" };
		for (int i = 0; i < names.Length; i++)
			Play.Get<ButtonCount>(names[i]).count = before[i];
		// Eight seconds let the move finish before the counts and the turn label are read.
		Play.Lines("pit " + pit, "wait 8");
		Assert.Equal(after, names.Select(Count));
		Assert.Equal(turn, Play.Get<Text>("nextPlayer").text);
	}
}
