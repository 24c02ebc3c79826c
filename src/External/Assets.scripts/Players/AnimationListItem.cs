/*
 * Holds the animations and sounds of one player item, plus its playback options. It finds the
 * longest animation or sound by scanning its array and skipping null entries and entries with no
 * clip. ResetItem does not stop the animations: it sets each state's speed and time to 0, which
 * freezes it at the start, and then stops every sound.
 */
using System;
using UnityEngine;

// One item of a player: animations played together with their narration.
[Serializable]
public class AnimationListItem
{
	public Animation[] animations = new Animation[0];
	public AudioSource[] sounds = new AudioSource[0];
	public float speed = 1f;
	public bool autoplay = false;
	public bool loop = false;
	public bool autorewind = false;
	public bool adjustSpeedToLongestSound = false;
	public float startTime = 0f;
	public float endTime = 0f;

	[HideInInspector]
	public Animation longestAnimation;

	public Animation GetLongestAnimation()
	{
		Animation longest = null;
		foreach (Animation animation in animations)
		{
			// The comparison uses state lengths looked up by clip name. Because only a strictly
			// longer length wins, ties keep the earlier entry: lengths 10, 10 and 6 give the first
			// animation.
			if (animation && animation.clip && (!longest || animation[animation.clip.name].length > longest[longest.clip.name].length))
				longest = animation;
		}
		return longest;
	}

	public AudioSource GetLongestSound()
	{
		AudioSource longest = null;
		foreach (AudioSource sound in sounds)
		{
			if (sound && sound.clip && (!longest || sound.clip.length > longest.clip.length))
				longest = sound;
		}
		return longest;
	}

	// Stops the animations and the sounds at their start.
	public void ResetItem()
	{
		foreach (Animation animation in animations)
		{
			if (animation && animation.clip)
			{
				animation[animation.clip.name].speed = 0f;
				animation[animation.clip.name].time = 0f;
			}
		}
		ResetSounds();
	}

	public void ResetSounds()
	{
		foreach (AudioSource sound in sounds)
		{
			if (sound)
				sound.Stop();
		}
	}

	public bool HasAnimationAttached()
	{
		// This is true as soon as any entry is non-null and has a clip.
		return GetLongestAnimation() != null;
	}
}
