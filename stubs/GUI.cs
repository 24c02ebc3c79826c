// Stand-in of Unity's immediate-mode GUI: controls are hit-tested against this frame's click and
// recorded with their text and screen rect (Engine.screen); GUILayout lays them out left to right.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType { MouseDown, Repaint }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum ScaleMode { StretchToFill, ScaleToFit }

	public class Event
	{
		public static Event current = new Event();
		public EventType type = EventType.Repaint;
		internal Vector2 pointer;

		public Vector2 mousePosition => new Vector2(pointer.x - GUI.group.origin.x, pointer.y - GUI.group.origin.y);
	}

	public class GUIContent
	{
		public string text;

		public GUIContent(string text)
		{
			this.text = text;
		}
	}

	public class RectOffset
	{
		public int left, right, top, bottom;

		public RectOffset(int left, int right, int top, int bottom)
		{
			this.left = left;
			this.right = right;
			this.top = top;
			this.bottom = bottom;
		}

		public int horizontal => left + right;
		public int vertical => top + bottom;
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		// Stand-in metrics: every character is this wide, every line this high.
		const float CharWidth = 8f;
		const float LineHeight = 16f;

		public static GUIStyle none = new GUIStyle();

		public string name = string.Empty;
		public float fixedWidth, fixedHeight;
		public RectOffset padding = new RectOffset(0, 0, 0, 0);
		public RectOffset margin = new RectOffset(0, 0, 0, 0);
		public TextAnchor alignment;
		public FontStyle fontStyle;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			fixedWidth = other.fixedWidth;
			fixedHeight = other.fixedHeight;
			padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
			margin = new RectOffset(other.margin.left, other.margin.right, other.margin.top, other.margin.bottom);
			alignment = other.alignment;
			fontStyle = other.fontStyle;
			normal.textColor = other.normal.textColor;
			hover.textColor = other.hover.textColor;
		}

		public static implicit operator GUIStyle(string str) => GUI.skin.GetStyle(str);

		public Vector2 CalcSize(GUIContent content) => new Vector2(
			fixedWidth > 0f ? fixedWidth : content.text.Length * CharWidth + padding.horizontal,
			fixedHeight > 0f ? fixedHeight : LineHeight + padding.vertical);

		public float CalcHeight(GUIContent content, float width)
		{
			if (fixedHeight > 0f)
				return fixedHeight;
			float lines = Mathf.Max(1f, (float)Math.Ceiling(content.text.Length * CharWidth / Mathf.Max(CharWidth, width - padding.horizontal)));
			return lines * LineHeight + padding.vertical;
		}
	}

	public class GUISkin
	{
		Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		public GUIStyle GetStyle(string styleName)
		{
			// A name the skin lacks gets a new style with 6-pixel side and 3-pixel top and bottom
			// padding, kept for later calls; Unity's skin only finds styles it defines.
			if (!styles.ContainsKey(styleName))
			{
				GUIStyle style = new GUIStyle();
				style.name = styleName;
				style.padding = new RectOffset(6, 6, 3, 3);
				styles[styleName] = style;
			}
			return styles[styleName];
		}
	}

	public static class GUI
	{
		internal class Group
		{
			public Vector2 origin;
			public float width;
			public float cursor;
		}

		static Stack<Group> groups = new Stack<Group>();

		public static GUISkin skin = new GUISkin();
		public static Color color = Color.white;
		public static bool changed;

		internal static Group group => groups.Peek();

		internal static void Reset()
		{
			color = Color.white;
			changed = false;
			groups.Clear();
			groups.Push(new Group { width = Screen.width });
		}

		public static void BeginGroup(Rect position) => groups.Push(new Group { origin = new Vector2(group.origin.x + position.x, group.origin.y + position.y), width = position.width });

		public static void EndGroup() => groups.Pop();

		internal static bool Pressed(Rect position) => Event.current.type == EventType.MouseDown && position.Contains(Event.current.mousePosition);

		internal static void Record(string kind, string text, GUIStyle style, Rect position)
		{
			Engine.screen.Add(new DrawnControl
			{
				kind = kind,
				text = text,
				style = style.name,
				rect = new Rect(group.origin.x + position.x, group.origin.y + position.y, position.width, position.height),
				alpha = color.a * style.normal.textColor.a
			});
		}

		// The next rect of GUILayout in the current group: a width of 0 takes the rest of the row.
		internal static Rect Layout(float width, float height)
		{
			Rect position = new Rect(group.cursor, 0f, width > 0f ? width : group.width - group.cursor, height);
			group.cursor += position.width;
			return position;
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("Button", text, style, position);
			// True on the mouse-down click itself, unlike Unity's button, which reports a click
			// when the mouse is released over it.
			if (Pressed(position))
				changed = true;
			return Pressed(position);
		}

		public static void Box(Rect position, string text, GUIStyle style) => Record("Box", text, style, position);

		public static void DrawTexture(Rect position, Texture2D image) => DrawTexture(position, image, ScaleMode.StretchToFill);

		/// <summary>
		/// scaleMode is ignored and only the texture's name and rect are recorded, unlike Unity,
		/// which draws the image scaled by it.
		/// </summary>
		public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode) => Record("Texture", image.name, GUIStyle.none, position);
	}

	public static class GUILayout
	{
		public static bool Button(string text, GUIStyle style)
		{
			Vector2 size = style.CalcSize(new GUIContent(text));
			return GUI.Button(GUI.Layout(size.x, size.y), text, style);
		}

		public static void Label(string text, GUIStyle style)
		{
			Vector2 size = style.CalcSize(new GUIContent(text));
			GUI.Record("Label", text, style, GUI.Layout(size.x, size.y));
		}

		// While pressed in it, the value under the pointer.
		public static float HorizontalSlider(float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			// The thumb style is unused and the width is slider.fixedWidth, so a slider without
			// one takes the rest of the row.
			Rect position = GUI.Layout(slider.fixedWidth, slider.CalcSize(new GUIContent(string.Empty)).y);
			if (GUI.Pressed(position))
			{
				float newValue = leftValue + (rightValue - leftValue) * (Event.current.mousePosition.x - position.x) / position.width;
				GUI.changed |= newValue != value;
				value = newValue;
			}
			GUI.Record("Slider", value.ToString("0.##"), slider, position);
			return value;
		}
	}
}
