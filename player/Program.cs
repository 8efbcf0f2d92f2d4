// The start program: opens a scene, runs frames in game time, takes typed lines and prints what
// the scene shows (see README.md).
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	static string shown;

	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : null);
		Print();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit" && !Scenes.buttons.ContainsKey("quit"))
				break;
			Do(line);
			Print();
		}
	}

	// Opens scene 0, or the scene named, and runs its first frame, then Settle from no scene ("").
	public static void Start(string scene)
	{
		Scenes.Register();
		if (scene == null)
			SceneManager.LoadScene(0);
		else
			SceneManager.LoadScene(scene);
		Engine.Step();
		Settle("");
	}

	// One typed line: wait runs that much game time; anything else runs one frame after it.
	public static void Do(string line)
	{
		var scene = Application.loadedLevelName;
		var words = line.Trim().Split(' ', 2);
		var rest = words.Length > 1 ? words[1] : "";
		if (words[0] == "wait")
			Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
		else if (words[0] == "key")
			Input.Press(Enum.Parse<KeyCode>(rest));
		else if (words[0] == "type")
			Scenes.input.text = rest;
		else if (Scenes.buttons.TryGetValue(words[0], out var button))
		{
			try
			{
				button(rest == "" ? 0 : float.Parse(rest, CultureInfo.InvariantCulture));
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
			}
		}
		else
			Console.Error.WriteLine("no button " + words[0] + " here");
		if (words[0] != "wait")
			Engine.Step();
		Settle(scene);
	}

	// While the last frames loaded a scene, one more frame, so that the scene shown has started.
	static void Settle(string scene)
	{
		while (Application.loadedLevelName != scene)
		{
			scene = Application.loadedLevelName;
			Engine.Step();
		}
	}

	static void Print()
	{
		if (shown != Application.loadedLevelName)
			Console.WriteLine("[" + (shown = Application.loadedLevelName) + "]");
		foreach (var o in Engine.Objects)
		{
			if (!o.activeInHierarchy)
				continue;
			if (o.GetComponent<Text>() is Text text)
				Console.WriteLine(o.name + ": " + text.text);
			if (o.GetComponent<TextMesh>() is TextMesh mesh)
				Console.WriteLine(o.name + ": " + mesh.text);
			if (o.GetComponent<InputField>() is InputField field)
				Console.WriteLine(o.name + ": " + field.text);
			if (o.GetComponent<Toggle>() is Toggle toggle && toggle.isOn)
				Console.WriteLine(o.name + ": on");
		}
		Console.WriteLine();
	}
}
