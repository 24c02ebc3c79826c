/*
 * Rebuilds each test's world. The constructor resets the engine, the static window list and the
 * global flags, sends the console into output and builds a new Scene. This shared static state is
 * why parallel test runs are turned off. Click hits a control found by Drawn, then runs one frame.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs the example's scene from an empty engine, with the console captured.
public class SceneTest
{
	protected const float FrameTime = 1f / 30f;

	protected StringWriter output = new StringWriter();
	protected Scene scene;

	public SceneTest()
	{
		Engine.Reset();
		kWindowManager.windows = new kCustomWindow[0];
		kGlobals.fullScreen = false;
		kGlobals.sceneStarted = false;
		Console.SetOut(output);
		scene = new Scene();
	}

	protected void Wait(float seconds)
	{
		// Waits run whole frames: Wait(0.1f) runs 3 and Wait(11.1f) runs 333.
		for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
			Engine.Frame(FrameTime);
	}

	protected DrawnControl Drawn(string text)
	{
		return Engine.screen.Find(control => control.text == text);
	}

	protected void Click(DrawnControl control)
	{
		Engine.Click(control.rect.x + 1, control.rect.y + 1);
		Engine.Frame(FrameTime);
	}
}
