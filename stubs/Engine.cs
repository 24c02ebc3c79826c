// Stand-in of Unity's player loop: the host runs frames, queues input and reads what was drawn.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class DrawnControl
	{
		public string kind;
		public string text;
		public string style;
		public Rect rect;
		public float alpha;

		public override string ToString() => kind + " \"" + text + "\" [" + style + "] " + rect + (alpha < 1f ? " alpha " + alpha : "");
	}

	public static class Engine
	{
		internal static List<(MonoBehaviour owner, string methodName, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		static List<(Vector2 position, bool press, bool touch)> queued = new List<(Vector2, bool, bool)>();

		// What the last frame drew: each control with its text and screen rect.
		public static List<DrawnControl> screen = new List<DrawnControl>();

		// Pointer input for the next frame, at a GUI position (y down).
		public static void Move(float x, float y) => queued.Add((new Vector2(x, y), false, false));
		public static void Click(float x, float y) => queued.Add((new Vector2(x, y), true, false));
		public static void Touch(float x, float y) => queued.Add((new Vector2(x, y), true, true));

		public static void Focus(bool focusStatus)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
				if (Runs(behaviour))
					behaviour.Call("OnApplicationFocus", focusStatus);
		}

		public static void Frame(float dt)
		{
			Time.time += dt;
			Vector3 lastMousePosition = Input.mousePosition;
			Event.current = new Event();
			foreach ((Vector2 position, bool press, bool touch) in queued)
			{
				Input.mousePosition = new Vector3(position.x, Screen.height - position.y, 0f);
				Event.current.pointer = position;
				if (press)
					Event.current.type = EventType.MouseDown;
				if (touch)
					Input.touches.Add(new Touch { position = new Vector2(position.x, Screen.height - position.y) });
			}
			queued.Clear();
			Input.mouseDelta = new Vector2(Input.mousePosition.x - lastMousePosition.x, Input.mousePosition.y - lastMousePosition.y);

			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (!behaviour.started && Runs(behaviour))
				{
					behaviour.started = true;
					behaviour.Call("Start", null);
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours())
				if (behaviour.started && Runs(behaviour))
					behaviour.Call("Update", null);
			foreach ((MonoBehaviour owner, IEnumerator routine) coroutine in coroutines.ToArray())
			{
				// A coroutine whose object is inactive is only skipped here and resumes when the
				// object is reactivated. Unity instead stops all of an object's coroutines when
				// the object is deactivated.
				if (!coroutine.owner || !coroutine.owner.gameObject.activeSelf || (coroutine.routine.Current is WWW www && !www.isDone))
					continue;
				if (!coroutine.routine.MoveNext())
					coroutines.Remove(coroutine);
			}
			foreach ((MonoBehaviour owner, string methodName, float time) invoke in invokes.ToArray())
			{
				if (invoke.time <= Time.time && invokes.Remove(invoke))
					invoke.owner.Call(invoke.methodName, null);
			}
			foreach (GameObject gameObject in GameObject.all.ToArray())
			{
				foreach (Component component in gameObject.components)
				{
					if (component is Animation animation && animation.isPlaying)
					{
						foreach (AnimationState state in animation)
							if (state.enabled)
								state.time += state.speed * dt;
					}
					else if (component is AudioSource audio && audio.isPlaying && audio.clip)
					{
						audio.time += dt;
						if (audio.time >= audio.clip.length && audio.loop)
							audio.time -= audio.clip.length;
						else if (audio.time >= audio.clip.length)
							audio.Stop();
					}
				}
			}

			screen.Clear();
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (!Runs(behaviour))
					continue;
				GUI.Reset();
				// OnGUI runs once per frame with a single event here. Unity calls it several times
				// per frame, for layout, for repaint and for each input event.
				behaviour.Call("OnGUI", null);
			}
			Input.touches.Clear();
			Input.mouseDelta = new Vector2();
		}

		// Back to an empty scene at time 0, as at the start of a new run.
		public static void Reset()
		{
			foreach (GameObject gameObject in GameObject.all)
			{
				gameObject.destroyed = true;
				foreach (Component component in gameObject.components)
					component.destroyed = true;
			}
			GameObject.all.Clear();
			invokes.Clear();
			coroutines.Clear();
			queued.Clear();
			screen.Clear();
			Input.touches.Clear();
			Input.mousePosition = new Vector3();
			Time.time = 0f;
			Application.isPlaying = true;
			WWW.bytesPerSecond = 0f;
		}

		static bool Runs(MonoBehaviour behaviour) => behaviour && behaviour.enabled && behaviour.gameObject.activeSelf;

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject gameObject in GameObject.all.ToArray())
				foreach (Component component in gameObject.components.ToArray())
					if (component is MonoBehaviour behaviour && behaviour.awoken)
						yield return behaviour;
		}
	}
}
