using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps static state (the engine, GameManager), so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Opens the example's scenes and plays the player's actions as the example does.</summary>
static class Play
{
	public static void Open (int scene, int level = 2)
	{
		Console.SetOut (TextWriter.Null);
		Console.SetError (TextWriter.Null);
		Engine.Reset ();
		Scenes.Register ();
		GameManager.Instance.currentLevel = level;
		GameManager.Instance.LevelThreshold = 100;
		Engine.Load (scene);
		Engine.Step ();
	}

	/// <summary>Opens the scene of a level, without its zombie where that would end the level first.</summary>
	public static void Level (int level, bool zombie = true)
	{
		Open (level + 1, level);
		if (!zombie)
			UnityEngine.Object.Destroy (GameObject.Find ("Zombie"));
	}

	public static void Do (params string[] actions)
	{
		foreach (string action in actions)
			Assert.Equal ("", Program.Do (action));
	}

	public static GameObject Find (string name) { return GameObject.Find (name); }
	public static T Get<T> (string name) { return GameObject.Find (name).GetComponent<T> (); }

	/// <summary>What the play writes to standard error (the logs, the ad and URL stand-ins).</summary>
	public static string Errors (Action play)
	{
		var errors = new StringWriter ();
		Console.SetError (errors);
		play ();
		Console.SetError (TextWriter.Null);
		return errors.ToString ();
	}
}
