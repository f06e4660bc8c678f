/*
 * Runs one scripted session on a single scene and prints the state each step leaves. It covers
 * scene start, pause and resume, the settings menu at time scale 0, the hold button, a whisper
 * death, the anti-cheat kill, the feedback form and a chapter switch. Each part sets input or
 * calls a handler, advances time with GameScene.Play or PlayerLoop.Step, then reads components and
 * static engine state. That state carries over from one part to the next.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

// Plays Unity's part: builds the scene, then plays it as a player, a monster and the UI buttons would.
Cursor.lockState = CursorLockMode.Locked;
GameScene scene = new GameScene();
MonsterDeaths deaths = scene.Deaths;
// Set before the first Step; the tests expect the camera holder to match the player's position
// after one frame.
scene.Player.transform.position = new Vector3(4f, 1f, -2f);
scene.Player.RoomNumber = 12;
// GetAxis reads these values only during the next Step, which swaps them in; they are gone the
// frame after.
Input.MoveAxis("Mouse X", 3f);
Input.MoveAxis("Mouse Y", -4f);
PlayerLoop.Step(GameScene.Frame);
GameObject[] pills = { scene.Pills.Key, scene.Pills.Key2, scene.Pills.Key3 };
Console.WriteLine($"Scene start: cursor {Cursor.lockState}, visible {Cursor.visible}; PlaceTextBack plays {scene.PlaceLabel.stateName}; label \"{deaths.NumberText.text}\"; pill shown: {pills.FirstOrDefault(pill => pill.activeSelf)?.name ?? "none"}");
Console.WriteLine($"Camera holder at {scene.CameraHolder.transform.position}, player at {scene.Player.transform.position}");
Console.WriteLine($"Menu camera after the mouse moved (3, -4): {scene.MenuCamera.playerCamera.transform.localRotation.eulerAngles}");

// GetButtonDown sees this only during the first frame of the Play below.
Input.PressButton("Escape");
GameScene.Play(2.1f);
Console.WriteLine($"Escape: {PauseState()}");
scene.Pause.ResumeButton();
GameScene.Play(2.1f);
Console.WriteLine($"Resume: {PauseState()}");

Time.timeScale = 0f;
RectTransform menu = scene.Menu.ActualMenu.GetComponent<RectTransform>();
scene.Menu.OpenMenu();
GameScene.Play(0.6f);
Console.Write($"Menu at time scale 0: opened to y {menu.anchoredPosition.y}");
scene.Menu.CloseMenu();
GameScene.Play(0.6f);
Console.WriteLine($", closed to y {menu.anchoredPosition.y}, background shown {scene.Menu.MenuBackground.activeSelf}, time scale {Time.timeScale}, cursor {Cursor.lockState} visible {Cursor.visible}");

// The handlers are called directly, as an event system would call them on press and release.
scene.HoldButton.OnPointerDown(new PointerEventData());
GameScene.Play(1f);
Console.Write($"Hold-to-confirm: fill {scene.HoldFill.fillAmount:0.00} after 1 s of 2");
GameScene.Play(3f);
scene.HoldButton.OnPointerUp(new PointerEventData());
Console.WriteLine($", held 4 s: fired {scene.LongClicks} time(s), warning plays {scene.HoldButton.anim.stateName}");

deaths.WhisperDeathStart();
Console.WriteLine($"Death achievement: DieToWhisper unlocked {PlayerPrefs.GetInt("DieToWhisper") == 1}, shown \"{deaths.ua.AchievmentText.text}\"");
Vector3 rest = scene.Shaker.transform.position;
GameScene.Play(0.7f);
Console.WriteLine($"Whisper death at 0.7 s: DEAD scale {deaths.DEADTEXTr.localScale.x}, camera shaken {scene.Shaker.transform.position != rest}, sound playing {deaths.audio.isPlaying}");
// The death tests expect DEAD at scale 1.5 with sound by 0.7 s, the camera back at rest by 4.2 s,
// and DEAD at scale 8 and alpha 0 by 6.7 s.
GameScene.Play(6f);
Console.WriteLine($"At 6.7 s: DEAD scale {deaths.DEADTEXTr.localScale.x} alpha {deaths.DEADTEXTa.alpha}, camera at rest {scene.Shaker.transform.position == rest}, card 1 \"{deaths.DeathText.text}\" alpha {deaths.DeathTexta.alpha}");
GameScene.Play(6f);
Console.WriteLine($"At 12.7 s: card 2 \"{deaths.DeathText.text}\"");
GameScene.Play(6f);
Console.WriteLine($"At 18.7 s: card 3 \"{deaths.DeathText.text}\"");
GameScene.Play(6f);
Console.WriteLine($"At 24.7 s: card alpha {deaths.DeathTexta.alpha}");

// Health -1000 sets off the kill sequence. The tests expect the room label to keep the room it
// showed then (12 here) even though RoomNumber changes, and to read Room : -1000 about 25 s later.
scene.Player.Health = -1000f;
GameScene.Play(1f);
scene.Player.RoomNumber = 13;
GameScene.Play(1f);
Console.Write($"Anti-cheat kill: health {scene.Player.Health}, label frozen at \"{deaths.NumberText.text}\"");
GameScene.Play(23f);
Console.WriteLine($", at 25 s \"{deaths.NumberText.text}\"");

// Write keeps the line open, since the stub's OpenURL prints the address as the rest of it.
Console.Write("Feedback form: ");
scene.Feedback.OpenWebsite();

// Set to 0 first, because the chapter test expects GoToScene to put the time scale back to 1.
Time.timeScale = 0f;
scene.Chapters.GoToScene("Chapter2");
Console.WriteLine($"Chapter select: loaded scenes {string.Join(", ", SceneManager.loadedScenes)}, time scale {Time.timeScale}");

string PauseState() => $"open {scene.Pause.IsOpen}, time scale {Time.timeScale}, can move {scene.Player.CanMove}, cursor {Cursor.lockState} visible {Cursor.visible}, pause menu {scene.Pause.PauseMenu.activeSelf}, game panel {scene.Pause.GamePanel.activeSelf}, audio paused {AudioListener.pause}, sidebar x {scene.Pause.sideBar.anchoredPosition.x}";
