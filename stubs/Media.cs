// Stand-in of Unity's animation, audio, textures and file loading (WWW, Resources); the frame
// (Engine.Frame) moves animation and audio time on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public float time;
		public float speed = 1f;
		public bool enabled;

		public float length => clip.length;
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		AnimationClip defaultClip;

		public bool isPlaying { get; private set; }

		// Setting the clip adds its state, as Unity does for the clip set in the editor.
		public AnimationClip clip
		{
			get => defaultClip;
			set
			{
				defaultClip = value;
				if (this[value.name] == null)
					states.Add(new AnimationState { clip = value });
			}
		}

		public AnimationState this[string name] => states.Find(state => state.clip.name == name);

		public void Play()
		{
			isPlaying = true;
			foreach (AnimationState state in states)
				state.enabled = state.clip == defaultClip;
		}

		public IEnumerator GetEnumerator() => states.GetEnumerator();
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.length = (float)lengthSamples / frequency;
			return clip;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float time;
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = clip;
		public void Pause() => isPlaying = false;

		public void Stop()
		{
			isPlaying = false;
			time = 0f;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Texture2D : Object
	{
		public int width, height;
	}

	public static class Resources
	{
		// A PNG under <dataPath>/Resources, its size read from the PNG header.
		public static Object Load(string path)
		{
			string file = Path.Combine(Application.dataPath, "Resources", path + ".png");
			if (!File.Exists(file))
				return null;
			byte[] bytes = File.ReadAllBytes(file);
			Texture2D texture = new Texture2D();
			texture.name = Path.GetFileName(path);
			texture.width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
			texture.height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
			return texture;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	// Reads file:// URLs; with a transfer rate set, a load takes its size over the rate in Time seconds.
	public class WWW
	{
		public static float bytesPerSecond;

		byte[] bytes;
		float doneTime;
		string url;

		public WWW(string url)
		{
			this.url = url;
			string path = new Uri(url).LocalPath;
			if (File.Exists(path))
				bytes = File.ReadAllBytes(path);
			doneTime = Time.time + (bytes != null && bytesPerSecond > 0f ? bytes.Length / bytesPerSecond : 0f);
		}

		public bool isDone => Time.time >= doneTime;

		public string error => bytes == null ? "Couldn't open file " + url : null;

		public string text => Encoding.UTF8.GetString(bytes);

		// A WAV clip: its length from the RIFF header's byte rate and data size.
		public AudioClip audioClip
		{
			get
			{
				int byteRate = 0;
				for (int chunk = 12; chunk + 8 <= bytes.Length; chunk += 8 + BitConverter.ToInt32(bytes, chunk + 4))
				{
					string id = Encoding.ASCII.GetString(bytes, chunk, 4);
					if (id == "fmt ")
						byteRate = BitConverter.ToInt32(bytes, chunk + 16);
					else if (id == "data")
						return AudioClip.Create(Path.GetFileName(url), BitConverter.ToInt32(bytes, chunk + 4), 1, byteRate, false);
				}
				return null;
			}
		}
	}
}
