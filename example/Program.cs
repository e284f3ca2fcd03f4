// The start: it does the part of the Unity editor's scene and of the player. It lays out the start
// scene in code, runs frames, and hands the presses it reads from standard input to UIManager.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Start();
		Show();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Run(line);
			Show();
		}
	}

	public static void Start()
	{
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Application.platform = RuntimePlatform.Android;
		Engine.startSceneBuilder = BuildStartScene;
		Application.LoadLevel("StartScene");
		Engine.Frame();
	}

	// "OnLevelSelect Level3" presses that button, "escape" presses Escape for a frame, "frames N"
	// runs N frames, and "score N" sets what the ride scored.
	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : "";
		int number = 0;
		bool counted = words.Length == 2 && int.TryParse(words[1], out number);
		MethodInfo method = typeof(UIManager).GetMethod(command, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		GameObject button = words.Length == 2 ? GameObject.Find(words[1]) : null;
		UIButton pressed = button == null ? null : button.GetComponent<UIButton>();
		if (command == "escape" && words.Length == 1)
		{
			Engine.Press(KeyCode.Escape);
			Engine.Frame();
		}
		else if (command == "frames" && counted)
		{
			for (int i = 0; i < number; i++)
			{
				Engine.Frame();
			}
		}
		else if (command == "score" && counted)
		{
			BikeController.score = number;
		}
		else if (method != null && method.GetParameters().Length == 0 && (words.Length == 1 || pressed != null))
		{
			UIButton.current = pressed;
			method.Invoke(UIManager.instance, null);
			Engine.Frame();
		}
		else
		{
			Console.WriteLine("not a command: " + line);
		}
	}

	static FieldInfo[] Fields() { return typeof(UIManager).GetFields(BindingFlags.Public | BindingFlags.Instance); }

	// The start scene as the editor holds it: an object for each of UIManager's fields, named after it.
	public static void BuildStartScene()
	{
		UIManager ui = new GameObject("UIManager").AddComponent<UIManager>();
		foreach (FieldInfo field in Fields())
		{
			if (field.FieldType == typeof(GameObject))
			{
				field.SetValue(ui, new GameObject(field.Name));
			}
			else if (field.FieldType == typeof(Transform))
			{
				field.SetValue(ui, new GameObject(field.Name).transform);
			}
			else if (typeof(Component).IsAssignableFrom(field.FieldType))
			{
				field.SetValue(ui, new GameObject(field.Name).AddComponent(field.FieldType));
			}
		}
		foreach (UIPanel panel in new[] { ui.levelPanel, ui.loadingpanel, ui.inGamePlayPanel, ui.pausePanel, ui.gameOverPanel, ui.fadepanel, ui.bikeSelectionPanel, ui.instructionPanel })
		{
			panel.gameObject.SetActive(false);
		}
		// Where each of them sits: a child is shown only while its parent is.
		Parent(ui.mainPanel, ui.homePanel, ui.levelPanel, ui.loadingpanel, ui.bikeSelectionPanel, ui.instructionPanel);
		Parent(ui.homePanel, ui.home, ui.setting);
		Parent(ui.home, ui.play, ui.settings, ui.upgrades);
		Parent(ui.setting, ui.checkmarkON, ui.checkmarkOFF, ui.Temp);
		Parent(ui.levelPanel, ui.levelScrollView, ui.leftArrow, ui.rightArrow);
		Parent(ui.levelScrollView, ui.levelScreen1, ui.levelScreen2, ui.levelScreen3);
		Parent(ui.loadingpanel, ui.loadingSlider);
		Parent(ui.inGamePlayPanel, ui.levelDisplay, ui.collectedCoins, ui.scoreDisplay, ui.flipLabel, ui.coinImage);
		Parent(ui.levelCompletePanel, ui.levelCompletePanelButtons);
		Parent(ui.levelCompletePanelButtons, ui.NextlevelButton);
		Parent(ui.bikeSelectionPanel, ui.bikeLeftArrow, ui.bikeRightArrow);
		ui.setting.SetActive(false);
		ui.levelCompletePanelButtons.SetActive(false);
		// The level-complete panel stays active and is shown by its alpha.
		ui.levelCompletePanel.alpha = 0;
		ui.fadepanel.alpha = 0;

		// Play slides the home panel and its buttons out to the left and the level select in; each
		// starts at x = 0.
		Slide(ui.homePanel.transform, 0, -2000);
		Slide(ui.levelPanel.transform, 2000, 0);
		Slide(ui.play, -2000, 0);
		Slide(ui.settings, -2000, 0);
		Slide(ui.upgrades, -2000, 0);
		ui.levelScrollView.gameObject.AddComponent<SpringPanel>();

		ui.Levels = new GameObject[30];
		ui.minScore = new int[30];
		ui.coinsPerLevel = new int[30];
		for (int i = 0; i < 30; i++)
		{
			GameObject level = Child("Level" + (i + 1), ui.levelScrollView.transform);
			level.AddComponent<UIButton>();
			GameObject stars = Child("stars", level.transform);
			level.AddComponent<LevelEditor>().stars = Enumerable.Range(0, 3).Select(j => Child("star", stars.transform, false)).ToArray();
			Child("lock", level.transform);
			ui.Levels[i] = level;
			ui.minScore[i] = 1000 + 100 * i;
			ui.coinsPerLevel[i] = 10 + i;
		}
		ui.Bikes = Enumerable.Range(0, 3).Select(i => Child("Bike" + (i + 1), ui.bikeSelectionPanel.transform).transform).ToList();
		for (int i = 0; i < 3; i++)
		{
			ui.Bikes[i].localPosition = new Vector3(-1000 * i, 0, 0);
		}
		ui.toggly = new[] { Child("buttons", ui.setting.transform).AddComponent<UIToggle>(), Child("tilt", ui.setting.transform).AddComponent<UIToggle>() };
		ui.tlacitkaa = new[] { "hor1", "hor2", "ver1", "ver2" }.Select(name => Child(name, ui.inGamePlayPanel.transform)).ToArray();
		ui.reklamy = new[] { new GameObject("AppLovin"), new GameObject("UnityAds"), new GameObject("Chartboost") };
		ui.reklamy[0].AddComponent<Applovin_example>();
		ui.reklamy[1].AddComponent<UnityAdsPlay>();
		ui.reklamy[2].AddComponent<ChartBoostC>();

		LevelComplete complete = ui.levelCompletePanel.gameObject.AddComponent<LevelComplete>();
		complete.stars = Enumerable.Range(0, 3).Select(i => Child("star", ui.levelCompletePanel.transform)).ToArray();
		foreach (GameObject star in complete.stars)
		{
			GameObject shine = Child("shine", star.transform, false);
			shine.transform.localScale = Vector3.zero;
			shine.AddComponent<TweenScale>().to = Vector3.one;
		}
		complete.score = Child("score", ui.levelCompletePanel.transform).AddComponent<UILabel>();
		Child("page1", ui.instructionPanel.transform);
		Child("page2", ui.instructionPanel.transform, false);
		Child("ON", ui.setting.transform).AddComponent<UIButton>();
		Child("OFF", ui.setting.transform).AddComponent<UIButton>();

		SoundManger sound = new GameObject("SoundManger").AddComponent<SoundManger>();
		sound.engineSound = sound.gameObject.AddComponent<AudioSource>();
		sound.starSound = sound.gameObject.AddComponent<AudioSource>();
		new GameObject("GameManager").AddComponent<GameManager>();
		BikeController bike = new GameObject("bike").AddComponent<BikeController>();
		bike.characterRagdoll = Child("characterRagdoll", bike.transform, false);
		ui.newBikePos = new Vector3(0, 2, 0);
	}

	static GameObject Child(string name, Transform parent, bool active = true)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent);
		child.SetActive(active);
		return child;
	}

	static Transform Of(object thing) { return thing is GameObject gameObject ? gameObject.transform : ((Component)thing).transform; }

	static void Parent(object parent, params object[] children)
	{
		foreach (object child in children)
		{
			Of(child).SetParent(Of(parent));
		}
	}

	static void Slide(Transform slider, float from, float to)
	{
		TweenPosition tween = slider.gameObject.AddComponent<TweenPosition>();
		tween.from = new Vector3(from, 0, 0);
		tween.to = new Vector3(to, 0, 0);
	}

	// Shown: active, at an alpha above 0 for a panel, at x = 0, its on-screen end, for one that
	// slides, and inside a parent that is shown.
	public static bool Shown(Transform shown)
	{
		UIPanel panel = shown.GetComponent<UIPanel>();
		return shown.gameObject.activeSelf && (panel == null || panel.alpha > 0) && (shown.GetComponent<TweenPosition>() == null || shown.localPosition.x == 0) && (shown.parent == null || Shown(shown.parent));
	}

	// A level button's lock is its second child; its stars sit under the first.
	public static bool Locked(GameObject level) { return level.transform.GetChild(1).gameObject.activeSelf; }
	public static int Stars(GameObject level) { return level.GetComponent<LevelEditor>().stars.Count(star => star.activeSelf); }
	// A level-complete star shows once its child is active and scaled up.
	public static int CompleteStars() { return LevelComplete.instance.stars.Select(star => star.transform.GetChild(0)).Count(shine => shine.gameObject.activeSelf && shine.localScale.x > 0); }

	static void Show()
	{
		UIManager ui = UIManager.instance;
		string shown = "", labels = "", sliders = "";
		foreach (FieldInfo field in Fields())
		{
			object value = field.GetValue(ui);
			if (value is UILabel label)
			{
				labels += " " + field.Name + "=\"" + label.text + "\"";
			}
			else if (value is UISlider slider)
			{
				sliders += " " + field.Name + "=" + slider.value.ToString("0.##");
			}
			else if ((value is GameObject || value is Component) && Shown(Of(value)))
			{
				shown += " " + field.Name;
			}
		}
		Console.WriteLine("shown:" + shown);
		Console.WriteLine("labels:" + labels + " complete=\"" + LevelComplete.instance.score.text + "\" with " + CompleteStars() + " stars");
		Console.WriteLine("sliders:" + sliders + " timeScale=" + Time.timeScale);
		Console.WriteLine("levels: " + string.Join(" ", ui.Levels.Select(level => level.name + (Locked(level) ? " locked" : ":" + Stars(level)))));
	}
}
