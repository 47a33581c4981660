// The start: the engine's part of the game. It builds in code the scene that Unity would load,
// runs its frames and takes a user's button events from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// Behaviours that have already had Start; HashSet.Add returns true only the first time, so
	/// RunFrame's Where(started.Add) keeps just the new ones. Being static, the set persists across
	/// BuildScene calls in one process.
	/// </summary>
	static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

	public static void Main(string[] args)
	{
		// Optional window size as two integers, e.g. "1280 800"; int.Parse throws on anything
		// else.
		if (args.Length == 2)
		{
			Screen.width = int.Parse(args[0]);
			Screen.height = int.Parse(args[1]);
		}
		// The first frame runs before the first print so that every Start and Update has filled
		// its texts.
		var root = BuildScene();
		RunFrame();
		Console.WriteLine("Commands: TARGET METHOD [ARG], e.g. CaptureVideo SetActive true");
		// The list from the last print gives the numbers that Run accepts as targets.
		var texts = Print(root);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// A rejected line runs no frame and keeps the old numbering.
			var error = Run(root, texts, line);
			if (error != null)
			{
				Console.WriteLine(error);
				continue;
			}
			RunFrame();
			texts = Print(root);
		}
	}

	/// <summary>
	/// Builds what Unity would load from the scene under an inactive root, then activates it.
	/// </summary>
	public static GameObject BuildScene()
	{
		// The root stays inactive while fields are wired, so the SetActive(true) at the end sends
		// Awake and OnEnable only after every reference is set, such as the screens that
		// UIController's Awake initializes.
		var root = new GameObject("Scene");
		root.SetActive(false);
		var scene = root.transform;

		var game = Make("Game", scene).gameObject;
		var videos = game.AddComponent<VideoController>();
		game.AddComponent<Player>().level = 10;
		game.AddComponent<ShockAbility>();
		game.AddComponent<GameStateController>();
		var ui = game.AddComponent<UIController>();

		// Prefabs stay inactive so that FindObjectsOfType skips them and their behaviours get no
		// Start or Update; only Instantiate copies take part.
		var prefabs = Make("Prefabs", scene);
		prefabs.gameObject.SetActive(false);
		var panel = videos.videoPanelPrefab = Add<VideoPanel>("VideoPanel", prefabs);
		panel.nameText = Add<Text>("Name", panel.transform);
		panel.infoText = Add<Text>("Info", panel.transform);
		panel.themeIcons = Selecters("Icon", panel.transform);

		var capture = Add<CaptureVideoScreen>("CaptureVideo", scene);
		capture.firstSelecter = Selecter("Selecter", Make("Themes", capture.transform));
		capture.firstSelecter.gameObject.AddComponent<CloseThemeReleased>().lockImage = Add<Image>("Lock", capture.firstSelecter.transform);
		capture.videoPanelTarget = Make("Target", capture.transform);
		capture.videoPanelEditingTarget = Make("EditingTarget", capture.transform);
		capture.editingBackground = Add<Image>("Background", capture.transform);
		capture.editingInfo = Make("EditingInfo", capture.transform);
		capture.trending = Selecters("Trending", capture.transform);
		capture.banThemeIcon = Add<Text>("BanIcon", prefabs).gameObject;
		capture.themeCreate = new List<VideoThemeSelecter>();

		var info = Add<ChannelInfoScreen>("ChannelInfo", scene);
		info.topThemesIcons = Selecters("Top", info.transform);
		info.channelNameTexts = new[] { Add<Text>("Name1", info.transform), Add<Text>("Name2", info.transform) };
		info.videosCountText = Add<Text>("Count", info.transform);

		var top = Add<ChannelTopVideosScreen>("TopVideos", scene);
		top.videoPanelsTarget = Make("Panels", top.transform);

		// The screens are switched off while the root is still inactive, so no OnDisable is sent,
		// and they stay closed when the root activates.
		ui.screens = new GameScreen[] { capture, info, top };
		foreach (var screen in ui.screens)
			screen.gameObject.SetActive(false);
		ui.channelVideosTarget = Make("Channel", scene);

		Add<SetGameFlag>("VideoScreen", scene);
		Add<SetGameStateOff>("PauseWindow", scene).gameObject.SetActive(false);
		var edit = Add<SizeScreen>("EditScreen", scene);
		edit.editScreen = edit.gameObject.AddComponent<GridLayoutGroup>();

		root.SetActive(true);
		return root;
	}

	/// <summary>
	/// One frame: Start the first time, then Update, to every active behaviour.
	/// </summary>
	public static void RunFrame()
	{
		// This is a snapshot of active behaviours: anything activated by a Start gets no Update
		// until the next frame.
		var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
		// ToList runs the filter over every behaviour, marking each as started, before any Start
		// is sent.
		foreach (var b in behaviours.Where(started.Add).ToList())
			Send(b, "Start");
		foreach (var b in behaviours)
			Send(b, "Update");
	}

	/// <summary>
	/// Private methods are found too, and a behaviour without the method is skipped; GetMethod
	/// throws AmbiguousMatchException when the name is overloaded.
	/// </summary>
	static void Send(MonoBehaviour b, string message) =>
		b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);

	static Transform Make(string name, Transform parent)
	{
		var t = new GameObject(name).transform;
		t.parent = parent;
		return t;
	}

	static T Add<T>(string name, Transform parent) where T : Component, new() => Make(name, parent).gameObject.AddComponent<T>();

	static VideoThemeSelecter Selecter(string name, Transform parent)
	{
		var selecter = Add<VideoThemeSelecter>(name, parent);
		selecter.label = Add<Text>("Label", selecter.transform);
		return selecter;
	}

	/// <summary>
	/// Three selecters named name1 to name3, e.g. "Top1", "Top2", "Top3".
	/// </summary>
	static VideoThemeSelecter[] Selecters(string name, Transform parent) =>
		Enumerable.Range(1, 3).Select(i => Selecter(name + i, parent)).ToArray();

	/// <summary>
	/// Runs "TARGET METHOD [ARG]" as a button event; returns what is wrong with the line, or null.
	/// </summary>
	static string Run(GameObject root, List<Text> texts, string line)
	{
		// At most three parts, so the argument keeps its spaces: "2 SetText a b" gives "2",
		// "SetText", "a b".
		var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length < 2)
			return "usage: TARGET METHOD [ARG]";
		// A number from 1 to the printed count picks that text, e.g. "2" gives texts[1]; any other
		// word is looked up as an object name, first match in depth-first order, inactive objects
		// included.
		var target = int.TryParse(words[0], out int n) && n >= 1 && n <= texts.Count
			? texts[n - 1].gameObject
			: root.transform.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).FirstOrDefault(g => g.name == words[0]);
		if (target == null)
			return "no object " + words[0];
		// The search climbs from the target to the root, at each level trying the GameObject
		// itself, then the components on that object only (the Where drops those of children).
		// Thus "CaptureVideo SetActive true" reaches GameObject.SetActive, and a button child
		// reaches a handler on its parent.
		for (var t = target.transform; t != null; t = t.parent)
			foreach (var o in t.GetComponentsInChildren<Component>(true).Where(c => c.gameObject == t.gameObject).Prepend<object>(t.gameObject))
			{
				var method = o.GetType().GetMethods().FirstOrDefault(m => m.Name == words[1] && m.GetParameters().Length <= 1);
				if (method == null)
					continue;
				var parameters = method.GetParameters();
				// words.Length - 2 is the number of arguments given (0 or 1); an argument given to
				// a method without parameters is ignored.
				if (parameters.Length > words.Length - 2)
					return words[1] + " needs an argument";
				object[] args;
				try
				{
					// Parse and cast failures are SystemException subclasses, so a bad argument is
					// reported instead of thrown.
					args = parameters.Select(p => Convert.ChangeType(words[2], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
				}
				catch (SystemException)
				{
					return words[2] + " does not convert";
				}
				method.Invoke(o, args);
				return null;
			}
		return "no method " + words[1] + " on " + target.name;
	}

	/// <summary>
	/// Prints every active text, numbered, and returns them in that order.
	/// </summary>
	static List<Text> Print(GameObject root)
	{
		// Only active texts are listed, in depth-first tree order.
		var texts = root.transform.GetComponentsInChildren<Text>(false).ToList();
		for (int i = 0; i < texts.Count; i++)
			Console.WriteLine((i + 1) + " " + Path(texts[i].transform) + ": " + texts[i].text);
		return texts;
	}

	/// <summary>
	/// Builds the path from the root, e.g. "Scene/ChannelInfo/Count".
	/// </summary>
	static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
}
