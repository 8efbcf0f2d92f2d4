using System.Linq;
using UnityEngine;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Drives the start program as a player would: a fresh run, a scene, typed lines.
static class Play
{
	// A fresh run; what is stored before it opens the scene.
	public static void Open(string scene = null, System.Action stored = null)
	{
		Engine.Reset();
		stored?.Invoke();
		Program.Start(scene);
	}

	public static void Lines(params string[] lines)
	{
		foreach (var line in lines)
			Program.Do(line);
	}

	// Runs frames until the condition holds, for at most a minute of game time.
	public static void Until(System.Func<bool> done)
	{
		for (int frame = 0; frame < 3000 && !done(); frame++)
			Engine.Step();
		Assert.True(done());
	}

	public static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);

	public static T Get<T>(string name) where T : class => Find(name).GetComponent<T>();

	public static string Scene => Application.loadedLevelName;
}
