/*
 * Reads commands from standard input one line at a time until input ends. A wait runs fixed
 * 1/30-second frames. A move, click or touch queues one pointer input and runs one frame. A send
 * calls a method on a named object, a focus changes focus, and a screen prints each control the
 * last frame drew.
 */
using System;
using System.Globalization;
using UnityEngine;

// The host: starts the scene, then runs it at 30 frames a second by the commands on standard input.
public static class Program
{
	const float FrameTime = 1f / 30f;

	public static void Main()
	{
		new Scene().Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			switch (words[0])
			{
				case "wait":
					// The bound is rounded, so wait 0.5 gives Math.Round(0.5 / (1/30)) = 15 frames
					// and wait 0.01 gives none.
					for (int i = 0; i < Math.Round(Number(words[1]) / FrameTime); i++)
						Engine.Frame(FrameTime);
					break;
				case "move":
					Engine.Move(Number(words[1]), Number(words[2]));
					Engine.Frame(FrameTime);
					break;
				case "click":
					Engine.Click(Number(words[1]), Number(words[2]));
					Engine.Frame(FrameTime);
					break;
				case "touch":
					Engine.Touch(Number(words[1]), Number(words[2]));
					Engine.Frame(FrameTime);
					break;
				case "send":
					GameObject.Find(words[1]).SendMessage(words[2], words[3..]);
					break;
				case "focus":
					Engine.Focus(bool.Parse(words[1]));
					break;
				case "screen":
					foreach (DrawnControl control in Engine.screen)
						Console.WriteLine(control);
					break;
				default:
					Console.WriteLine("Unknown command: " + line);
					break;
			}
		}
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same way under every system locale.
	/// </summary>
	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
}
