/*
 * xUnit tests that each build a fresh scene, drive one behaviour through input or direct calls,
 * advance time in 0.02 s frames and assert on component and static engine state. The stubs keep
 * their state in statics, so the assembly attribute runs tests one at a time. Each constructor
 * clears that state before building, and xUnit makes a new instance per test. Time points named in
 * asserts are the sums of the Play calls before them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/JOBS.md, on the example's scene.
public class JobTests
{
	private readonly GameScene scene;

	public JobTests()
	{
		// Clear leaves Cursor, AudioListener.pause and PlayerPrefs as the previous test left them,
		// so a test that depends on them sets them itself.
		PlayerLoop.Clear();
		scene = new GameScene();
	}

	[Fact]
	public void EscapeOpensThePauseBarAndEscapeAgainClosesIt()
	{
		PauseGame pause = scene.Pause;
		Input.PressButton("Escape");
		// After 1 s (50 frames) the bar should be partway from -123.2 to 123.2, and it must arrive
		// by 2.1 s at time scale 0, so the slide has to run on unscaled time.
		GameScene.Play(1f);
		Assert.True(pause.IsOpen);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(scene.Player.CanMove);
		Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
		Assert.Equal((true, false), (pause.PauseMenu.activeSelf, pause.GamePanel.activeSelf));
		Assert.True(AudioListener.pause);
		Assert.InRange(pause.sideBar.anchoredPosition.x, -100f, 100f);
		GameScene.Play(1.1f);
		Assert.Equal(123.2f, pause.sideBar.anchoredPosition.x);
		Input.PressButton("Escape");
		// Closing must still be under way at 1.9 s (95 frames) and done by 2.1 s (105 frames).
		// Exact equality holds because the stub tweens end exactly on their target.
		GameScene.Play(1.9f);
		Assert.True(pause.IsOpen);
		GameScene.Play(0.2f);
		Assert.Equal(-123.2f, pause.sideBar.anchoredPosition.x);
		Assert.False(pause.IsOpen);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(scene.Player.CanMove);
		Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
		Assert.Equal((false, true), (pause.PauseMenu.activeSelf, pause.GamePanel.activeSelf));
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void MenuSlidesOpenAndClosedAtTimeScaleZeroThenHides()
	{
		RectTransform menu = scene.Menu.ActualMenu.GetComponent<RectTransform>();
		Time.timeScale = 0f;
		scene.Menu.OpenMenu();
		// At time scale 0 these 0.6 s must still carry the menu from -300 to 0.
		GameScene.Play(0.6f);
		Assert.Equal(0f, menu.anchoredPosition.y);
		scene.Menu.CloseMenu();
		GameScene.Play(0.3f);
		Assert.True(scene.Menu.MenuBackground.activeSelf);
		GameScene.Play(0.3f);
		Assert.Equal(-300f, menu.anchoredPosition.y);
		Assert.False(scene.Menu.MenuBackground.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
	}

	[Fact]
	public void HoldingPastTheTimeFiresOnceAndPlaysTheWarning()
	{
		scene.HoldButton.OnPointerDown(new PointerEventData());
		GameScene.Play(1f);
		// With a 2 s hold time, 1 s held gives a fill of 0.5. The 0.02 tolerance covers two frames
		// of fill at 0.01 each.
		Assert.Equal(0.5f, scene.HoldFill.fillAmount, 0.02f);
		Assert.Equal(0, scene.LongClicks);
		// Held 5 s in all without release, yet the event must fire exactly once.
		GameScene.Play(4f);
		Assert.Equal(1, scene.LongClicks);
		Assert.Equal("WarningTextFadeOut", scene.HoldButton.anim.stateName);
	}

	[Fact]
	public void MenuCameraFollowsTheMouse()
	{
		Input.MoveAxis("Mouse X", 2f);
		Input.MoveAxis("Mouse Y", -1f);
		PlayerLoop.Step(GameScene.Frame);
		// Mouse X 2 and Mouse Y -1 times lookSpeed 2 give (4, -2, 0), read in this single frame.
		Assert.Equal(new Vector3(4f, -2f, 0f), scene.MenuCamera.playerCamera.transform.localRotation.eulerAngles);
	}

	[Fact]
	public void CameraHolderTakesThePlayersPosition()
	{
		scene.Player.transform.position = new Vector3(3f, 1f, -7f);
		PlayerLoop.Step(GameScene.Frame);
		Assert.Equal(new Vector3(3f, 1f, -7f), scene.CameraHolder.transform.position);
	}

	[Theory]
	[InlineData("DemonDeathStart")]
	[InlineData("DarknessDeathStart")]
	[InlineData("UnknownDeathStart")]
	[InlineData("WhisperDeathStart")]
	public void DeathScreenRunsItsSequence(string start)
	{
		MonsterDeaths deaths = scene.Deaths;
		Vector3 rest = scene.Shaker.transform.position;
		typeof(MonsterDeaths).GetMethod(start).Invoke(deaths, null);
		GameScene.Play(0.3f);
		Assert.InRange(deaths.DEADTEXTr.localScale.x, 0.1f, 1.4f);
		Assert.False(deaths.audio.isPlaying);
		GameScene.Play(0.4f);
		Assert.Equal(1.5f, deaths.DEADTEXTr.localScale.x);
		Assert.True(deaths.audio.isPlaying);
		Assert.NotEqual(rest, scene.Shaker.transform.position);
		GameScene.Play(3.5f);
		Assert.Equal(rest, scene.Shaker.transform.position);
		Assert.Equal((1.5f, 1f), (deaths.DEADTEXTr.localScale.x, deaths.DEADTEXTa.alpha));
		Assert.Null(deaths.DeathText.text);
		GameScene.Play(2.5f);
		Assert.Equal((8f, 0f), (deaths.DEADTEXTr.localScale.x, deaths.DEADTEXTa.alpha));
		// By 8.2 s the first card shows. Each card is at alpha 1 when checked and at 0 four
		// seconds later, and two more seconds lead to the next.
		GameScene.Play(1.5f);
		string[] cards = new string[3];
		for (int card = 0; card < 3; card++)
		{
			Assert.Equal(1f, deaths.DeathTexta.alpha);
			cards[card] = deaths.DeathText.text;
			GameScene.Play(4f);
			Assert.Equal(0f, deaths.DeathTexta.alpha);
			GameScene.Play(2f);
		}
		// Distinct keeps a single null, so the count reaches 3 only if all three cards had
		// different non-null texts.
		Assert.Equal(3, cards.Distinct().Count(text => text != null));
	}

	[Fact]
	public void UnknownAndWhisperDeathsUnlockTheirAchievementAtOnce()
	{
		// No frame runs between the call and the asserts, so the achievement must be recorded
		// inside the start call.
		scene.Deaths.UnknownDeathStart();
		Assert.Equal(1, PlayerPrefs.GetInt("DieToUnknownEntity"));
		Assert.Equal("Die To Unknown Entity.", scene.Deaths.ua.AchievmentText.text);
		scene.Deaths.WhisperDeathStart();
		Assert.Equal(1, PlayerPrefs.GetInt("DieToWhisper"));
		Assert.Equal("Die to the whisper.", scene.Deaths.ua.AchievmentText.text);
	}

	[Fact]
	public void AntiCheatKillRunsOnceAndLeavesRoomMinus1000()
	{
		// One frame at room 5 sets the label first. The room change after the kill must not reach
		// it, and 24.7 s after the kill frame the label must read Room : -1000.
		scene.Player.RoomNumber = 5;
		PlayerLoop.Step(GameScene.Frame);
		scene.Player.Health = -1000f;
		PlayerLoop.Step(GameScene.Frame);
		scene.Player.RoomNumber = 6;
		GameScene.Play(6.7f);
		Assert.Equal((8f, 0f), (scene.Deaths.DEADTEXTr.localScale.x, scene.Deaths.DEADTEXTa.alpha));
		Assert.Equal("Room : 5", scene.Deaths.NumberText.text);
		GameScene.Play(18f);
		Assert.Equal("Room : -1000", scene.Deaths.NumberText.text);
	}

	[Fact]
	public void RoomLabelTracksThePlayersRoom()
	{
		scene.Player.RoomNumber = 42;
		PlayerLoop.Step(GameScene.Frame);
		Assert.Equal("Room : 42", scene.Deaths.NumberText.text);
	}

	[Fact]
	public void SceneStartFreesTheCursor()
	{
		// Set by hand, since Clear leaves the cursor as the last test did; the first Step is
		// expected to free it.
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
		PlayerLoop.Step(GameScene.Frame);
		Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
	}

	[Fact]
	public void PillShowsAtMostOnePickupAtTheCommentsOdds()
	{
		int[] shown = new int[3];
		for (int seed = 0; seed < 6000; seed++)
		{
			PlayerLoop.Clear();
			GameScene pills = new GameScene();
			UnityEngine.Random.InitState(seed);
			// The seed is set after the scene is built and before the first Step, so the pill
			// choice made in that frame repeats for a given seed.
			PlayerLoop.Step(GameScene.Frame);
			bool[] active = { pills.Pills.Key.activeSelf, pills.Pills.Key2.activeSelf, pills.Pills.Key3.activeSelf };
			Assert.True(active.Count(pill => pill) <= 1);
			for (int pill = 0; pill < 3; pill++)
			{
				shown[pill] += active[pill] ? 1 : 0;
			}
		}
		// For the first pill the bounds mean 630 to 870 of the 6000 runs, and each range leaves
		// room for sampling spread.
		Assert.InRange(shown[0] / 6000f, 0.105f, 0.145f);
		Assert.InRange(shown[1] / 6000f, 0.09f, 0.128f);
		Assert.InRange(shown[2] / 6000f, 0.05f, 0.078f);
	}

	[Fact]
	public void PlaceLabelPlaysItsLine()
	{
		PlayerLoop.Step(GameScene.Frame);
		Assert.Equal("TheBasementLineText1", scene.PlaceLabel.stateName);
	}

	[Fact]
	public void ChapterSelectSwapsScenesAndRestoresTime()
	{
		Time.timeScale = 0f;
		scene.Chapters.GoToScene("Chapter2");
		Assert.Equal(new[] { "Chapter2" }, SceneManager.loadedScenes);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void FeedbackFormHandsItsAddressToTheSystem()
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		// The stub's OpenURL prints to the console, so output is captured and the console restored
		// before the assert.
		Console.SetOut(output);
		scene.Feedback.OpenWebsite();
		Console.SetOut(console);
		Assert.Equal("https://feedback.example/forms/game-feedback", output.ToString().Trim());
	}
}
