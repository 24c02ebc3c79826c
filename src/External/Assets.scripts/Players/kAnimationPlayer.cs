/*
 * Plays one chosen entry of a list of animation items, keeping that item's Animation components
 * and AudioSources on one shared time value. Choosing an item (on enable, or when Update sees
 * animationIndex change) resets it, works out the playable length from its longest animation and
 * starts loading its external audio. Update then waits until that audio is complete, or until
 * forcePlay is set, before it autoplays or pauses. The IMGUI Content pass draws the button, time
 * labels and slider, and pushes any time change to animations and sounds, where sound time is
 * animation time divided by item speed. Event handlers for hints, the draw tool, focus, language
 * and external loads pause, resume or reload the item.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
[AddComponentMenu("Teltatix Assets NG/Players/AnimationPlayer")]
public class kAnimationPlayer : kPlayer
{
	/// <summary>
	/// When false, OnHintShow and OnHintHide leave playback alone.
	/// </summary>
	public bool pausableByHint = true;

	/// <summary>
	/// Index into animationList; Update compares it with lastAnimationIndex, so a new value set at
	/// runtime switches items on the next frame.
	/// </summary>
	public int animationIndex;

	public AnimationListItem[] animationList = new AnimationListItem[1];

	/// <summary>
	/// Null until SetCurrentItem picks a valid entry; SetAnimationsSpeed, EnableAnimations and
	/// PlayWithoutNarration assume an item is set.
	/// </summary>
	protected AnimationListItem currentItem;

	/// <summary>
	/// Set once per item when all external audio is complete or forcePlay is set; gates the
	/// start-up block in Update and the live controls in Content.
	/// </summary>
	protected bool externalsCompleted;

	protected int lastAnimationIndex;

	/// <summary>
	/// Marks a pause made by OnHintShow so that OnHintHide resumes only that pause; Play, Pause,
	/// ResetPlayer and item changes clear it.
	/// </summary>
	protected bool pausedByHint;

	protected bool pausedByDrawTool;

	/// <summary>
	/// Set in Content when the slider value differs from the animation clock; SetSoundsTime
	/// consumes it to schedule a delayed sound resync.
	/// </summary>
	protected bool sliderThumbMoved;

	/// <summary>
	/// Chooses between a full ResetPlayer and a sound-only reset in OnDisable.
	/// </summary>
	protected bool resetPlayerOnDisable = true;

	protected bool isDragging;

	/// <summary>
	/// Set by PlayWithoutNarration so that Update treats unfinished external audio as complete;
	/// cleared once start-up runs.
	/// </summary>
	protected bool forcePlay;

	/// <summary>
	/// On when the player is opened from a NarrAnim control button outside full screen; hiding then
	/// enters app full screen and showing leaves it.
	/// </summary>
	protected bool fullScreenMode;

	/// <summary>
	/// Lower bound applied to uptime while fullScreenMode is on.
	/// </summary>
	protected float animPlayerUptime = 4f;

	public override void Awake()
	{
		// Synced first so that Update sees no index change and does not reselect the item chosen
		// in OnEnable.
		lastAnimationIndex = animationIndex;
		ResetPlayer();
		base.Awake();
	}

	public override void Update()
	{
		// In fullScreenMode any mouse movement restarts the hide timer and, if the app is full
		// screen, Show leaves it; skipped during draw-tool mode, screenshots and VR.
		if (fullScreenMode && (Input.GetAxis("Mouse X") != 0f || Input.GetAxis("Mouse Y") != 0f) && !k.drawTool.GetQueuedDrawMode() && !k.drawTool.IsTakingScreenshot() && !kGlobals.vr)
		{
			ResetUptimeTimer();
			if (kGlobals.fullScreen)
			{
				Show();
			}
		}
		// For each sound whose ExternalAudio has no data for the current language, once the timer
		// started in LoadExternals passes 5 seconds, ending the timer makes the loading dialog
		// appear only once.
		for (int i = 0; currentItem != null && i < currentItem.sounds.Length; i++)
		{
			if (!currentItem.sounds[i])
			{
				continue;
			}
			ExternalAudio externalAudio = (ExternalAudio)currentItem.sounds[i].gameObject.GetComponent(typeof(ExternalAudio));
			if ((bool)externalAudio && !externalAudio.GetLanguageData(kData.language.id).available && TimerUtil.Check("NarrAnimPlayer_" + kData.language.id + "_" + animationIndex + "_" + i) > 5f)
			{
				TimerUtil.End("NarrAnimPlayer_" + kData.language.id + "_" + animationIndex + "_" + i);
				k.windowDialogManager.ShowNarrationLoadingDialog(this);
			}
		}
		// Start-up for the current item runs each frame until externalsCompleted becomes true.
		if (!externalsCompleted && currentItem != null)
		{
			if (!AreExternalsCompleted())
			{
				externalsCompleted = forcePlay;
			}
			else
			{
				externalsCompleted = true;
			}
			if (externalsCompleted)
			{
				// Stretches playback to the narration: speed is player length over sound length,
				// e.g. a 10 s animation with a 20 s sound gives 0.5, so sound time (time / speed)
				// reaches 20 as the animation reaches 10. A zero-length clip gives 1.
				if (currentItem.adjustSpeedToLongestSound)
				{
					AudioSource longestSound = currentItem.GetLongestSound();
					if ((bool)longestSound)
					{
						float length = longestSound.clip.length;
						currentItem.speed = ((length > 0) ? (base.length / length) : 1f);
					}
				}
				if (currentItem.autoplay)
				{
					Play();
					if (k.windowDialogManager.GetWindowDialog(kConstants.WDIALOG_NARRATION_LOADING_WINDOW) != null)
					{
						((kCustomWindow)k.windowDialogManager.GetWindowDialog(kConstants.WDIALOG_NARRATION_LOADING_WINDOW)).Hide();
					}
				}
				else if (!IsPlaying())
				{
					SetState(PlayerState.Paused);
				}
				// Rewind runs after Play, so every start, autoplayed or not, begins at startTime.
				Rewind();
				forcePlay = false;
			}
			else if (state != PlayerState.Downloading)
			{
				// While waiting for audio, animations are frozen at the start and the state is
				// Downloading; the state check keeps this from repeating every frame.
				SetAnimationsSpeed(0f);
				Rewind();
				SetState(PlayerState.Downloading);
			}
		}
		if (lastAnimationIndex != animationIndex)
		{
			SetCurrentItem(animationIndex);
		}
		base.Update();
	}

	public override void ResetPlayer()
	{
		// Cancels any pending delayed sound resync scheduled by SetSoundsTimeInvoked.
		CancelInvoke();
		base.ResetPlayer();
		ResetListItems();
		pausedByHint = false;
	}

	public void SetResetPlayerOnDisable(object[] @params)
	{
		bool reset = Convert.ToBoolean(@params[0]);
		resetPlayerOnDisable = reset;
	}

	public override void SetTime(float _time)
	{
		// Times outside the item's startTime..endTime range are ignored.
		if (currentItem != null && _time >= currentItem.startTime && _time <= currentItem.endTime)
		{
			int i = 0;
			CancelInvoke();
			for (i = 0; i < currentItem.animations.Length; i++)
			{
				if ((bool)currentItem.animations[i] && (bool)currentItem.animations[i].clip)
				{
					currentItem.animations[i][currentItem.animations[i].clip.name].time = _time;
				}
			}
			for (i = 0; i < currentItem.sounds.Length; i++)
			{
				if ((bool)currentItem.sounds[i] && (bool)currentItem.sounds[i].clip)
				{
					// Sound time is animation time over speed, clamped to the clip length unless
					// the sound loops; e.g. time 12 at speed 2 gives 6.
					float soundTime = _time / currentItem.speed;
					currentItem.sounds[i].time = ((soundTime <= currentItem.sounds[i].clip.length || currentItem.sounds[i].loop) ? soundTime : currentItem.sounds[i].clip.length);
				}
			}
			base.SetTime(_time);
		}
	}

	public float GetRelativeTime()
	{
		float result = 0f;
		if (currentItem != null)
		{
			result = time - currentItem.startTime;
		}
		return result;
	}

	public bool HasItems()
	{
		return animationList.Length > 0;
	}

	public override void Show()
	{
		base.Show();
		if (fullScreenMode && kGlobals.fullScreen && !kGlobals.vr)
		{
			k.control.SetFullScreen(false);
		}
	}

	public override void Play()
	{
		int i = 0;
		if (currentItem != null)
		{
			bool hasSound = false;
			for (i = 0; i < currentItem.animations.Length; i++)
			{
				currentItem.animations[i].Play();
			}
			// An item already at or past its end restarts from startTime.
			if (time >= currentItem.startTime + length)
			{
				Rewind();
			}
			CancelInvoke();
			// Restores animation speed that Pause or the Downloading wait set to 0.
			SetAnimationsSpeed(currentItem.speed);
			for (i = 0; i < currentItem.sounds.Length; i++)
			{
				if ((bool)currentItem.sounds[i] && (bool)currentItem.sounds[i].clip)
				{
					currentItem.sounds[i].Play();
					hasSound = true;
				}
			}
			// UnmuteSound is called only if at least one sound with a clip was started.
			if (hasSound)
			{
				UnmuteSound();
			}
			pausedByHint = false;
			pausedByDrawTool = false;
			base.Play();
			k.events.DoAnimationPlayerPlay(currentItem);
		}
	}

	public override void Pause()
	{
		int i = 0;
		if (currentItem != null)
		{
			CancelInvoke();
			for (i = 0; i < currentItem.animations.Length; i++)
			{
				if ((bool)currentItem.animations[i] && (bool)currentItem.animations[i].clip)
				{
					// Animations are frozen by speed 0 rather than stopped, so their time stays
					// where the slider shows it.
					currentItem.animations[i][currentItem.animations[i].clip.name].speed = 0f;
				}
			}
			for (i = 0; i < currentItem.sounds.Length; i++)
			{
				if ((bool)currentItem.sounds[i] && (bool)currentItem.sounds[i].clip)
				{
					currentItem.sounds[i].Pause();
				}
			}
			pausedByHint = false;
			base.Pause();
			k.events.DoAnimationPlayerPause(currentItem);
		}
	}

	public void Rewind()
	{
		if (currentItem != null)
		{
			time = currentItem.startTime;
			lastTime = currentItem.startTime;
			SetAnimationsTime();
			// Immediate, so sounds jump to the start whatever the state.
			SetSoundsTime(true);
		}
	}

	public override void HideAndKeepEnabled()
	{
		// Hiding is skipped while the mouse or a touch is over the tool bar or control bar.
		if (!k.toolBar.IsMouseOverBar() && !k.toolBar.IsTouchOverBar() && !k.controlBar.IsMouseOverBar() && !k.controlBar.IsTouchOverBar())
		{
			base.HideAndKeepEnabled();
			if (fullScreenMode)
			{
				k.control.SetFullScreen(true);
			}
		}
	}

	public override void ResetVisibility()
	{
		base.ResetVisibility();
		if (fullScreenMode && !kGlobals.vr)
		{
			k.control.SetFullScreen(false);
		}
	}

	public void SetAnimationIndex(object[] @params)
	{
		// With no params the index is kept, but fullScreenMode is still worked out again.
		if (@params.Length > 0)
		{
			animationIndex = Convert.ToInt32(@params[0]);
		}
		if (!kGlobals.fullScreen && (bool)k.controlButtons && k.controlButtons.GetCurrentButton() != null && k.controlButtons.GetCurrentButton().style == ControlButtonStyle.NarrAnim)
		{
			fullScreenMode = true;
			// Keeps uptime at least animPlayerUptime while in this mode.
			uptime = Mathf.Clamp(uptime, animPlayerUptime, kConstants.VERY_LARGE_INT);
		}
		else
		{
			fullScreenMode = false;
		}
	}

	public void SetupLength()
	{
		SetLength(0f);
		if (currentItem != null)
		{
			Animation longestAnimation = currentItem.GetLongestAnimation();
			if ((bool)longestAnimation)
			{
				float animationLength = longestAnimation[longestAnimation.clip.name].length;
				// Any invalid range (negative start, end ≤ 0, start at or past the clip length,
				// end beyond it, start ≥ end) falls back to the whole clip: with an 8 s clip,
				// 2..10 becomes 0..8 and length 8, while 2..6 gives length 4.
				if (currentItem.startTime < 0 || currentItem.endTime <= 0 || currentItem.startTime >= animationLength || currentItem.endTime > animationLength || currentItem.startTime >= currentItem.endTime)
				{
					SetLength(animationLength);
					currentItem.startTime = 0;
					currentItem.endTime = animationLength;
				}
				else
				{
					SetLength(currentItem.endTime - currentItem.startTime);
				}
				currentItem.longestAnimation = longestAnimation;
			}
		}
		// Length stays 0 when there is no item or no longest animation.
		if (length == 0)
		{
			Debug.LogError(kLogMessages.ERR_ANIMATION_PLAYER_LENGTH, this);
		}
	}

	protected void SetCurrentItem(int itemIndex)
	{
		if (currentItem != null)
		{
			currentItem.ResetItem();
		}
		currentItem = null;
		externalsCompleted = false;
		pausedByHint = false;
		lastAnimationIndex = itemIndex;
		// SetupLength must run before LoadExternals and before Content, which needs length and
		// longestAnimation.
		if (HasItems() && itemIndex >= 0 && itemIndex < animationList.Length)
		{
			AnimationListItem animationListItem = animationList[animationIndex];
			currentItem = animationListItem;
			currentItem.ResetItem();
			SetupLength();
			LoadExternals();
			if (animationListItem == null || !animationListItem.HasAnimationAttached())
			{
				Debug.LogError(kLogMessages.ERR_ANIMATION_PLAYER_INVALID_ITEM, this);
			}
		}
		else
		{
			Debug.LogError(kLogMessages.ERR_ANIMATION_PLAYER_INVALID_INDEX, this);
		}
	}

	protected void ResetListItems()
	{
		for (int i = 0; i < animationList.Length; i++)
		{
			animationList[i].ResetItem();
		}
	}

	protected void ResetListItemSounds()
	{
		for (int i = 0; i < animationList.Length; i++)
		{
			animationList[i].ResetSounds();
		}
	}

	protected void SetAnimationsTime()
	{
		if (currentItem == null)
		{
			return;
		}
		for (int i = 0; i < currentItem.animations.Length; i++)
		{
			if ((bool)currentItem.animations[i] && (bool)currentItem.animations[i].clip)
			{
				currentItem.animations[i][currentItem.animations[i].clip.name].time = time;
			}
		}
	}

	public void SetAnimationsSpeed(float speed)
	{
		int i = 0;
		for (i = 0; i < currentItem.animations.Length; i++)
		{
			if ((bool)currentItem.animations[i] && (bool)currentItem.animations[i].clip)
			{
				currentItem.animations[i][currentItem.animations[i].clip.name].speed = speed;
			}
		}
	}

	protected void SetSoundsTime(bool immediate)
	{
		// Paused or immediate requests resync at once; while playing, only a moved slider
		// schedules a delayed resync, and otherwise sounds run on their own clocks.
		if (state == PlayerState.Paused || immediate)
		{
			SetSoundsTimeImmediate();
		}
		else if (state == PlayerState.Playing && isGUIChanged && sliderThumbMoved)
		{
			SetSoundsTimeInvoked();
			sliderThumbMoved = false;
		}
	}

	protected void SetSoundsTime()
	{
		SetSoundsTime(false);
	}

	protected void SetSoundsTimeInvoked()
	{
		if (currentItem == null || currentItem.sounds.Length <= 0)
		{
			return;
		}
		for (int i = 0; i < currentItem.sounds.Length; i++)
		{
			if ((bool)currentItem.sounds[i] && (bool)currentItem.sounds[i].clip)
			{
				currentItem.sounds[i].Pause();
			}
		}
		// Sounds pause while the slider moves. Near the start (time < 1) any pending resync is
		// replaced by one in 0.3 s; later a 1 s resync is scheduled only if none is pending, so a
		// drag ends in a single restart.
		if (time < 1f)
		{
			CancelInvoke();
			Invoke("SetSoundsTimeImmediate", 0.3f);
		}
		else if (!IsInvoking("SetSoundsTimeImmediate"))
		{
			Invoke("SetSoundsTimeImmediate", 1f);
		}
	}

	protected void SetSoundsTimeImmediate()
	{
		if (currentItem == null)
		{
			return;
		}
		for (int i = 0; i < currentItem.sounds.Length; i++)
		{
			if ((bool)currentItem.sounds[i] && (bool)currentItem.sounds[i].clip)
			{
				// Each sound is stopped, moved to time / speed (clamped like SetTime) and
				// restarted only if the player is playing.
				currentItem.sounds[i].Stop();
				float soundTime = time / currentItem.speed;
				currentItem.sounds[i].time = ((soundTime <= currentItem.sounds[i].clip.length || currentItem.sounds[i].loop) ? soundTime : currentItem.sounds[i].clip.length);
				if (state == PlayerState.Playing)
				{
					currentItem.sounds[i].Play();
				}
			}
		}
	}

	protected bool AreExternalsCompleted()
	{
		// Without a current item this is false; sounds without an ExternalAudio component never
		// block completion.
		bool result = true;
		if (currentItem != null)
		{
			for (int i = 0; i < currentItem.sounds.Length; i++)
			{
				if (!currentItem.sounds[i])
				{
					continue;
				}
				ExternalAudio externalAudio = (ExternalAudio)currentItem.sounds[i].gameObject.GetComponent(typeof(ExternalAudio));
				if ((bool)externalAudio && !externalAudio.IsCompleted())
				{
					result = false;
					break;
				}
			}
		}
		else
		{
			result = false;
		}
		return result;
	}

	protected void LoadExternals()
	{
		externalsCompleted = false;
		if (currentItem == null)
		{
			return;
		}
		for (int i = 0; i < currentItem.sounds.Length; i++)
		{
			if ((bool)currentItem.sounds[i])
			{
				ExternalAudio externalAudio = (ExternalAudio)currentItem.sounds[i].gameObject.GetComponent(typeof(ExternalAudio));
				if ((bool)externalAudio)
				{
					// Load gets this component's enabled flag; the timer starts only for audio not
					// yet loaded and feeds the loading-dialog check in Update.
					externalAudio.Load(enabled);
					if (!externalAudio.IsLoaded())
					{
						TimerUtil.Start("NarrAnimPlayer_" + kData.language.id + "_" + animationIndex + "_" + i);
					}
				}
			}
		}
	}

	protected override void Content(bool isRTL, Event @event)
	{
		base.Content(isRTL, @event);
		// Nothing is drawn until SetupLength has found a longest animation.
		if (currentItem != null && (bool)currentItem.longestAnimation)
		{
			if (externalsCompleted && (state == PlayerState.Playing || state == PlayerState.Paused))
			{
				// Clicks act only when the window is opaque and the scene has started.
				if (showButton && GUILayout.Button(string.Empty, GetCurrentButtonStyle(isRTL)) && IsOpaque() && kGlobals.sceneStarted)
				{
					DoButtonClick();
				}
				if (showLabel)
				{
					// Labels divide by speed, so they show narration time: length 10 at speed 0.5
					// shows 20.
					GUILayout.Label(FormatTime((time - currentItem.startTime) / currentItem.speed), "Player Label Time");
					GUILayout.Label("/", "Player Label Slash");
					GUILayout.Label(FormatTime(length / currentItem.speed), "Player Label Length");
				}
				// The longest animation's own clock drives time during playback.
				float animationTime = currentItem.longestAnimation[currentItem.longestAnimation.clip.name].time;
				float sliderTime = GUILayout.HorizontalSlider(animationTime, currentItem.startTime, currentItem.endTime, "Player Slider", "Player Slider Thumb");
				if (sliderTime != animationTime)
				{
					sliderThumbMoved = true;
				}
				// With no touches and no touch over the window dragging ends; any touch not over
				// the text hint counts as dragging.
				if (!IsTouchOverWindow() && Input.touchCount == 0)
				{
					isDragging = false;
				}
				else if (Input.touchCount > 0 && !k.textHint.IsTouchOverTextHint())
				{
					isDragging = true;
				}
				if (kGlobals.sceneStarted)
				{
					// The slider value wins only while opaque and dragging; otherwise time follows
					// the animation clock and lastTime matches it, so no resync follows.
					if (IsOpaque() && isDragging)
					{
						time = sliderTime;
					}
					else
					{
						time = animationTime;
						lastTime = animationTime;
					}
				}
				if (lastTime != time)
				{
					lastTime = time;
					SetAnimationsTime();
					SetSoundsTime();
					EnableAnimations();
				}
				// At the end, loop or autorewind jumps back to startTime; autorewind without loop
				// then pauses and resets visibility, and with neither the player pauses at the
				// end.
				if (state == PlayerState.Playing && time >= currentItem.startTime + length)
				{
					if (currentItem.loop || currentItem.autorewind)
					{
						time = currentItem.startTime;
						lastTime = currentItem.startTime;
						SetAnimationsTime();
						SetSoundsTime(true);
						if (currentItem.autorewind && !currentItem.loop)
						{
							Pause();
							ResetVisibility();
						}
					}
					else
					{
						Pause();
						ResetVisibility();
					}
				}
				// While paused at or past the end, Pause runs again on each GUI pass, keeping
				// animations at speed 0.
				if (state == PlayerState.Paused && time >= currentItem.startTime + length)
				{
					Pause();
				}
				// Stored so that the next SetSoundsTime call sees whether the GUI changed.
				isGUIChanged = GUI.changed;
				if (isGUIChanged)
				{
					ResetUptimeTimer();
				}
				return;
			}
			// Placeholder controls with zero values while audio is downloading or playback has not
			// started.
			GUILayout.Button(string.Empty, GetCurrentButtonStyle(isRTL));
			GUILayout.Label(FormatTime(0f), "Player Label Time");
			GUILayout.Label("/", "Player Label Slash");
			GUILayout.Label(FormatTime(0f), "Player Label Length");
			GUILayout.HorizontalSlider(0f, 0f, 0f, "Player Slider", GUIStyle.none);
		}
	}

	public void EnableAnimations()
	{
		int i = 0;
		// Reads animationList[animationIndex] directly; for each Animation whose default clip
		// state is disabled, enables that state and disables all others.
		for (i = 0; i < animationList[animationIndex].animations.Length; i++)
		{
			Animation animation = animationList[animationIndex].animations[i];
			if (animation[animation.clip.name].enabled)
			{
				continue;
			}
			foreach (AnimationState animationState in animation)
			{
				if (animationState.clip == animation.clip)
				{
					animationState.enabled = true;
				}
				else
				{
					animationState.enabled = false;
				}
			}
		}
	}

	protected override void DoButtonClick()
	{
		base.DoButtonClick();
		if (currentItem != null)
		{
			// The button toggles between Playing and Paused; other states are left as they are.
			if (state == PlayerState.Playing)
			{
				Pause();
			}
			else if (state == PlayerState.Paused)
			{
				Play();
			}
		}
		ResetUptimeTimer();
	}

	public override void PlayWithoutNarration()
	{
		int i = 0;
		// Update will then treat the externals as complete on its next start-up check.
		forcePlay = true;
		for (i = 0; i < currentItem.sounds.Length; i++)
		{
			if (!currentItem.sounds[i])
			{
				continue;
			}
			ExternalAudio externalAudio = (ExternalAudio)currentItem.sounds[i].GetComponent(typeof(ExternalAudio));
			// Sounds with no clip for the current language get a dummy clip as long as the item's
			// range, so playback timing still works without narration.
			if (externalAudio != null && externalAudio.GetLanguageData(kData.language.id).clip == null)
			{
				externalAudio.GetLanguageData(kData.language.id).CreateDummyClip(currentItem.endTime - currentItem.startTime);
				externalAudio.SetAudioClip(externalAudio.GetLanguageData(kData.language.id).clip);
			}
		}
	}

	public override void OnDisable()
	{
		// Without a full reset only sounds are reset, so animation positions stay as they were.
		if (resetPlayerOnDisable)
		{
			ResetPlayer();
		}
		else
		{
			ResetListItemSounds();
		}
		if (fullScreenMode && (bool)k.control && !kGlobals.vr)
		{
			k.control.SetFullScreen(false);
		}
		fullScreenMode = false;
		base.OnDisable();
	}

	public override void OnEnable()
	{
		base.OnEnable();
		// Enabling picks the current item again, which restarts the external loading and waiting.
		if (HasItems())
		{
			SetCurrentItem(animationIndex);
		}
		if (!kGlobals.fullScreen && (bool)k.controlButtons && k.controlButtons.GetCurrentButton() != null && k.controlButtons.GetCurrentButton().style == ControlButtonStyle.NarrAnim)
		{
			fullScreenMode = true;
			uptime = Mathf.Clamp(uptime, animPlayerUptime, kConstants.VERY_LARGE_INT);
		}
	}

	public void OnLanguageChanged(object[] @params)
	{
		int i = 0;
		if (enabled)
		{
			if (currentItem != null)
			{
				for (i = 0; i < currentItem.sounds.Length; i++)
				{
					if ((bool)currentItem.sounds[i])
					{
						// Clips are cleared so that SetCurrentItem loads them again for the new
						// language.
						currentItem.sounds[i].clip = null;
					}
				}
			}
			ResetPlayer();
			if (HasItems())
			{
				SetCurrentItem(animationIndex);
				ResetVisibility();
			}
		}
	}

	public void OnHintShow(object[] @params)
	{
		if (IsPlaying() && pausableByHint)
		{
			Pause();
			ResetVisibility();
			// Set after Pause, because Pause clears this flag.
			pausedByHint = true;
		}
	}

	public void OnHintHide(object[] @params)
	{
		if (IsPaused() && pausedByHint && pausableByHint)
		{
			Play();
			pausedByHint = false;
		}
	}

	public IEnumerator OnApplicationFocus(bool focusStatus)
	{
		// Runs as a coroutine and acts at the end of the current frame.
		yield return new WaitForEndOfFrame();
		if (focusStatus)
		{
			// On regaining focus, playback resumes only if it was playing when focus was lost.
			if (stateOnFocusLost == PlayerState.Playing)
			{
				Play();
			}
			yield break;
		}
		stateOnFocusLost = state;
		Pause();
		SetSoundsTimeImmediate();
	}

	public void OnLogoClick(object[] _params)
	{
		bool value = Convert.ToBoolean(_params[0]);
		// The first parameter turns fullScreenMode off when true and on when false.
		fullScreenMode = !value;
	}

	public void OnExternalLoaded(object[] _params)
	{
		int i = 0;
		int j = 0;
		// The URL is the second parameter; matching sounds have their loading timer ended, so the
		// loading dialog is not shown for them.
		string url = (string)_params[1];
		AudioSource audioSource = null;
		if (currentItem != null)
		{
			for (i = 0; i < currentItem.sounds.Length; i++)
			{
				audioSource = currentItem.sounds[i];
				if ((bool)audioSource && audioSource.gameObject.GetComponent(typeof(ExternalAudio)) != null && kUtils.StringsEqual(((ExternalAudio)audioSource.gameObject.GetComponent(typeof(ExternalAudio))).GetURL(), url))
				{
					TimerUtil.End("NarrAnimPlayer_" + kData.language.id + "_" + animationIndex + "_" + i);
				}
			}
			return;
		}
		// Without a current item, the sounds of every list item are matched instead.
		for (i = 0; i < animationList.Length; i++)
		{
			if (animationList[i] == null)
			{
				continue;
			}
			for (j = 0; j < animationList[i].sounds.Length; j++)
			{
				audioSource = animationList[i].sounds[j];
				if ((bool)audioSource && audioSource.gameObject.GetComponent(typeof(ExternalAudio)) != null && kUtils.StringsEqual(((ExternalAudio)audioSource.gameObject.GetComponent(typeof(ExternalAudio))).GetURL(), url))
				{
					TimerUtil.End("NarrAnimPlayer_" + kData.language.id + "_" + animationIndex + "_" + i);
				}
			}
		}
	}

	public void OnExternalLoadError(object[] _params)
	{
		int i = 0;
		int j = 0;
		// On a load failure the same timers are ended, so a failed load does not bring up the
		// loading dialog either.
		string url = (string)_params[1];
		AudioSource audioSource = null;
		if (currentItem != null)
		{
			for (i = 0; i < currentItem.sounds.Length; i++)
			{
				audioSource = currentItem.sounds[i];
				if ((bool)audioSource && audioSource.gameObject.GetComponent(typeof(ExternalAudio)) != null && kUtils.StringsEqual(((ExternalAudio)audioSource.gameObject.GetComponent(typeof(ExternalAudio))).GetURL(), url))
				{
					TimerUtil.End("NarrAnimPlayer_" + kData.language.id + "_" + animationIndex + "_" + i);
				}
			}
			return;
		}
		for (i = 0; i < animationList.Length; i++)
		{
			if (animationList[i] == null)
			{
				continue;
			}
			for (j = 0; j < animationList[i].sounds.Length; j++)
			{
				audioSource = animationList[i].sounds[j];
				if ((bool)audioSource && audioSource.gameObject.GetComponent(typeof(ExternalAudio)) != null && kUtils.StringsEqual(((ExternalAudio)audioSource.gameObject.GetComponent(typeof(ExternalAudio))).GetURL(), url))
				{
					TimerUtil.End("NarrAnimPlayer_" + kData.language.id + "_" + animationIndex + "_" + i);
				}
			}
		}
	}

	public void OnDrawToolPencilClick(object[] _params)
	{
		// Turning the pencil on pauses only a playing player and marks it; turning it off resumes
		// only when the pencil caused the pause, and Play clears the mark.
		if (Convert.ToBoolean(_params[0]))
		{
			if (state == PlayerState.Playing)
			{
				pausedByDrawTool = true;
				Pause();
			}
		}
		else if (pausedByDrawTool)
		{
			Play();
		}
	}
}
