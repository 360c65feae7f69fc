using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the scene as the program does, in a save folder of its own, and reads what the
/// stand-ins printed.
/// </summary>
public abstract class SceneTest : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	protected readonly string save = Path.Combine(Path.GetTempPath(), "horse-test-" + Guid.NewGuid());

	protected SceneTest()
	{
		Console.SetOut(output);
	}

	protected void Start()
	{
		Game.Start(save);
		Engine.Frame(Game.FrameTime);
	}

	protected void Run(params string[] lines)
	{
		foreach (string line in lines) Game.Run(line);
	}

	/// <summary>
	/// What was printed since the last call.
	/// </summary>
	protected string Printed()
	{
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		Assert.DoesNotContain("[exception]", text);
		return text;
	}

	protected static GameController Controller { get { return GameController.instance; } }

	public void Dispose()
	{
		Engine.Reset();
		Console.SetOut(console);
		if (Directory.Exists(save)) Directory.Delete(save, true);
	}
}
