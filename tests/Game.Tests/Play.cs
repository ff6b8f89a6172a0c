using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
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
		Board(ClosedPort());
		Scenes.Register();
	}

	/// <summary>Points the game's HttpClient at a board server on this machine, as http_proxy does.</summary>
	public static void Board(int port)
	{
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
	}

	static int ClosedPort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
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

	/// <summary>Runs frames until the condition holds, at most the given seconds.</summary>
	public Play Until(Func<bool> done, float seconds = 20)
	{
		for (int i = 0; i < seconds / Time.step && !done(); i++) Engine.Frame();
		Assert.True(done());
		return this;
	}

	/// <summary>Goes from versus to the solo scene and runs up to the frame where play goes active.</summary>
	public Play Solo()
	{
		Load("versus").Do("wait 0.02\nbutton mainGameVersus.GoToSolo\nwait 2.02");
		return Until(() => Get<mainGameSolo>().fPartidaActiva);
	}

	/// <summary>Loads versus and runs frames up to the one where the match goes active.</summary>
	public Play Match()
	{
		Load("versus").Do("wait 0.02\nbutton mainGameVersus.InitGame");
		return Until(() => Get<mainGameVersus>().fPartidaActiva);
	}
}
