/*
 * Builds one playable scene in code. Each field adds a named GameObject carrying one component,
 * and the constructor adds the rest and fills in the references and settings that the scripts
 * read. Field initializers run in order before the constructor body, and each AddComponent sends
 * Awake at once. So every script's Awake runs before any value set below, while Start and Update
 * wait for the first PlayerLoop.Step. Play then advances the shared static loop in fixed frames.
 */
using System;
using System.Reflection;
using EZCameraShake;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// One scene of the game's scripts, wired as the inspector would; PlayerLoop.Clear() goes first.
public class GameScene
{
	/// <summary>
	/// Length of one frame in seconds, for Play and for single steps: 50 frames per simulated
	/// second.
	/// </summary>
	public const float Frame = 0.02f;

	public PlayerMovement Player = Add<PlayerMovement>("Player");

	public MoveCamera CameraHolder = Add<MoveCamera>("CameraHolder");

	public CameraShaker Shaker = Add<CameraShaker>("Main Camera");

	public MenuCameraMove MenuCamera = Add<MenuCameraMove>("MenuCamera");

	public PauseGame Pause = Add<PauseGame>("PauseController");

	public MenuAnimation Menu = Add<MenuAnimation>("SettingsMenu");

	public LongClickButton HoldButton = Add<LongClickButton>("DeleteSaveButton");

	public Image HoldFill = Add<Image>("DeleteSaveFill");

	/// <summary>
	/// Counts calls of the hold button's onLongClick, through the listener added in the
	/// constructor.
	/// </summary>
	public int LongClicks;

	public MonsterDeaths Deaths = Add<MonsterDeaths>("DeathScreen");

	public PillRandomizer Pills = Add<PillRandomizer>("PillRandomizer");

	public Animator PlaceLabel = Add<Animator>("PlaceTextBack");

	public PlayChapters Chapters = Add<PlayChapters>("ChapterSelect");

	public OpenFeedbackForm Feedback = Add<OpenFeedbackForm>("FeedbackButton");

	public GameScene()
	{
		Add<Mousevis>("Mousevis");
		Add<PlayAreaTextAnim>("PlaceText");
		Add<GameManager>("GameManager");
		// Records Menu as loaded. With Chapters.CurrentScene set to Menu at the end, a chapter
		// switch unloads it and leaves only the new scene loaded.
		SceneManager.LoadSceneAsync("Menu", LoadSceneMode.Additive);
		Player.RoomNumber = 1;
		CameraHolder.player = Player.transform;
		MenuCamera.playerCamera = Shaker.gameObject;
		(MenuCamera.lookSpeed, MenuCamera.lookXLimit, MenuCamera.lookYLimit) = (2f, 10f, 5f);
		Pause.PauseMenu = Hidden("PauseMenu");
		Pause.GamePanel = new GameObject("GamePanel");
		// The side bar rests at x -123.2, and the pause tests expect it to slide to 123.2 and
		// back.
		Pause.sideBar = Panel("SideBar", -123.2f, 0f);
		Pause.easeType = LeanTweenType.easeOutQuad;
		Pause.CanPause = true;
		Menu.MenuBackground = new GameObject("MenuBackground");
		Menu.ActualMenu = Panel("ActualMenu", 0f, -300f).gameObject;
		(Menu.AnimationTime, Menu.easeOutType, Menu.TimeScaleChanger) = (0.5f, LeanTweenType.easeOutQuad, true);
		HoldButton.requiredHoldTime = 2f;
		HoldButton.onLongClick = new UnityEvent();
		HoldButton.onLongClick.AddListener(() => LongClicks++);
		(HoldButton.HasAnim, HoldButton.anim) = (true, Add<Animator>("WarningText"));
		// fillImage is not public, so it is set by reflection. If the field is renamed, GetField
		// returns null and SetValue then throws NullReferenceException.
		typeof(LongClickButton).GetField("fillImage", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(HoldButton, HoldFill);
		Deaths.DeathText = Add<TMP_Text>("DeathText");
		Deaths.DeathTexta = Deaths.DeathText.gameObject.AddComponent<CanvasGroup>();
		Deaths.DeathTexta.alpha = 0f;
		Deaths.DEADTEXT = Add<TMP_Text>("DEADTEXT");
		Deaths.DEADTEXT.text = "DEAD";
		Deaths.DEADTEXTa = Deaths.DEADTEXT.gameObject.AddComponent<CanvasGroup>();
		// In these stubs, adding a RectTransform replaces the object's Transform, so
		// DEADTEXT.transform is this same component. It starts at scale 0, and the death tests
		// expect it to grow to 1.5.
		Deaths.DEADTEXTr = Deaths.DEADTEXT.gameObject.AddComponent<RectTransform>();
		Deaths.DEADTEXTr.localScale = new Vector3(0f, 0f, 0f);
		Deaths.NumberText = Add<TMP_Text>("RoomText");
		Deaths.audio = Add<AudioSource>("DeathSound");
		Deaths.ua = Add<UnlockAchievment>("Achievments");
		Deaths.ua.AchievmentText = Add<TMP_Text>("AchievmentText");
		(Deaths.deadtextthing, Deaths.deadtextthing2) = (LeanTweenType.easeOutQuad, LeanTweenType.easeInQuad);
		(Pills.Key, Pills.Key2, Pills.Key3) = (Hidden("Pill"), Hidden("Pill2"), Hidden("Pill3"));
		Chapters.CurrentScene = "Menu";
	}

	public static void Play(float seconds)
	{
		// Rounds rather than truncates, since a quotient such as 2.1 / 0.02 can land a hair off
		// 105 in floating point. Half a frame or less runs no frame.
		for (int frame = (int)Math.Round(seconds / Frame); frame > 0; frame--)
		{
			PlayerLoop.Step(Frame);
		}
	}

	private static T Add<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>
	/// PlayerLoop.Step skips inactive objects, so nothing on this one gets Start or Update until it
	/// is switched on.
	/// </summary>
	private static GameObject Hidden(string name)
	{
		GameObject hidden = new GameObject(name);
		hidden.SetActive(false);
		return hidden;
	}

	private static RectTransform Panel(string name, float x, float y)
	{
		RectTransform panel = Add<RectTransform>(name);
		panel.anchoredPosition = new Vector2(x, y);
		return panel;
	}
}
