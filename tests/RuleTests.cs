/*
 * Covers the edge cases around the behaviours in JobTests, on the same fresh-scene setup.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The rules and branches that the jobs rest on.
public class RuleTests
{
	private readonly GameScene scene;

	public RuleTests()
	{
		PlayerLoop.Clear();
		scene = new GameScene();
	}

	[Fact]
	public void EscapeOpensNothingWhenPausingIsOff()
	{
		scene.Pause.CanPause = false;
		Input.PressButton("Escape");
		GameScene.Play(2.1f);
		Assert.False(scene.Pause.IsOpen);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(-123.2f, scene.Pause.sideBar.anchoredPosition.x);
	}

	[Fact]
	public void PlayerFrozenBeforePauseStaysFrozenAfterResumeOnlyThatOnce()
	{
		// Frozen before the pause, the player stays frozen after resume, even after Escape is
		// pressed three more times. Once movement is allowed again, a pause and resume must keep
		// it allowed.
		scene.Player.CanMove = false;
		PauseAndResume();
		Assert.False(scene.Pause.IsOpen);
		Assert.False(scene.Player.CanMove);
		Input.PressButton("Escape");
		GameScene.Play(2.1f);
		Input.PressButton("Escape");
		GameScene.Play(0.5f);
		Input.PressButton("Escape");
		GameScene.Play(0.5f);
		scene.Pause.ResumeButton();
		GameScene.Play(2.1f);
		Assert.False(scene.Player.CanMove);
		scene.Player.CanMove = true;
		PauseAndResume();
		Assert.True(scene.Player.CanMove);
	}

	private void PauseAndResume()
	{
		Input.PressButton("Escape");
		GameScene.Play(2.1f);
		scene.Pause.ResumeButton();
		GameScene.Play(2.1f);
	}

	[Fact]
	public void ReleasedEarlyNothingFiresAndTheFillDrains()
	{
		scene.HoldButton.OnPointerDown(new PointerEventData());
		GameScene.Play(1.5f);
		scene.HoldButton.OnPointerUp(new PointerEventData());
		GameScene.Play(1f);
		// Released at 1.5 s with fill 0.75, it drains 0.5 per second like it fills: 0.25 after 1
		// s, then clamped at 0 by fillAmount. A new press starts again from 0.
		Assert.Equal(0.25f, scene.HoldFill.fillAmount, 0.02f);
		GameScene.Play(1f);
		Assert.Equal(0f, scene.HoldFill.fillAmount);
		scene.HoldButton.OnPointerDown(new PointerEventData());
		GameScene.Play(1f);
		Assert.Equal(0.5f, scene.HoldFill.fillAmount, 0.02f);
		Assert.Equal(0, scene.LongClicks);
	}

	[Fact]
	public void MenuWithoutTimeScaleChangerLeavesTimeAndCursorAlone()
	{
		scene.Menu.TimeScaleChanger = false;
		Time.timeScale = 0f;
		scene.Menu.CloseMenu();
		GameScene.Play(0.6f);
		Assert.False(scene.Menu.MenuBackground.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		// (None, true) is what the first Step's Start set, so CloseMenu must leave the cursor
		// alone.
		Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
	}

	[Fact]
	public void DeathScreenStallsAtTimeScaleZero()
	{
		Time.timeScale = 0f;
		scene.Deaths.DemonDeathStart();
		// At time scale 0 nothing in the death sequence moves within 5 s, and it carries on once
		// the scale is back to 1.
		GameScene.Play(5f);
		Assert.Equal(0f, scene.Deaths.DEADTEXTr.localScale.x);
		Assert.False(scene.Deaths.audio.isPlaying);
		Time.timeScale = 1f;
		GameScene.Play(0.7f);
		Assert.True(scene.Deaths.audio.isPlaying);
	}

	[Fact]
	public void NoPlaceLabelNothingHappens()
	{
		scene.PlaceLabel.gameObject.SetActive(false);
		PlayerLoop.Step(GameScene.Frame);
		// Step skips inactive objects, so no Start ran and no state was played.
		Assert.Null(scene.PlaceLabel.stateName);
	}

	[Fact]
	public void MenuCameraStopsAtItsLimits()
	{
		Input.MoveAxis("Mouse X", -50f);
		Input.MoveAxis("Mouse Y", 50f);
		PlayerLoop.Step(GameScene.Frame);
		// -50 and 50 times lookSpeed 2 are -100 and 100, clamped to the limits 10 and 5 set in
		// GameScene.
		Assert.Equal(new Vector3(-10f, 5f, 0f), scene.MenuCamera.playerCamera.transform.localRotation.eulerAngles);
	}
}
