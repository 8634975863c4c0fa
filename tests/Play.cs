using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the example's host: the engine as at launch, the scene loaded; Do feeds
/// it typed lines.
/// </summary>
public abstract class Play
{
	protected Play(int scene)
	{
		Host.Reset();
		Scenes.Register();
		Host.Load(scene);
	}

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines) { Program.Run(line); }
	}

	protected static GameObject Find(string name) { return Program.Find(name); }
	protected static string Text(string name) { return Find(name).GetComponent<Text>().text; }
	protected static int Count(string name) { return Host.All().Count(g => g.name == name); }

	protected static string Output(Action run)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { run(); } finally { Console.SetOut(console); }
		return output.ToString();
	}
}
