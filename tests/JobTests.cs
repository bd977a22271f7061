// One test a job of the menu and the race level, through the example player's levels and frames,
// clicking where the screen puts each button; with them, the rules the jobs rest on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A new instance runs each test, and the constructor rebuilds the run. Tests can't run in parallel
/// because PlayerLoop, PlayerPrefs and the console are static and shared.
/// </summary>
public class JobTests {
	/// <summary>
	/// Holds all standard output since this test's constructor, so Count sees only this test's
	/// prints.
	/// </summary>
	readonly StringWriter output = new StringWriter();
	readonly Player player;

	public JobTests() {
		Console.SetOut(output);
		// Standard error gets Debug.Log and print, which no test checks.
		Console.SetError(TextWriter.Null);
		// A static field outlives the previous test's player, so it is reset before level 0 is
		// built.
		menu.isQuit = false;
		// PlayerLoop.Start clears PlayerPrefs, sets timeScale to 1 and builds level 0, but no
		// frame runs yet.
		player = new Player();
		// "wait 0" becomes max(1, round(0 / 0.02)) = 1 frame, so the menu's Start and OnGUI run
		// and the screen is filled.
		player.Run("wait 0");
	}

	/// <summary>
	/// Checks only what the last OnGUI drew, of any kind.
	/// </summary>
	bool Shows(string content) { return PlayerLoop.screen.Any(d => d.content == content); }
	/// <summary>
	/// Counts non-overlapping occurrences: "a b a" split on "a" gives three pieces, so the count is
	/// 2.
	/// </summary>
	int Count(string text) { return output.ToString().Split(text).Length - 1; }

	/// <summary>
	/// Picks the which-th button with that content in draw order and clicks its centre. Invariant
	/// format keeps the decimal point that Number parses.
	/// </summary>
	void Click(string content, int which = 0) {
		var r = PlayerLoop.screen.Where(d => d.kind == "button" && d.content == content).ElementAt(which).rect;
		player.Run(FormattableString.Invariant($"click {r.x + r.width / 2} {r.y + r.height / 2}"));
	}

	/// <summary>
	/// Drops 5 units after 10 frames at 50. ClimbingAndASlowDescentShowNothing drops only 0.5 over
	/// the same wait.
	/// </summary>
	void Fall() {
		player.Run("camera 50");
		player.Run("wait 0.2");
		player.Run("camera 45");
	}

	[Fact]
	public void MusicToggleFlipsTheStoredValueAtOnce() {
		// PlayerPrefs starts empty, and the menu's first frame has already stored "True".
		Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
		Click("musicon");
		Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
		Assert.True(Shows("music off"));
		Click("music off");
		Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
		Assert.True(Shows("musicon"));
	}

	[Fact]
	public void SoundToggleFlipsTheStoredValueAtOnce() {
		Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
		Click("sound on");
		Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
		Assert.True(Shows("sound off"));
		Click("sound off");
		Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
	}

	[Fact]
	public void StartKeepsAStoredFalseAndTurnsAnythingElseIntoTrue() {
		// The new Player's Start wipes PlayerPrefs, so the values are set after it and before the
		// first frame runs the menu's Start.
		var fresh = new Player();
		PlayerPrefs.SetString("MusicOn", "False");
		PlayerPrefs.SetString("SoundOn", "off");
		fresh.Run("wait 0");
		Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
		Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
		Assert.True(Shows("music off") && Shows("sound on"));
	}

	[Fact]
	public void MoreAppsAndShareOpenTheirUrls() {
		Click("more apps1");
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Example+Games", output.ToString());
		Click("share1");
		Assert.Contains("OpenURL http://www.facebook.com/sharer.php?u=", output.ToString());
	}

	[Fact]
	public void PlayStartsTheIndicatorThenLoadsLevelOneOnALaterFrame() {
		// Frames are driven directly, because Run keeps calling Frame while it returns true and
		// would hide the frame on which the load happened.
		var r = PlayerLoop.screen.Single(d => d.content == "play1").rect;
		PlayerLoop.click = (r.x + 1, r.y + 1);
		PlayerLoop.Frame(Player.FrameTime);
		Assert.Contains("activity indicator started (Large)", output.ToString());
		Assert.Equal(0, Count("LoadLevel"));
		Assert.True(PlayerLoop.Frame(Player.FrameTime));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void EscapeTogglesTheQuitDialogWhoseButtonsCloseItOrQuit() {
		player.Run("key Escape");
		Assert.True(Shows("texQuit"));
		Assert.False(Shows("musicon") || Shows("sound on") || Shows("more apps1") || Shows("share1") || Shows("play1"));
		player.Run("key Escape");
		Assert.False(Shows("texQuit"));
		Assert.True(Shows("play1"));
		player.Run("key Escape");
		// The quit dialog's buttons have empty content: the second closes the dialog, and the
		// first, at 398, quits.
		Click("", 1);
		Assert.False(Shows("texQuit"));
		Assert.False(PlayerLoop.quit);
		player.Run("key Escape");
		Click("");
		Assert.True(PlayerLoop.quit);
	}

	[Fact]
	public void StartAndAFailedModuleAskForADisplayAd() {
		const string request = "ad: init YOUR_DISPLAY_SECTION_ID display\nad: load to cache\nad: load\n";
		// Once, from the menu's Start on the constructor's frame; Send reaches every script of the
		// level that has the method.
		Assert.Equal(1, Count(request));
		player.Run("send onModuleFailedEvent");
		Assert.Equal(2, Count(request));
	}

	[Fact]
	public void TimerCountsScaledTimeAndAsksForAnAudioAdEvery120Seconds() {
		Click("play1");
		player.Run("wait 119");
		Assert.Equal(0, Count("ad: load audio ad"));
		// 119 + 6.4 is past 120 seconds, so the first audio ad comes, and the clock shows 125 s as
		// 02:05.
		player.Run("wait 6.4");
		Assert.True(Shows("02:05"));
		Assert.Equal(1, Count("ad: init YOUR_AUDIO_SECTION_ID audio\nad: load audio ad"));
		player.Run("wait 120");
		Assert.Equal(2, Count("ad: load audio ad"));
		Click("Pause");
		// A timeScale of 0 makes deltaTime 0, so 130 seconds add nothing: the clock stays at 245
		// s, 04:05, and no third ad comes.
		player.Run("wait 130");
		Assert.True(Shows("04:05"));
		Assert.Equal(2, Count("ad: load audio ad"));
	}

	[Fact]
	public void FinishLineShowsThePanelWithOneInterstitialStopsTimeAndSavesTheTime() {
		Click("play1");
		player.Run("wait 30");
		player.Run("collide Finish Line");
		// The clock has stopped at 30 seconds, so 5 more seconds still show 00:30.
		player.Run("wait 5");
		Assert.True(Shows("LevelCompleted") && Shows("00:30"));
		Assert.Equal(1, Count("ad: show interstitial"));
		Assert.Equal(30, PlayerPrefs.GetInt("seconds"));
		Assert.Equal("You Have Highest Score 30 Seconds", player.HighScore.text);
		Click("Restart");
		// Restart rebuilds level 1 with new scripts, so the clock starts again from zero.
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(Shows("LevelCompleted"));
		player.Run("wait 2");
		Assert.True(Shows("00:02"));
		player.Run("collide Finish Line");
		Click("Menu");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void OnlyAFasterFinishReplacesTheBestTime() {
		Click("play1");
		// Only a collision with an object named "Finish Line" ends the level.
		player.Run("collide Wall");
		Assert.False(Shows("LevelCompleted"));
		player.Run("wait 20");
		player.Run("collide Finish Line");
		Click("Restart");
		player.Run("wait 40");
		player.Run("collide Finish Line");
		Assert.Equal(20, PlayerPrefs.GetInt("seconds"));
		// A slower finish keeps the best time of 20 seconds, with a different message.
		Assert.Equal("Highest Score is 20 Seconds", player.HighScore.text);
		Click("Restart");
		player.Run("wait 10");
		player.Run("collide Finish Line");
		Assert.Equal(10, PlayerPrefs.GetInt("seconds"));
		Assert.Equal("You Have Highest Score 10 Seconds", player.HighScore.text);
	}

	[Fact]
	public void PauseStopsTimeAndOnlyTheFirstPauseOfALevelShowsAnInterstitial() {
		Click("play1");
		Click("Pause");
		Assert.NotNull(GUI.skin.button);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shows("Background_Image") && Shows("Resume1"));
		Click("Resume1");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shows("Background_Image"));
		Click("Pause");
		Assert.Equal(1, Count("ad: show interstitial"));
		Click("Restart");
		// Play loaded level 1 once, and Restart loaded it again.
		Assert.Equal(2, Count("LoadLevel 1"));
		Assert.False(Shows("Background_Image"));
		// The reloaded level's scripts are new, so their first pause shows an interstitial again.
		Click("Pause");
		Assert.Equal(2, Count("ad: show interstitial"));
		Click("Menu");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void AFastFallShowsTheFailedPanelWhichStaysUp() {
		Click("play1");
		Fall();
		Assert.True(Shows("LevelFailed"));
		player.Run("wait 1");
		Assert.True(Shows("LevelFailed"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Count("ad: show interstitial"));
		Click("Restart");
		Assert.False(Shows("LevelFailed"));
		Assert.Equal(1, Time.timeScale);
		Fall();
		Click("Menu");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void ClimbingAndASlowDescentShowNothing() {
		Click("play1");
		player.Run("camera 50");
		player.Run("wait 0.2");
		player.Run("camera 49.5");
		player.Run("wait 0.2");
		Assert.False(Shows("LevelFailed"));
		Assert.Equal(0, Count("ad: show interstitial"));
	}
}
