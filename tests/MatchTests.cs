/*
 * Plays single-player matches in the match scene and checks the board through the ButtonCount of
 * fourteen pits, the AISystem turn flags and the shown texts. Each test opens a fresh run with
 * OpenMatch and lays a position with SetBoard. It then hands the turn to one side, by a typed "pit
 * N" line or by setting the flags directly, and runs frames with Play.Until until the move or the
 * match has ended. Counts reads the pits in the order of Pits, so index i is Pits[i]; in the
 * traced cases a player pit Pi faces the computer pit A(5−i).
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests
{
	/// <summary>
	/// The player's row, then its store, then the computer's row, then its store; SetBoard and
	/// every Counts assertion depend on this order.
	/// </summary>
	static readonly string[] Pits = { "P0", "P1", "P2", "P3", "P4", "P5", "PS", "A0", "A1", "A2", "A3", "A4", "A5", "AS" };

	static AISystem Ai => Play.Get<AISystem>("AISystem");

	static int Count(string pit) => Play.Get<ButtonCount>(pit).count;

	static int[] Counts() => Pits.Select(Count).ToArray();

	// A match that the wanted side begins (the scripts draw the first turn).
	static void OpenMatch(bool playerFirst, System.Action stored = null)
	{
		// Each Open resets the engine and reruns stored, so the stored settings hold after every
		// redraw; the loop repeats until the drawn first turn matches, with no cap on tries.
		do
			Play.Open("__EditModeScene3", stored);
		while (Ai.playersTurn != playerFirst);
	}

	// Counts in the order P0..P5, PS, A0..A5, AS; one frame lets the pits see them.
	static void SetBoard(params int[] counts)
	{
		for (int i = 0; i < Pits.Length; i++)
			Play.Get<ButtonCount>(Pits[i]).count = counts[i];
		Engine.Step();
	}

	// The player's move has ended when the turn passed or came back.
	static bool PlayersMoveEnded() => !Ai.playersTurn || Ai.playerCanPlay;

	/// <summary>
	/// Clears both player flags and sets canPlay, so the computer's own search may start on the
	/// next frames.
	/// </summary>
	static void GiveTheComputerTheTurn()
	{
		Ai.playersTurn = false;
		Ai.playerCanPlay = false;
		Ai.canPlay = true;
	}

	// At normal difficulty; AISystem's own search does not start, so only a forced move or a key plays.
	static void TheComputersTurnWithItsSearchHeld(params int[] counts)
	{
		OpenMatch(true, () => PlayerPrefs.SetInt("Difficulty", 1));
		SetBoard(counts);
		Ai.playersTurn = false;
		Ai.canPlay = false;
	}

	[Fact]
	public void ThePlayersMoveAtTheStoredSpeedSowsOnePerPitShowsTheSkinAndPassesTheTurn()
	{
		OpenMatch(true, () =>
		{
			PlayerPrefs.SetInt("img", 3);
			PlayerPrefs.SetInt("speed", 1);
		});
		// Stored speed 1 sets the double-speed flag on both hands.
		Assert.True(Play.Get<MangalaControllerV2>("playerHand")._2xSpeed);
		Assert.True(Play.Get<AI>("computerHand")._2xSpeed);
		Assert.Equal(1, PlayerPrefs.GetInt("speed"));
		Play.Lines("pit 2");
		Play.Until(PlayersMoveEnded);
		// P2's four stones sow one back into P2 and one each into P3, P4 and P5, giving 1, 5, 5, 5
		// with the store untouched, so the turn passes.
		Assert.Equal(new[] { 4, 4, 1, 5, 5, 5, 0 }, Counts().Take(7));
		Assert.Equal("Hole Number :2", Play.Get<Text>("holeNumber").text);
		Assert.False(Ai.playersTurn);
		Assert.Equal("skin3 1", Play.Get<Image>("P2").sprite.name);
		// Five to nine seconds have passed on the clock by the end of the move.
		Assert.Matches("00:0[5-9]", Play.Get<Text>("clock").text);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	public void TheComputerAnswersByTheStoredDifficulty(int difficulty)
	{
		OpenMatch(true, () => PlayerPrefs.SetInt("Difficulty", difficulty));
		if (difficulty == 0)
		{
			// No move of its own gains; the player's P0 would land in the empty P1 facing A4.
			SetBoard(1, 0, 0, 0, 0, 0, 10, 0, 0, 0, 0, 2, 4, 10);
			GiveTheComputerTheTurn();
			Play.Until(() => Ai.playersTurn);
			// A4's two stones leave A4 at 1 and A5 at 5, which is the move asserted here.
			Assert.Equal(new[] { 1, 5 }, Counts().Skip(11).Take(2));
			return;
		}
		Play.Lines("pit 2");
		Play.Until(PlayersMoveEnded);
		if (difficulty == 1)
		{
			// The rules first: A3 ends in the store.
			Play.Until(() => Count("AS") == 1);
			// A3's four stones leave A3 1, A4 5, A5 5 and the last in AS; this is read as soon as
			// AS reaches 1, before the computer plays again.
			Assert.Equal(new[] { 4, 4, 4, 1, 5, 5, 1 }, Counts().Skip(7));
		}
		else
			Play.Until(() => !Counts().Skip(7).SequenceEqual(new[] { 4, 4, 4, 4, 4, 4, 0 }));
	}

	[Fact]
	public void TheEndMovesTheRestToTheStoreShowsTheOutcomeAndSavesTheWeightedPoints()
	{
		OpenMatch(true, () =>
		{
			PlayerPrefs.SetInt("Difficulty", 1);
			PlayerPrefs.SetInt("Score", 1000);
		});
		SetBoard(0, 0, 0, 0, 0, 1, 20, 3, 0, 0, 0, 0, 0, 5);
		Play.Lines("pit 5");
		Play.Until(() => Play.Find("winDialog").activeSelf);
		// P5's single stone moves into PS (21) and empties the player's row; the three stones left
		// in A0 then go to the player's store, 24.
		Assert.Equal(24, Count("PS"));
		Assert.Equal(0, Count("A0"));
		Assert.True(Play.Find("winDialog").activeSelf);
		Assert.Equal("KAZANDINIZ!", Play.Get<Text>("outcome").text);
		Assert.Equal("+950 Puan", Play.Get<Text>("points").text);
		// The shown points and the saved score both rise by 950.
		Assert.Equal(1950, PlayerPrefs.GetInt("Score"));
		// retry reopens the match scene with the dialog hidden; close returns to the entrance.
		Play.Lines("retry");
		Assert.Equal("__EditModeScene3", Play.Scene);
		Assert.False(Play.Find("winDialog").activeSelf);
		Play.Lines("close");
		Assert.Equal("entrance", Play.Scene);
	}

	[Fact]
	public void WhenTheComputerEmptiesItsSideThePlayersStonesGoToItsStore()
	{
		OpenMatch(playerFirst: true);
		SetBoard(2, 3, 0, 0, 0, 0, 20, 0, 0, 0, 0, 0, 1, 10);
		GiveTheComputerTheTurn();
		Play.Until(() => Play.Find("winDialog").activeSelf);
		// A5's lone stone moves into AS (11) and empties the computer's row, so the player's 2 + 3
		// stones also go to AS, 16; with PS at 20 the player still wins.
		Assert.Equal(new[] { 0, 0, 0, 0, 0, 0, 20, 0, 0, 0, 0, 0, 0, 16 }, Counts());
		Assert.Equal("KAZANDINIZ!", Play.Get<Text>("outcome").text);
	}

	/// <summary>
	/// Each case lays the player's row and store, with four in each computer pit unless given, and
	/// checks the row, the store and whether the turn stayed. Lap case: P4's twelve stones fill P4,
	/// P5, PS, A0–A5, then P0, P1, P2, skipping AS; the last lands in the empty P2, which takes A3
	/// with its lap stone, PS 8+1+1+1 = 11.
	/// </summary>
	[Theory]
	[InlineData("one stone moves on", 4, new[] { 0, 0, 0, 0, 1, 4, 0 }, new[] { 0, 0, 0, 0, 0, 5, 0 }, false)]
	[InlineData("last stone in the own store plays again", 3, new[] { 4, 4, 4, 4, 4, 4, 0 }, new[] { 4, 4, 4, 1, 5, 5, 1 }, true)]
	[InlineData("an empty own pit facing stones takes both", 0, new[] { 3, 4, 0, 4, 4, 4, 0 }, new[] { 1, 5, 0, 4, 4, 4, 5 }, false)]
	[InlineData("an empty own pit after a lap takes the facing pit with its lap stone", 4, new[] { 0, 0, 0, 0, 12, 2, 8 }, new[] { 1, 1, 0, 0, 1, 3, 11 }, false, new[] { 0, 0, 0, 0, 1, 0, 25 })]
	[InlineData("a lap that ends in the own store plays again", 5, new[] { 1, 1, 1, 1, 1, 15, 0 }, new[] { 2, 2, 2, 2, 2, 2, 2 }, true)]
	[InlineData("a lap that makes an opponent pit even takes it", 5, new[] { 1, 1, 1, 1, 1, 16, 0 }, new[] { 2, 2, 2, 2, 2, 2, 6 }, false, new[] { 2, 4, 4, 4, 4, 4, 0 })]
	public void ThePlayersRules(string rule, int pit, int[] before, int[] after, bool playsAgain, int[] computers = null)
	{
		OpenMatch(playerFirst: true);
		SetBoard(before.Concat(computers ?? new[] { 4, 4, 4, 4, 4, 4, 0 }).ToArray());
		Play.Lines("pit " + pit);
		Play.Until(PlayersMoveEnded);
		Assert.True(after.SequenceEqual(Counts().Take(7)), rule);
		Assert.Equal(playsAgain, Ai.playersTurn);
		// In the capture cases the taken facing pit A3 must be left empty.
		if (rule.StartsWith("an empty"))
			Assert.Equal(0, Count("A3"));
	}

	[Fact]
	public void AComputersMoveThatEndsOnThePlayersRowLeavesItsHandRestingAndItMovesAgain()
	{
		OpenMatch(true, () => PlayerPrefs.SetInt("Difficulty", 2));
		// Either of its moves ends in P0.
		SetBoard(0, 4, 4, 4, 4, 4, 0, 0, 0, 0, 0, 4, 3, 0);
		GiveTheComputerTheTurn();
		Play.Until(() => Ai.playersTurn);
		// P0 goes from 0 to 1 by either move.
		Assert.Equal(1, Count("P0"));
		// The player replies only once the hand has stopped; the computer is then expected to move
		// again.
		Play.Until(() => !Play.Get<AI>("computerHand").moving);
		Play.Lines("pit 1");
		Play.Until(PlayersMoveEnded);
		var computers = Counts().Skip(7).ToArray();
		Play.Until(() => !Counts().Skip(7).SequenceEqual(computers));
	}

	[Theory]
	[InlineData("a lap that ends in its store plays again", 15)]
	[InlineData("a lap that makes the player's pit even takes it", 16)]
	public void TheComputersLap(string rule, int stones)
	{
		OpenMatch(true, () => PlayerPrefs.SetInt("Difficulty", 2));
		SetBoard(2, 4, 4, 4, 4, 4, 0, 0, 0, 0, 0, 0, stones, 0);
		GiveTheComputerTheTurn();
		Play.Until(() => Ai.playersTurn);
		// A5's fifteen stones end in AS after a lap, leaving 1,1,1,1,1,2 unless it plays again;
		// with sixteen the last lands in P0, 2+1+1 = 4, even, so AS gets 2+4 = 6.
		if (stones == 15)
			Assert.False(Counts().Skip(7).Take(6).SequenceEqual(new[] { 1, 1, 1, 1, 1, 2 }), rule);
		else
			Assert.Equal(new[] { 0, 6 }, new[] { Count("P0"), Count("AS") });
	}

	[Fact]
	public void AnOpponentPitMadeEvenIsCaptured()
	{
		OpenMatch(playerFirst: true);
		SetBoard(4, 4, 4, 4, 4, 4, 0, 4, 3, 4, 4, 4, 4, 0);
		Play.Lines("pit 5");
		Play.Until(PlayersMoveEnded);
		// P5's four stones leave P5 1, PS 1, A0 5, and the last makes A1 3+1 = 4, even, so A1 goes
		// to PS, 1+4 = 5.
		Assert.Equal(new[] { 1, 5, 5, 0, 4, 4 }, new[] { Count("P5"), Count("PS"), Count("A0"), Count("A1"), Count("A2"), Count("A3") });
	}

	[Fact]
	public void AComputerIdleOnItsTurnIsMadeToPlayAPitThatHoldsStones()
	{
		TheComputersTurnWithItsSearchHeld(4, 4, 4, 4, 4, 4, 0, 3, 0, 0, 0, 0, 0, 0);
		Play.Until(() => Ai.playersTurn);
		Assert.Equal("FORCEPLAY!!", Play.Get<Text>("force").text);
		// The forced move plays A0: three stones leave 1, 1, 1 in A0–A2, and the last in the empty
		// A2 takes P3's four with it, AS 5.
		Assert.Equal(new[] { 0, 1, 1, 0, 0, 0, 0, 5 }, Counts().Skip(6));
		Assert.Equal(0, Count("P3"));
		Assert.False(Play.Find("blocker").activeSelf);
	}

	[Fact]
	public void KeyAOnAnEmptyPitMakesNoMove()
	{
		// Key A picks one of A0..A4; the forced move then plays A5.
		TheComputersTurnWithItsSearchHeld(4, 4, 4, 4, 4, 4, 0, 0, 0, 0, 0, 0, 2, 0);
		Play.Lines("key A");
		Assert.False(Play.Find("blocker").activeSelf);
		// After the forced move's first stone reaches AS, three more seconds pass with P5 still
		// holding four.
		Play.Until(() => Count("AS") == 1);
		Play.Lines("wait 3");
		Assert.Equal(4, Count("P5"));
	}

	[Fact]
	public void KeySMakesOneComputerMove()
	{
		// A0's two stones end in the empty A1 and take P4; A3's one stone would end in the empty A4.
		TheComputersTurnWithItsSearchHeld(4, 4, 4, 4, 4, 4, 0, 2, 0, 4, 1, 0, 4, 0);
		Play.Lines("key S");
		Play.Until(() => Ai.playersTurn);
		Assert.Equal(new[] { 4, 4, 4, 4, 0, 4, 0, 1, 0, 4, 1, 0, 4, 5 }, Counts());
	}
}
