using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Drives the start program as a player would: a fresh run, a scene, typed lines.
static class Play
{
	public static void Open(string scene = null)
	{
		Engine.Reset();
		Program.Start(scene);
	}

	public static void Lines(params string[] lines)
	{
		foreach (var line in lines)
			Program.Do(line);
	}

	public static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);

	public static T Get<T>(string name) where T : class => Find(name).GetComponent<T>();

	public static string Scene => Application.loadedLevelName;
}
