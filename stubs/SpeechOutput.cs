// Stand-in of the speech output: prints what it is asked to say.
using System;

public static class SpeechOutput
{
	public static void Say(string text) => Console.WriteLine("Say: " + text);
}
