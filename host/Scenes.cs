// Stand-in for the engine's part that the project does not hold: the scene table, the prefabs and
// the sprite sheets the scripts load. Each scene holds only the objects whose scripts must run on
// load; everything the scripts only look up by name comes from the engine stand-in's placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	/// <summary>
	/// A prefab: an object kept out of the scene, with its script, its tag and its tagged children
	/// ("name:tag").
	/// </summary>
	static GameObject Prefab(string name, Type script, string tag, params string[] children)
	{
		GameObject o = Engine.Prefab(name, tag);
		if (script != null) o.AddComponent(script);
		foreach (string c in children)
		{
			string[] p = c.Split(':');
			new GameObject(p[0], o.transform).tag = p.Length > 1 ? p[1] : "Untagged";
		}
		return o;
	}

	/// <summary>
	/// Fills a script's inspector references by field name: prefabs from the table (or the given
	/// overrides), and a blank sprite for each sprite field.
	/// </summary>
	static void Wire(GameObject o, params (string field, object value)[] overrides)
	{
		foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>())
			foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				object v = overrides.FirstOrDefault(p => p.field == f.Name).value;
				if (v == null && prefabs.TryGetValue(f.Name, out GameObject prefab)) v = prefab;
				if (v != null) f.SetValue(b, v);
				else if (f.FieldType == typeof(Sprite)) f.SetValue(b, new Sprite { name = f.Name });
			}
	}

	static GameObject Add(string name, Type script, params (string field, object value)[] overrides)
	{
		var o = new GameObject(name);
		o.AddComponent(script);
		Wire(o, overrides);
		return o;
	}

	static Sprite[] Sheet(string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => new Sprite { name = name + "_" + i }).ToArray();
	}

	static bool registered;

	/// <summary>
	/// Registers the prefabs, the sprite sheets and the scene table with the engine stand-in.
	/// </summary>
	public static void Register()
	{
		if (registered) return;
		registered = true;
		foreach (string sheet in new[] { "comida", "comidaLocked", "bricks" }) Resources.sheets["sprites/" + sheet] = Sheet(sheet, 42);
		foreach (string sheet in new[] { "a", "aLocked" }) Resources.sheets["sprites/" + sheet] = Sheet(sheet, 29);

		// effects
		var effects = new (string field, string name, Type script, string tag)[]
		{
			("prefPuff", "puff", typeof(puff), "Untagged"), ("pSpark", "spark", typeof(sparks), "Untagged"),
			("pFlameSpark", "flameSparks", typeof(flameSparks), "Untagged"), ("prefBlood", "blood", typeof(ghost2), "Untagged"),
			("prefExplotion", "explosion", typeof(fireworkExplosion), "Untagged"), ("prefGhost", "ghost", typeof(ghost), "Untagged"),
			("ghostPref", "playerGhost", typeof(playerGhost), "Untagged"), ("pointsTextPref", "pointsText", typeof(pointsText), "Untagged"),
			("prefSplat", "splat", typeof(poopSplat), "Untagged"), ("pStrongParticles", "strongParticles", null, "Untagged"),
			("pFireParticles", "fireParticles", null, "Untagged"), ("heartAttractor1Pref", "heartAttractor1", null, "attractorP1"),
			("heartAttractor2Pref", "heartAttractor2", null, "attractorP2"),
		};
		foreach (var e in effects) prefabs[e.field] = Prefab(e.name, e.script, e.tag);
		prefabs["pPuff"] = prefabs["prefPuff"];
		prefabs["pBlood"] = prefabs["prefBlood"];
		prefabs["pExplotion"] = prefabs["Explosion"] = prefabs["prefExplotion"];

		// board pieces
		prefabs["brickPref"] = Prefab("brick", typeof(brick), "brick", "sprite");
		prefabs["bluePillPref"] = Prefab("bluePill", null, "bluePill");
		prefabs["chiliPref"] = Prefab("chili", typeof(chilli), "chili", "sprite");
		prefabs["heartPref"] = Prefab("heart", typeof(heart), "heart", "sprite");
		prefabs["bombPref"] = Prefab("bomb", null, "bomb");
		prefabs["giftBoxPref"] = Prefab("gift", typeof(giftBox), "gift", "sprite");
		prefabs["pPoop"] = Prefab("poop", typeof(poop), "poop");
		prefabs["bugGreenPref"] = Prefab("bugGreen", typeof(bugGreen), "bug", "body", "face");
		prefabs["bugBluePref"] = Prefab("bugBlue", typeof(bugBlue), "bug", "body", "face", "horn:horn");
		prefabs["bugRedPref"] = Prefab("bugRed", typeof(bugRed), "bug", "body", "face");
		prefabs["forkPref"] = Prefab("fork", typeof(fork), "fork", "tip:tip");
		prefabs["prefFirework"] = Prefab("firework", typeof(fireworkBall), "Untagged");
		var flamePlayer = Prefab("flamePlayer", typeof(flamePlayer), "flame");
		var flameBug = Prefab("flameBug", typeof(flameBug), "flame");

		// players
		foreach (var p in new[] { ("mainPlayerVs1", typeof(mainPlayerVs)), ("mainPlayerVs2", typeof(mainPlayerVs)), ("mainPlayerSolo", typeof(mainPlayerSolo)), ("mainPlayerLevel", typeof(mainPlayerLevel)) })
		{
			GameObject player = Prefab(p.Item1, p.Item2, "mainPlayer", "body:body", "boca:boca");
			// The mouth's collider starts off, as AbrirBoca leaves it; only a bite switches it on.
			player.transform.Find("boca").gameObject.AddComponent<BoxCollider2D>().enabled = false;
			Resources.assets["Prefabs/" + p.Item1] = player;
			prefabs[p.Item1] = player;
		}

		foreach (GameObject o in prefabs.Values.Distinct().ToList())
			Wire(o, ("prefFlame", o.CompareTag("bug") ? flameBug : flamePlayer));
		Wire(flamePlayer);
		Wire(flameBug);

		Engine.scenes["splash"] = () => Add("splash", typeof(splash));
		Engine.scenes["enterName"] = () => Add("enterName", typeof(enterName));
		Engine.scenes["versus"] = () =>
		{
			Walls();
			Add("mainGameVersus", typeof(mainGameVersus), Bar(1), Bar(2),
				("player1Pref", prefabs["mainPlayerVs1"]), ("player2Pref", prefabs["mainPlayerVs2"]),
				("cubeGrassMaterial", new[] { new Material { name = "grass" }, new Material { name = "grassVersus" } }));
		};
		Engine.scenes["solo"] = () =>
		{
			Walls();
			Add("mainGameSolo", typeof(mainGameSolo), Bar(1), Bar(2), ("player1Pref", prefabs["mainPlayerSolo"]), ("player2Pref", prefabs["mainPlayerSolo"]));
			for (int i = 1; i <= 3; i++) Add("row" + i, typeof(bonusRow)).tag = "row";
		};
		Engine.scenes["soloMenu"] = () => Add("soloMenu", typeof(soloMenu));
		Engine.scenes["map1"] = () =>
		{
			Add("map1", typeof(map1));
			for (int i = 1; i <= 10; i++) Add("level" + i, Type.GetType("mapLv" + i + ", Game"));
		};
		for (int n = 1; n <= 10; n++)
		{
			int level = n;
			// The story boards mark their enemies with code 4, which the level scene's bombPref spawns.
			Engine.scenes["level" + level] = () =>
			{
				Walls();
				Add("myLevel", typeof(myLevel)).GetComponent<myLevel>().currentLevel = level;
				Add("mainGameLevel", typeof(mainGameLevel), Bar(1), Bar(2), ("player1Pref", prefabs["mainPlayerLevel"]),
					("player2Pref", prefabs["mainPlayerLevel"]), ("bombPref", prefabs["bugGreenPref"]));
				Add("queen", typeof(levelQueen));
				new GameObject("tryagain-label").AddComponent<CanvasGroup>().alpha = 0;
			};
		}
	}

	/// <summary>
	/// The four walls just outside the 11 × 7 board, which stop dashes and turn bugs back.
	/// </summary>
	static void Walls()
	{
		foreach (Vector3 at in new[] { new Vector3(-1, 3, 0), new Vector3(11, 3, 0), new Vector3(5, -1, 0), new Vector3(5, 7, 0) })
			new GameObject("wall") { tag = "wall" }.transform.position = at;
	}

	/// <summary>
	/// The poop bars are scene images that the game scripts hold by reference.
	/// </summary>
	static (string, object) Bar(int n)
	{
		return ("poopBar" + n, new GameObject("poopBar" + n).AddComponent<Image>());
	}
}
