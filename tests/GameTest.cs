using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine, with the ad mediation and a level built as the example
// builds them, and reads the game's log; no frame has run yet.
public abstract class GameTest
{
	protected StringWriter log = new StringWriter();
	protected ConsoliAds ads;
	protected Level level;
	protected GameManager manager;

	protected GameTest()
	{
		Host.Reset();
		Console.SetOut(log);
		ads = Level.BuildAds();
		level = Level.Build();
		manager = GameManager.Instance;
	}

	// Starts the level and ends the intro, so that play can begin.
	protected void StartPlay()
	{
		Host.Frame();
		level.intro.skipText();
		level.controller.SendMessage("hideHelpScreen");
		Host.Run(1);
	}

	protected int Count(string line)
	{
		return log.ToString().Split(new string[] { line }, StringSplitOptions.None).Length - 1;
	}

	protected static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", got " + actual);
	}
}
