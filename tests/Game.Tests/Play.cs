using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using InControl;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the host does: a fresh engine and PlayerPrefs file per test, scenes loaded
/// through the host's table, commands given in the host's own words.
/// </summary>
public class Play
{
	public readonly List<string> lines = new List<string>();

	public Play(int seed = 1)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"));
		Engine.Clear();
		Engine.errors.Clear();
		Engine.now = 0;
		Engine.quit = false;
		Engine.pendingScene = null;
		Time.timeScale = 1;
		UnityEngine.Random.rng = new System.Random(seed);
		InputManager.Devices.Clear();
		sharedGameData.fMute = false;
		sharedGameData.cScore = sharedGameData.iS = sharedGameData.iA = 0;
		sharedGameData.fSkinAvailable = sharedGameData.fAcceAvailable = true;
		Engine.print = lines.Add;
		Scenes.Register();
	}

	public Play Load(string scene)
	{
		Engine.LoadScene(scene);
		return this;
	}

	/// <summary>One or more host commands, one a line.</summary>
	public Play Do(string commands)
	{
		foreach (string c in commands.Split('\n').Select(c => c.Trim()).Where(c => c != "")) Program.Run(c);
		return this;
	}

	public static GameObject Find(string name)
	{
		return Engine.SceneObjects().FirstOrDefault(o => o.name == name && !o.placeholder);
	}

	public static GameObject[] All(string name)
	{
		return Engine.SceneObjects().Where(o => o.name == name).ToArray();
	}

	public static T Get<T>() where T : Component
	{
		return Engine.SceneObjects().SelectMany(o => o.components).OfType<T>().First();
	}

	public bool Printed(string line) { return lines.Contains(line); }

	/// <summary>Loads versus and runs frames up to the one where the match goes active.</summary>
	public Play Match()
	{
		Load("versus").Do("wait 0.02\nbutton mainGameVersus.InitGame");
		for (int i = 0; i < 1000 && !Get<mainGameVersus>().fPartidaActiva; i++) Engine.Frame();
		Assert.True(Get<mainGameVersus>().fPartidaActiva);
		return this;
	}
}
