/*
 * Drives the example's levels through Program.Start, Run and Show as a player would, and checks
 * the printed screen, the time scale, object positions and the saved best score. Taps are pixels
 * on the 480 x 800 screen, with 80 pixels a unit and world x 4, z 0 at 240 400: 240 400 is the
 * start button, 40 760 pause, 160 320 GoRepButton and 320 320 BackButton. Engine, Time,
 * Engine.quit and the PlayerPrefs file are static and shared between tests, so every test begins
 * with Start, which stores a best score and reloads the menu, and any static a test checks is set
 * first.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>One test a job, through the levels example/ builds, driven by its typed commands.</summary>
public class GameTests {

	static GameObject Find (string name) => Engine.objects.Find(o => o.name == name);
	static Vector3 Pencil => Find("Pencil").transform.position;

	static string Start (int bestScore) {
		// Saved before the menu loads, so the menu shows this best score.
		PlayerPrefs.SetInt("BestScore", bestScore);
		Program.Start();
		return Program.Show();
	}

	/// <summary>From the menu into a running game.</summary>
	static void Play (int bestScore) {
		Start(bestScore);
		// Loads ActiveGame, which opens with time frozen; the pause tap then sets it running.
		Program.Run("tap 240 400");
		Program.Run("tap 40 760");
	}

	static string Until (Func<bool> done) {
		// wait 0.0167 rounds to one frame (0.0167 × 60 = 1.002), so done is checked every frame;
		// after 900 frames, 15 seconds at time scale 1, it stops and returns the screen anyway.
		for (int frame = 0; frame < 900 && !done(); frame++) {
			Program.Run("wait 0.0167");
		}
		return Program.Show();
	}

	/// <summary>Closes the hands once the pencil is inside the front hand; waits for its respawn.</summary>
	static string Catch () {
		// The pencil's 2-deep box first overlaps the hand's 1-deep trigger at z -3 once its centre
		// passes -1.5 (half depths 1 + 0.5), so -1.6 is just inside.
		Until(() => Pencil.z < -1.6f);
		// World x 6, z 2.5, on no button, so both hands close.
		Program.Run("tap 400 600");
		// The pencil is made at z 7, so this waits for its respawn.
		return Until(() => Pencil.z == 7);
	}

	static string GameOver () => Until(() => Time.timeScale == 0);

	[Fact]
	public void MenuShowsBestScoreAndRunsTime () {
		// Set to 0 so that the asserted 1 comes from loading the menu.
		Time.timeScale = 0;
		Assert.Contains("Menu: Best score: 7", Start(7));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void StartButtonLoadsGame () {
		Start(0);
		Assert.StartsWith("[ActiveGame]", Program.Run("tap 240 400"));
	}

	[Fact]
	public void EscapeOnMenuQuits () {
		Start(0);
		// quit is static and may be left true by another test.
		Engine.quit = false;
		Program.Run("key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void GameOpensFrozenWithHintAndOverlay () {
		Start(0);
		string screen = Program.Run("tap 240 400");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("GameOverText: Tap on screen\nto catch", screen);
		Assert.Contains("Overlay overlay", screen);
		Assert.Contains("GoRepButton GoRepButton", screen);
		Assert.Contains("BackButton BackButton", screen);
	}

	[Fact]
	public void PauseButtonTogglesRunningAndOverlay () {
		Start(0);
		Program.Run("tap 240 400");
		string running = Program.Run("tap 40 760");
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("Overlay", running);
		Assert.DoesNotContain("GameOverText", running);
		Assert.DoesNotContain("GoRepButton", running);
		string paused = Program.Run("tap 40 760");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("GameOverText: Pause", paused);
		Assert.Contains("Overlay overlay", paused);
	}

	/// <summary>A tap on the front hand, which is on no button layer, is a tap on no button.</summary>
	[Fact]
	public void TapOnNoButtonClosesBothHandsOnce () {
		Play(0);
		// The FrontHand's pixel (x 4, z -3), but not on the button layer.
		Program.Run("tap 240 160");
		string closed = Program.Run("wait 0.3");
		Assert.Contains("FrontHand hand_3", closed);
		Assert.Contains("BackHand back_hand_3", closed);
		string open = Program.Run("wait 0.5");
		Assert.Contains("FrontHand hand_1", open);
		Assert.Contains("BackHand back_hand_1", open);
	}

	[Fact]
	public void PencilHangsDropsAndRespawnsAndSceneryWraps () {
		Play(0);
		string background = Program.Run("wait 1");
		Assert.True(background.Contains("Background background_1") || background.Contains("Background background_2"));
		Assert.Equal(new Vector3(4, 0, 7), Pencil);
		Assert.True(Find("Scenery").transform.position.z < -4.5f);
		Until(() => Find("Scenery").transform.position.z > 0);
		Assert.Equal(7, Find("Scenery").transform.position.z);
		Until(() => Pencil.z < 0);
		string respawned = Until(() => Pencil.z == 7);
		Assert.Equal(4, Pencil.x);
		// 240 960 is x 4, z 7: the spawn point.
		Assert.Matches("Pencil pencil_[123] at 240 960", respawned);
	}

	[Fact]
	public void CatchScoresOnePointPerPassAndNoGameOver () {
		Play(0);
		string screen = Catch();
		Assert.Contains("Score: 1", screen);
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("Game Over", screen);
	}

	[Fact]
	public void MissedPencilEndsGame () {
		Play(0);
		Assert.Contains("GameOverText: Game Over!\n0", GameOver());
		Assert.Equal(0, PlayerPrefs.GetInt("BestScore"));
	}

	[Theory]
	[InlineData(0, "Game Over. New Record!\n1", 1)]
	[InlineData(5, "Game Over!\n1", 5)]
	public void NewRecordOnlyWhenScoreBeatsBest (int best, string text, int saved) {
		Play(best);
		Catch();
		Assert.Contains(text, GameOver());
		Assert.Equal(saved, PlayerPrefs.GetInt("BestScore"));
	}

	/// <summary>Tapped so that "hand_3" shows from a few frames before the pencil enters to a few after.</summary>
	[Fact]
	public void HandClosedBeforePencilEntersIsMiss () {
		Play(0);
		// Frames left until the pencil's centre reaches z -1.5, where it starts to overlap the
		// hand's trigger; tapping under 19 frames before that closes the hand too early.
		Until(() => Pencil.z < 7 && (Pencil.z + 1.5f) / -Find("Pencil").rigidbody.velocity.z * 60 < 19);
		Program.Run("tap 400 600");
		Program.Run("wait 0.5");
		Assert.Equal("MissPancil", Find("Pencil").GetComponent<SpriteRenderer>().sortingLayerName);
		Assert.Contains("GameOverText: Game Over!\n0", GameOver());
	}

	[Fact]
	public void GoRepAfterGameOverResumesWithScoreCleared () {
		Play(0);
		Catch();
		GameOver();
		// GoRepButton at x 3, z -1, shown on the game-over overlay.
		string screen = Program.Run("tap 160 320");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("Score: 0", screen);
		Assert.DoesNotContain("GameOverText", screen);
	}

	[Theory]
	[InlineData("tap 320 320")]
	[InlineData("key Escape")]
	public void BackGoesToMenuAndSavesBest (string back) {
		Play(0);
		Catch();
		// Pauses, so the overlay and its BackButton show.
		Program.Run("tap 40 760");
		Assert.Contains("Menu: Best score: 1", Program.Run(back));
		Assert.Equal(1, PlayerPrefs.GetInt("BestScore"));
	}

	[Fact]
	public void KeyRReloadsGame () {
		Play(0);
		Catch();
		string screen = Program.Run("key R");
		Assert.StartsWith("[ActiveGame]", screen);
		Assert.Contains("Score: 0", screen);
		Assert.Contains("GameOverText: Tap on screen\nto catch", screen);
	}
}
