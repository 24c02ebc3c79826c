// Stand-in of Unity's time, screen, application, log, input and script attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	public static class Application
	{
		public static bool isPlaying = true;
		public static string dataPath;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
		/// <summary>
		/// A null context throws here; Unity logs the message anyway.
		/// </summary>
		public static void LogError(object message, Object context) => Console.WriteLine("Error: " + message + " (" + context.name + ")");
	}

	public struct Touch
	{
		public Vector2 position;
	}

	// Screen space, y up.
	public static class Input
	{
		internal static List<Touch> touches = new List<Touch>();
		internal static Vector2 mouseDelta;

		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount => touches.Count;

		public static Touch GetTouch(int index) => touches[index];

		/// <summary>
		/// Other axes give 0; Unity reads the project's axes and throws on unknown names.
		/// </summary>
		public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseDelta.x : axisName == "Mouse Y" ? mouseDelta.y : 0f;
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class HideInInspector : Attribute
	{
	}
}
