using UnityEngine;
using Xunit;

public class AnimationPlayerTests : SceneTest
{
	AnimationListItem Item => scene.player.animationList[scene.player.animationIndex];
	/// <summary>
	/// The state is found under the default clip's name; the stub's Animation.clip setter added it.
	/// </summary>
	float AnimationTime => Item.animations[0][Item.animations[0].clip.name].time;

	void Send(string message, params object[] args)
	{
		// For example, Send("SetAnimationIndex", 1) delivers the array { 1 } as the single
		// argument.
		scene.playerObject.SendMessage(message, args);
	}

	void SelectNarrAnimButton()
	{
		// A NarrAnim current button is the case in which the later tests see the player switch to
		// full-screen mode.
		k.controlButtons.currentButton = new ControlButton();
		k.controlButtons.currentButton.style = ControlButtonStyle.NarrAnim;
	}

	[Fact]
	public void StartsAndPlaysItsItemWithTheNarration()
	{
		scene.Start();
		Wait(2);

		Assert.Equal(PlayerState.Playing, scene.player.state);
		Assert.Equal(10f, scene.player.length);
		// Sixty frames of 1/30 s give at most 2 s of animation time, and the narration must stay
		// within 0.05 s of it.
		Assert.InRange(AnimationTime, 1.8f, 2f);
		Assert.InRange(Item.sounds[0].time, AnimationTime - 0.05f, AnimationTime + 0.05f);
		Assert.NotNull(Drawn("0:01"));
		Assert.NotNull(Drawn("0:10"));
		Assert.DoesNotContain("Error", output.ToString());
	}

	[Fact]
	public void WaitsDownloadingForTheNarrationThenPausesWithoutAutoplay()
	{
		// With the load slowed, the player still waits in Downloading after 1 s, with the
		// animation held at 0.
		WWW.bytesPerSecond = 5000;
		scene.player.animationList[0].autoplay = false;
		scene.Start();
		Wait(1);
		Assert.Equal(PlayerState.Downloading, scene.player.state);
		Assert.Equal(0f, AnimationTime);

		Wait(3);
		// Once the narration has loaded, a player without autoplay stops in Paused, yet still
		// draws the 10 s length.
		Assert.Equal(PlayerState.Paused, scene.player.state);
		Assert.NotNull(Drawn("0:10"));
	}

	[Fact]
	public void FitsTheSpeedToTheLongestSound()
	{
		scene.player.animationList[0].animations[0].clip.length = 5;
		scene.player.animationList[0].adjustSpeedToLongestSound = true;
		scene.Start();
		Wait(2);

		// The clip is 5 s long and the narration 10 s, so the speed is 5 / 10 = 0.5, and after 2 s
		// the animation stands near 1 s.
		Assert.Equal(0.5f, Item.speed);
		Assert.InRange(AnimationTime, 0.9f, 1f);
		Assert.NotNull(Drawn("0:10"));
	}

	[Fact]
	public void LogsABadIndexAndAnItemWithoutAnimation()
	{
		// Index 2 is outside the item list, so Start logs the invalid-index error.
		scene.player.animationIndex = 2;
		scene.Start();
		Assert.Contains(kLogMessages.ERR_ANIMATION_PLAYER_INVALID_INDEX, output.ToString());

		// Selecting an item that has no animations logs both the length error and the invalid-item
		// error.
		scene.player.animationList[1].animations = new Animation[0];
		Send("SetAnimationIndex", 1);
		Wait(0.1f);
		Assert.Contains(kLogMessages.ERR_ANIMATION_PLAYER_LENGTH, output.ToString());
		Assert.Contains(kLogMessages.ERR_ANIMATION_PLAYER_INVALID_ITEM, output.ToString());
	}

	/// <summary>
	/// Each row holds loop, autorewind, and the expected state and time 11.1 s in, just past the 10
	/// s end. The rows are: paused at 10, paused and rewound to 0, or looping at 11.1 − 10 = 1.1 s,
	/// which lies inside the 0.9 to 1.2 range.
	/// </summary>
	[Theory]
	[InlineData(false, false, PlayerState.Paused, 10f)]
	[InlineData(false, true, PlayerState.Paused, 0f)]
	[InlineData(true, false, PlayerState.Playing, 1f)]
	public void AtTheEndPausesRewindsOrLoops(bool loop, bool autorewind, PlayerState state, float time)
	{
		scene.player.animationList[0].loop = loop;
		scene.player.animationList[0].autorewind = autorewind;
		scene.Start();
		Wait(11.1f);

		Assert.Equal(state, scene.player.state);
		Assert.InRange(AnimationTime, time - 0.1f, time + 0.2f);
	}

	[Fact]
	public void TheButtonTogglesOnlyWhenOpaque()
	{
		scene.Start();
		Wait(1);
		// The play/pause button is the control drawn with empty text, and each click toggles it.
		Click(Drawn(string.Empty));
		Assert.Equal(PlayerState.Paused, scene.player.state);
		Click(Drawn(string.Empty));
		Assert.Equal(PlayerState.Playing, scene.player.state);

		// Once the player is hidden while still enabled it is not opaque, and the same click
		// leaves it playing.
		scene.player.HideAndKeepEnabled();
		Click(Drawn(string.Empty));
		Assert.Equal(PlayerState.Playing, scene.player.state);
	}

	[Fact]
	public void ADragOnTheSliderSeeksTheAnimationAndItsNarration()
	{
		scene.Start();
		Wait(2);
		Rect slider = Engine.screen.Find(control => control.kind == "Slider").rect;
		// The touch presses at half the slider and then drags to 0.6 of it, so 0.6 × 10 s seeks to
		// 6 s.
		Engine.Touch(slider.x + slider.width * 0.5f, slider.y + 1);
		Engine.Frame(FrameTime);
		Engine.Touch(slider.x + slider.width * 0.6f, slider.y + 1);
		Engine.Frame(FrameTime);
		Assert.InRange(AnimationTime, 5.9f, 6.1f);

		Wait(1.1f);
		// 1.1 s later the animation is near 7 s, and the narration may lag it by up to 0.15 s.
		Assert.InRange(AnimationTime, 7f, 7.3f);
		Assert.InRange(Item.sounds[0].time, AnimationTime - 0.15f, AnimationTime + 0.05f);
	}

	[Fact]
	public void SetTimeIgnoresATimeOutsideTheItem()
	{
		scene.Start();
		Wait(1);
		scene.player.SetTime(3);
		Assert.Equal(3f, AnimationTime);
		Assert.Equal(3f, Item.sounds[0].time);

		// 12 s lies past the 10 s item, so the time stays at 3.
		scene.player.SetTime(12);
		Assert.Equal(3f, AnimationTime);
	}

	[Fact]
	public void SwitchesItemOnSetAnimationIndexAndGoesFullScreenForANarrAnimButton()
	{
		scene.Start();
		Wait(1);
		SelectNarrAnimButton();
		// The index is sent here as the string "1"; the other tests send an int.
		Send("SetAnimationIndex", "1");
		Wait(1);

		// Item 1 is 6 s long and has started from 0. The previous item's anim1 is rewound to 0,
		// and the full-screen uptime is 4 s.
		Assert.Equal(6f, scene.player.length);
		Assert.InRange(AnimationTime, 0.9f, 1f);
		Assert.Equal(0f, scene.player.animationList[0].animations[0]["anim1"].time);
		Assert.Equal(4f, scene.player.uptime);
	}

	[Fact]
	public void InFullScreenModeHidesAfterItsUptimeAndShowsOnAMouseMove()
	{
		scene.Start();
		SelectNarrAnimButton();
		Send("SetAnimationIndex", 0);
		// With a 4 s uptime the player is still opaque at 3.9 s and hidden by 4.1 s, which also
		// sets kGlobals.fullScreen. A pointer move shows the player again and clears the flag.
		Wait(3.9f);
		Assert.True(scene.player.IsOpaque());
		Wait(0.2f);
		Assert.False(scene.player.IsOpaque());
		Assert.True(kGlobals.fullScreen);

		Engine.Move(500, 300);
		Engine.Frame(FrameTime);
		Assert.True(scene.player.IsOpaque());
		Assert.False(kGlobals.fullScreen);
	}

	[Fact]
	public void APointerOverABarKeepsThePlayerAndTheLogoClickLeavesFullScreenMode()
	{
		scene.Start();
		SelectNarrAnimButton();
		Send("SetAnimationIndex", 0);
		// A 1024 × 100 tool bar sits at the top with the pointer over it, and that keeps the
		// player opaque past its uptime.
		k.toolBar.windowRect = new Rect(0, 0, 1024, 100);
		Engine.Move(50, 50);
		Wait(5);
		Assert.True(scene.player.IsOpaque());

		// After the logo click, a pointer away from the bar lets the player hide, yet full-screen
		// mode stays off.
		Send("OnLogoClick", true);
		Engine.Move(500, 300);
		Wait(5);
		Assert.False(scene.player.IsOpaque());
		Assert.False(kGlobals.fullScreen);
	}

	[Fact]
	public void PausesForTheHintTheDrawToolAndLostFocus()
	{
		scene.Start();
		Wait(1);
		// The text hint, the draw tool's pencil and loss of focus each pause the player, and
		// undoing each of them resumes it.
		k.textHint.Show();
		Assert.Equal(PlayerState.Paused, scene.player.state);
		k.textHint.Hide();
		Assert.Equal(PlayerState.Playing, scene.player.state);

		Send("OnDrawToolPencilClick", true);
		Assert.Equal(PlayerState.Paused, scene.player.state);
		Send("OnDrawToolPencilClick", false);
		Assert.Equal(PlayerState.Playing, scene.player.state);

		Engine.Focus(false);
		// Focus changes are checked only after one frame has run.
		Engine.Frame(FrameTime);
		Assert.Equal(PlayerState.Paused, scene.player.state);
		Engine.Focus(true);
		Engine.Frame(FrameTime);
		Assert.Equal(PlayerState.Playing, scene.player.state);
	}

	[Fact]
	public void PausesPlaysWithoutNarrationAndChangesLanguagePastAnEmptySoundEntry()
	{
		WWW.bytesPerSecond = 1000;
		// The first sound entry is null, and the real narration comes second. At 1000 bytes per
		// second it is still late at 6 s, when the offer is clicked.
		scene.player.animationList[0].sounds = new AudioSource[] { null, scene.player.animationList[0].sounds[0] };
		scene.Start();
		Wait(6);
		Click(Drawn("Play without narration"));
		Wait(0.5f);
		Assert.Equal(10f, Item.sounds[1].clip.length);

		Click(Drawn(string.Empty));
		Assert.Equal(PlayerState.Paused, scene.player.state);
		Assert.False(Item.sounds[1].isPlaying);

		// After the language change, the second entry has no clip 1 s later at this rate.
		scene.start.SendMessage("SetLanguage", new object[] { "en" });
		Wait(1);
		Assert.Null(Item.sounds[1].clip);
	}

	[Fact]
	public void ReloadsTheNarrationOnALanguageChange()
	{
		scene.Start();
		Wait(2);
		scene.start.SendMessage("SetLanguage", new object[] { "en" });
		Wait(1);

		// The English narration is 8 s long and loads from a /languages/en/audio/ URL. The
		// animation is back under 1 s, so playback restarted with it.
		Assert.Equal(8f, Item.sounds[0].clip.length);
		Assert.Contains("/languages/en/audio/", ((ExternalAudio)Item.sounds[0].GetComponent(typeof(ExternalAudio))).GetURL());
		Assert.Equal(PlayerState.Playing, scene.player.state);
		Assert.InRange(AnimationTime, 0.8f, 1f);
	}

	[Fact]
	public void OffersToPlayWithoutANarrationLateForFiveSeconds()
	{
		WWW.bytesPerSecond = 1000;
		scene.Start();
		Wait(5);
		Assert.Null(Drawn("Play without narration"));
		Wait(1);
		Click(Drawn("Play without narration"));
		Wait(0.5f);

		Assert.Equal(PlayerState.Playing, scene.player.state);
		Assert.Equal(10f, Item.sounds[0].clip.length);
		Assert.Null(k.windowDialogManager.GetWindowDialog(kConstants.WDIALOG_NARRATION_LOADING_WINDOW));
	}

	[Fact]
	public void ANarrationLoadedInTimeOpensNoDialog()
	{
		WWW.bytesPerSecond = 2500;
		scene.Start();
		Wait(6);
		Assert.Null(k.windowDialogManager.GetWindowDialog(kConstants.WDIALOG_NARRATION_LOADING_WINDOW));
		Assert.Equal(PlayerState.Playing, scene.player.state);
	}

	[Fact]
	public void AMissingNarrationEndsTheWaitAndPlaysWithoutIt()
	{
		((ExternalAudio)scene.itemObjects[0].GetComponent(typeof(ExternalAudio))).file = "missing.wav";
		scene.Start();
		Wait(1);

		// The failed load is logged with the file's name, and playback goes on with no clip.
		Assert.Contains("missing.wav", output.ToString());
		Assert.Equal(PlayerState.Playing, scene.player.state);
		Assert.Null(Item.sounds[0].clip);
	}

	[Fact]
	public void DisablingResetsThePlayerOrOnlyStopsTheSounds()
	{
		scene.Start();
		Wait(2);
		scene.player.enabled = false;
		Assert.Equal(PlayerState.Paused, scene.player.state);
		Assert.Equal(0f, AnimationTime);
		Assert.False(Item.sounds[0].isPlaying);

		scene.player.enabled = true;
		Wait(2);
		// By default, disabling the player pauses and rewinds the item. After
		// SetResetPlayerOnDisable with false, it only stops the sounds and keeps the Playing
		// state.
		Send("SetResetPlayerOnDisable", false);
		scene.player.enabled = false;
		Assert.Equal(PlayerState.Playing, scene.player.state);
		Assert.False(Item.sounds[0].isPlaying);
	}
}
