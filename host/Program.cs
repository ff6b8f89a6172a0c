// The start: stands in for the engine's player. It loads "splash", then reads one command a line
// from standard input until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using InControl;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Engine.LoadScene("splash");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			try
			{
				if (line.Trim() != "") Run(line.Trim());
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("error " + (e.InnerException ?? e).Message);
			}
		}
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>
	/// Runs one command: wait, press, pad, click, button, type, trigger, collide, untrigger or show.
	/// </summary>
	public static void Run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w[0])
		{
			case "wait": Engine.RunSeconds(F(w[1])); break;
			case "press": Input.Press(w[1]); break;
			case "pad":
				int n = int.Parse(w[1]);
				while (InputManager.Devices.Count < n) InputManager.Devices.Add(new InputDevice());
				InputDevice d = InputManager.Devices[n - 1];
				d.DPadX.Value = F(w[2]); d.DPadY.Value = F(w[3]); d.Action1.Value = F(w[4]); d.Action3.Value = F(w[5]);
				break;
			case "click": Engine.SendAll(Resolve(w[1], null), "OnMouseDown"); break;
			case "button":
				string[] cm = w[1].Split('.');
				Component c = Engine.SceneObjects().SelectMany(o => o.components).First(x => x.GetType().Name == cm[0]);
				c.GetType().GetMethod(cm[1]).Invoke(c, null);
				break;
			case "type": GameObject.Find(w[1]).GetComponent<Text>().text = string.Join(" ", w.Skip(2)); break;
			case "trigger": Contact(w, "OnTriggerEnter2D"); break;
			case "untrigger": Contact(w, "OnTriggerExit2D"); break;
			case "collide": Contact(w, "OnCollisionEnter2D"); break;
			case "show": Show(Resolve(w[1], null)); break;
			default: Console.Error.WriteLine("unknown command " + w[0]); break;
		}
	}

	static void Contact(string[] w, string message)
	{
		GameObject a = Resolve(w[1], null);
		Engine.Contact(a, Resolve(w[2], a), message);
	}

	/// <summary>
	/// An object name or a child path such as "mainPlayerVs1(Clone)/boca". Where several objects
	/// share the name, the one nearest to the given object is taken.
	/// </summary>
	static GameObject Resolve(string path, GameObject near)
	{
		string[] parts = path.Split('/');
		var found = Engine.SceneObjects().Where(o => o.name == parts[0] && o.activeInHierarchy).ToList();
		if (found.Count == 0) throw new ArgumentException("no object " + parts[0]);
		GameObject g = near == null ? found[0] : found.OrderBy(o => Distance(o, near)).First();
		foreach (string p in parts.Skip(1)) g = g.transform.Find(p).gameObject;
		return g;
	}

	static float Distance(GameObject a, GameObject b)
	{
		Vector3 d = a.transform.position - b.transform.position;
		return d.x * d.x + d.y * d.y;
	}

	static void Show(GameObject o)
	{
		string s = "show " + o.name + " at " + o.transform.position + " tag " + o.tag + " active " + o.activeInHierarchy
			+ " components " + string.Join(",", o.components.Select(c => c.GetType().Name));
		if (o.components.OfType<Text>().FirstOrDefault() is Text t) s += " text \"" + t.text + "\"";
		if (o.components.OfType<TextMesh>().FirstOrDefault() is TextMesh m) s += " text \"" + m.text + "\"";
		if (o.components.OfType<Image>().FirstOrDefault() is Image i) s += " sprite " + i.sprite?.name + " fill " + i.fillAmount;
		if (o.components.OfType<SpriteRenderer>().FirstOrDefault() is SpriteRenderer r) s += " sprite " + r.sprite?.name;
		if (o.components.OfType<CanvasGroup>().FirstOrDefault() is CanvasGroup g) s += " alpha " + g.alpha;
		Engine.print(s);
	}
}
