// The example: does the host's part that Unity plays for the scripts. It registers the scenes
// built in code (Scenes.cs), loads the main menu, and runs frames of the stand-in's loop from the
// lines typed on standard input, until Exit or the end of input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Game;

public static class Program
{
	public const float FrameLength = 0.02f;

	public static void Main()
	{
		Scenes.Register();
		Host.Load(0);
		string line;
		while (Host.Running && (line = Console.ReadLine()) != null)
		{
			try { Run(line); }
			catch (Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message); }
		}
	}

	/// <summary>
	/// One typed line: the host's input, then the frames that it runs.
	/// </summary>
	public static void Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : "";
		int frames = 1;
		Action input = null;
		switch (words[0])
		{
			case "click": GameObject button = Find(rest); input = () => Host.Click(button); break;
			case "key": Host.Down.Add(Enum.Parse<KeyCode>(rest)); break;
			case "hold": Host.Held.Add(Enum.Parse<KeyCode>(rest)); Host.Down.Add(Enum.Parse<KeyCode>(rest)); break;
			case "release": Host.Held.Remove(Enum.Parse<KeyCode>(rest)); break;
			case "hover": input = Event(rest, "OnMouseEnter", null); break;
			case "unhover": input = Event(rest, "OnMouseExit", null); break;
			case "enter": input = Event(rest, "OnTriggerEnter", Find("Player").GetComponent<Collider>()); break;
			case "leave": input = Event(rest, "OnTriggerExit", Find("Player").GetComponent<Collider>()); break;
			case "wait": frames = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / FrameLength); break;
			case "send": Send(rest); break;
			case "pref":
				string[] pref = rest.Split(' ');
				if (pref[1].Contains('.')) { PlayerPrefs.SetFloat(pref[0], float.Parse(pref[1], CultureInfo.InvariantCulture)); }
				else { PlayerPrefs.SetInt(pref[0], int.Parse(pref[1])); }
				break;
			case "show": Show(rest); return;
			default: Console.WriteLine("Commands: click, key, hold, release, hover, unhover, enter, leave, wait, send, pref, show"); return;
		}
		for (int i = 0; i < frames && Host.Running; i++) { Host.Frame(FrameLength, i == 0 ? input : null); }
	}

	/// <summary>
	/// A mouse or trigger event that the host sends to an object during the frame.
	/// </summary>
	static Action Event(string name, string method, object value)
	{
		GameObject target = Find(name);
		return () => target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// An object by name, active ones first; "Parent/N" is the parent's Nth child, as the
	/// inventory's icons, which share one name.
	/// </summary>
	public static GameObject Find(string name)
	{
		int slash = name.LastIndexOf('/');
		if (slash > 0) { return Find(name.Substring(0, slash)).transform.GetChild(int.Parse(name.Substring(slash + 1))).gameObject; }
		return Host.All().OrderBy(g => !g.activeInHierarchy).FirstOrDefault(g => g.name == name)
			?? throw new ArgumentException("No object named " + name);
	}

	/// <summary>
	/// "NAME: MESSAGE [ARG]": a plain SendMessage, as the rest of the game would send it. ARG is a
	/// number, an Objective written "name|description", an object's name, or else a string.
	/// </summary>
	static void Send(string text)
	{
		string[] parts = text.Split(": ", 2);
		string[] message = parts[1].Split(' ', 2);
		if (message.Length == 1) { Find(parts[0]).SendMessage(message[0]); return; }
		string arg = message[1];
		string[] objective = arg.Split('|');
		object value = int.TryParse(arg, out int number) ? number
			: objective.Length == 2 ? new Objective(objective[0], objective[1])
			: Host.All().FirstOrDefault(g => g.name == arg) ?? (object)arg;
		Find(parts[0]).SendMessage(message[0], value);
	}

	static void Show(string name)
	{
		if (name != "")
		{
			GameObject go = Find(name);
			Transform t = go.transform;
			Console.WriteLine(go.name + ": active " + go.activeInHierarchy + ", position " + t.position + ", scale " + t.localScale + ", rotation " + t.eulerAngles
				+ (t is RectTransform r ? ", size " + r.sizeDelta : "") + (go.GetComponent<Text>() is Text text ? ", color " + text.color : ""));
			return;
		}
		Console.WriteLine("scene " + Application.loadedLevel);
		foreach (GameObject go in Host.All().Where(g => g.activeInHierarchy && g.GetComponent<Text>() != null))
		{
			Console.WriteLine(go.name + ": " + go.GetComponent<Text>().text.Replace("\n", " / "));
		}
		if (GameObject.Find("Player")?.GetComponent<game_inventory>() is game_inventory inventory)
		{
			Console.WriteLine("inventory: " + string.Join(", ", inventory.ObjectsInInventory.Select(o => o.Name)));
		}
	}
}
