/*
 * Play, Pause and ResetPlayer only set the state; ResetPlayer also zeroes time and lastTime, and
 * SetTime sets both times. Subclasses override these virtual methods, along with
 * PlayWithoutNarration and DoButtonClick. The timed hiding makes the window transparent but leaves
 * it enabled. OnEnable or ResetVisibility restart the count, and an uptime of 0 turns the hiding
 * off.
 */
using UnityEngine;

public enum PlayerState
{
	Paused,
	Playing,
	Downloading
}

// The base of the players: a window with a state, a time and a length; while playing, it hides
// itself once uptime seconds pass with no ResetUptimeTimer.
public class kPlayer : kCustomWindow
{
	public bool showButton = true;
	public bool showLabel = true;

	[HideInInspector]
	public PlayerState state = PlayerState.Paused;
	[HideInInspector]
	public float time;
	[HideInInspector]
	public float length;

	protected float lastTime;
	protected bool isGUIChanged;
	protected PlayerState stateOnFocusLost = PlayerState.Paused;

	public override void Update()
	{
		// The IsOpaque check stops this from repeating: once the alpha is 0, nothing more happens
		// until ResetVisibility or Show restores it.
		if (IsPlaying() && uptime > 0 && IsOpaque() && Time.time - uptimeStart > uptime)
			HideAndKeepEnabled();
	}

	public void SetState(PlayerState _state)
	{
		state = _state;
	}

	public bool IsPlaying()
	{
		return state == PlayerState.Playing;
	}

	public bool IsPaused()
	{
		return state == PlayerState.Paused;
	}

	public void SetLength(float _length)
	{
		length = _length;
	}

	public virtual void Play()
	{
		SetState(PlayerState.Playing);
	}

	public virtual void Pause()
	{
		SetState(PlayerState.Paused);
	}

	public virtual void ResetPlayer()
	{
		SetState(PlayerState.Paused);
		time = 0f;
		lastTime = 0f;
	}

	public virtual void SetTime(float _time)
	{
		time = _time;
		lastTime = _time;
	}

	public virtual void PlayWithoutNarration()
	{
	}

	protected virtual void DoButtonClick()
	{
	}

	public void UnmuteSound()
	{
		AudioListener.volume = 1f;
	}

	public string FormatTime(float seconds)
	{
		int wholeSeconds = (int)seconds;
		// For example, 125.7 s truncates to 125 whole seconds and shows as 2:05.
		return wholeSeconds / 60 + ":" + (wholeSeconds % 60).ToString("00");
	}

	public GUIStyle GetCurrentButtonStyle(bool isRTL)
	{
		// Unity converts each string to a GUIStyle by looking that name up in the current GUI
		// skin.
		return IsPlaying() ? "Player Button Pause" : "Player Button Play";
	}
}
