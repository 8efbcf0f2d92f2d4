// The scenes of the build, made in code as the engine would load them from scene files: objects,
// inspector values and the buttons that the typed lines press.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	public static readonly Dictionary<string, Action<float>> buttons = new Dictionary<string, Action<float>>();
	public static InputField input;
	static bool registered;

	public static void Register()
	{
		if (registered)
			return;
		registered = true;
		SceneManager.Add("entrance", Entrance);
		SceneManager.Add("playScene", PlayScene);
		SceneManager.Add("__EditModeScene3", null);
		SceneManager.Add("settings", null);
		SceneManager.Add("Loading", Loading);
		SceneManager.Add("lobby", null);
		SceneManager.Add("OnlineScene", null);
		SceneManager.Add("_Loader", Loader);
		SceneManager.Add("history", null);
		SceneManager.Add("howToPlay", null);
		SceneManager.Add("classic", null);
	}

	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, bool active = true)
	{
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		o.transform.parent = parent?.transform;
		o.SetActive(active);
		return o;
	}

	static Text Label(string name, string text = "", GameObject parent = null)
	{
		var label = Make(name, parent: parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static void Button(string name, Action<float> press) => buttons[name] = press;

	static void Clear()
	{
		buttons.Clear();
		input = null;
	}

	static void Entrance()
	{
		Clear();
		var entrance = Make("Camera", 0, 10, -10).AddComponent<Entrance>();
		entrance.targetPosition = Make("targetPosition", 0, 5, -4).transform;
		entrance.moveSpeed = 1.5f;
		entrance.canvas = Make("canvas");
		entrance.text = Make("text");
		entrance.text.AddComponent<TextMesh>().text = "MANGALA";
		entrance.mangalaTable = Make("table");
		entrance.mangalaTable.AddComponent<Animation>().AddClip("Open", 1f);
		entrance.image = Make("fade", active: false).AddComponent<Image>();
		Button("start", _ => entrance.Button());
		Button("settings", _ => entrance.Settings());
		Button("quit", _ => entrance.quit());
	}

	static void Loading()
	{
		Clear();
		var rotate = Make("spinner").AddComponent<Rotate>();
		rotate.txt = Label("status");
		rotate.speed = 90;
		rotate.levelName = "playScene";
	}

	static void PlayScene()
	{
		Clear();
		var menu = Make("menu");
		var gezinti = menu.AddComponent<Gezinti>();
		gezinti.menu = "entrance";
		gezinti.Settings = "settings";
		gezinti.history = "history";
		gezinti.howToPlay = "howToPlay";
		gezinti.onlineScene = "lobby";
		var name = menu.AddComponent<Name>();
		name.nameDialog = Make("nameDialog");
		input = name.inputField = Make("nameField", parent: name.nameDialog).AddComponent<InputField>();
		var spawner = Make("spawner", 0, 1, 0).AddComponent<Spawner>();
		spawner.spawner = spawner.gameObject;
		spawner.turner = Make("turner", 0, 1, 0);
		spawner.speed = 45;
		spawner.ballPrefab = Make("ball", 0, 1, 0).transform;
		Button("single", _ => gezinti.SinglePlayer());
		Button("online", _ => gezinti.Online());
		Button("settings", _ => gezinti.back());
		Button("history", _ => gezinti.historys());
		Button("howto", _ => gezinti.HowPlay());
		Button("menu", _ => gezinti.backtoMenu());
		Button("ok", _ => name.Ok());
		Button("name", _ => name.showDialog());
	}

	static void Loader()
	{
		Clear();
		Make("GameManager").AddComponent<GameManager>();
		Make("_Loader").AddComponent<_Loader>();
	}
}
