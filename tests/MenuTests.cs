/*
 * Opens menu scenes and checks that each button loads the scene it names and that the name dialog
 * stores only a non-empty name. It also checks that the start button's intro leads through the
 * loading scene and its messages to the play scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartOpensTheTableThenLoadingShowsThreeMessagesThenThePlayScene()
	{
		Play.Open();
		Assert.Equal("entrance", Play.Scene);
		var camera = Play.Find("Camera").transform;
		Play.Lines("start");
		Assert.False(Play.Find("canvas").activeSelf);
		Assert.False(Play.Find("text").activeSelf);
		Assert.True(Play.Find("fade").activeSelf);
		Play.Lines("wait 2");
		// Two seconds in, the camera has moved below height 10 and the fade is showing.
		Assert.True(camera.position.y < 10);
		Assert.True(Play.Get<Image>("fade").color.a > 0);
		while (Play.Scene == "entrance")
			Engine.Step();
		Assert.Equal("Loading", Play.Scene);
		Engine.Step();
		var messages = new List<string>();
		// Each status text is recorded once, when it changes; the cap of four ends the loop if
		// Loading never ends, and exactly three are expected.
		while (Play.Scene == "Loading" && messages.Count < 4)
		{
			var text = Play.Get<Text>("status").text;
			if (messages.Count == 0 || messages[^1] != text)
				messages.Add(text);
			Engine.Step();
		}
		Assert.Equal(new[] { "Grafikler Yükleniyor...", "Yapay Zeka Hazırlanıyor...", "Oyun Sahnesi Düzenleniyor..." }, messages);
		Assert.Equal("playScene", Play.Scene);
	}

	[Fact]
	public void QuitEndsTheProgram()
	{
		Play.Open();
		Play.Lines("quit");
		Assert.True(Engine.quit);
	}

	[Theory]
	[InlineData("menu", "entrance")]
	[InlineData("settings", "settings")]
	[InlineData("single", "__EditModeScene3")]
	[InlineData("online", "lobby")]
	[InlineData("history", "history")]
	[InlineData("howto", "howToPlay")]
	public void MenuButtonsLoadTheirScenes(string button, string scene)
	{
		Play.Open("playScene");
		Play.Lines(button);
		Assert.Equal(scene, Play.Scene);
	}

	[Fact]
	public void NameDialogStoresANonEmptyNameAndReopensWithIt()
	{
		Play.Open("playScene");
		var dialog = Play.Find("nameDialog");
		Assert.True(dialog.activeSelf);
		Assert.StartsWith("Oyuncu", Play.Get<InputField>("nameField").text);
		// "type" with no name types an empty one, which "ok" refuses: the dialog stays open and
		// nothing is stored.
		Play.Lines("type", "ok");
		Assert.True(dialog.activeSelf);
		Assert.False(PlayerPrefs.HasKey("playerName"));
		Play.Lines("type Ali", "ok");
		Assert.False(dialog.activeSelf);
		Assert.Equal("Ali", PlayerPrefs.GetString("playerName"));
		// Text typed without "ok" is dropped, so reopening with "name" shows the stored name.
		Play.Lines("type Veli", "name");
		Assert.True(dialog.activeSelf);
		Assert.Equal("Ali", Play.Get<InputField>("nameField").text);
	}

	[Fact]
	public void TheTurnerTurnsAndLCopiesTheBallTwoUnitsRight()
	{
		Play.Open("playScene");
		var turner = Play.Find("turner").transform;
		var before = turner.rotation;
		Play.Lines("wait 1", "key L");
		Assert.NotEqual(before, turner.rotation);
		var copy = Play.Find("ball(Clone)").transform;
		// The copy's position is checked to three decimals, at x 2 and y 1.
		Assert.Equal(2f, copy.position.x, 3);
		Assert.Equal(1f, copy.position.y, 3);
	}

	[Fact]
	public void LoaderWithAGameManagerLoadsSceneOne()
	{
		Play.Open("_Loader");
		Assert.Equal("playScene", Play.Scene);
		Assert.StartsWith("Oyuncu", Play.Get<InputField>("nameField").text);
	}
}
