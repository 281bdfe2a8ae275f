using System;
using System.IO;
using Headless;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine, the program's scenes registered, its own saved-settings
// file, a fixed random seed and the log captured.
public abstract class EngineTest : IDisposable
{
	protected readonly StringWriter log = new StringWriter();
	readonly string _prefs = Path.GetTempFileName();

	protected EngineTest()
	{
		Program.RegisterScenes();
		Host.Reset();
		Managers.Actions.Clear();
		Managers.Animator.Clear();
		Host.PrefsPath = _prefs;
		Host.Out = log;
		UnityEngine.Random.seed = 1;
		Game.levelToLoad = 0;
	}

	public void Dispose()
	{
		Host.Reset();
		Host.Out = null;
		File.Delete(_prefs);
	}

	// Runs the game from its opening scene to the main menu.
	protected void StartToMenu()
	{
		UnityEngine.Application.LoadLevel("Opening");
		Host.Run(5);
	}

	protected void Tap(string name)
	{
		Assert.True(Host.Tap(name), name + " not found");
		Host.Run(2 / 60f);
	}
}
