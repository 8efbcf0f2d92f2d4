/*
 * Checks the settings scene: each choice is written to PlayerPrefs and shown, the score label
 * reads the stored score, and a cover hides once the score reaches its limit.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests
{
	[Fact]
	public void SettingsStoreTheChoicesAndShowTheScore()
	{
		Play.Open(null, () => PlayerPrefs.SetInt("Score", 1200));
		Play.Lines("settings", "color 3");
		Assert.Equal("settings", Play.Scene);
		var ball = Play.Get<Image>("ball");
		Assert.Equal(Color.red, ball.color);
		// Color 3 makes the ball red and leaves img unchanged; color 12 gives a skin sprite and
		// stores img 3.
		Assert.Equal(0, PlayerPrefs.GetInt("img"));
		Play.Lines("color 12");
		Assert.Equal("skin 2", ball.sprite.name);
		Assert.Equal(3, PlayerPrefs.GetInt("img"));
		Assert.True(Play.Get<Toggle>("hard").isOn);
		Play.Lines("easy");
		// The stored values are pinned: 2 for easy, 1 for normal.
		Assert.Equal(2, PlayerPrefs.GetInt("Difficulty"));
		Play.Lines("normal");
		Assert.Equal(1, PlayerPrefs.GetInt("Difficulty"));
		Assert.False(Play.Get<Toggle>("easy").isOn);
		Play.Lines("speed");
		Assert.Equal(1, PlayerPrefs.GetInt("speed"));
		Assert.Equal("Puan: 1200", Play.Get<Text>("score").text);
		var manager = Play.Get<SettingsManager>("settingsManager");
		Play.Lines("sensitivity 2.5");
		Assert.Equal(2.5f, manager.sensitivity);
		// reset brings the sensitivity back to 1, and each invert flips the flag.
		Play.Lines("reset", "invert");
		Assert.Equal(1f, manager.sensitivity);
		Assert.True(manager.invert);
		Play.Lines("invert", "back");
		Assert.False(manager.invert);
		Assert.Equal("entrance", Play.Scene);
	}

	[Fact]
	public void ACoverShowsItsLimitAndGoesOnceTheScoreReachesIt()
	{
		Play.Open("settings");
		Assert.Equal("2.5K", Play.Get<Text>("cover2500Text").text);
		Assert.True(Play.Find("cover2500").activeSelf);
		PlayerPrefs.SetInt("Score", 2500);
		// One frame after the score reaches 2500 that cover hides, while the 5000 cover stays.
		Engine.Step();
		Assert.False(Play.Find("cover2500").activeSelf);
		Assert.True(Play.Find("cover5000").activeSelf);
	}
}
