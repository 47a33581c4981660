using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main window of the Capture Video tab and any window where
/// a player can create, edit and save the videos.
/// This window can switch between the videos (select a previously
/// created video) and create a new video using themes avalable
/// in the game.
/// 
/// Every theme can have a status based on whether it is available
/// for the player to use.
/// </summary>
public class CaptureVideoScreen : GameScreen
{
	/// <summary>
	/// The game instance of the <see cref="CaptureVideoScreen">.
	/// </summary>
	private static CaptureVideoScreen instance;

	public Transform videoPanelTarget;

	/// <summary>
	/// The place where the currently edited video is shown on screen
	/// </summary>
	public Transform videoPanelEditingTarget;

	/// <summary>
	/// The image which will be quickly disapetring after the
	/// editing part was chose.
	/// </summary>
	public Image editingBackground;

	/// <summary>
	/// The first possible option for a player to select for new video
	/// </summary>
	public VideoThemeSelecter firstSelecter;

	/// <summary>
	/// The panel of the video that is currently shown on this screen.
	/// </summary>
	[ColorBackground(ColorBackground.ColorType.DebugOnly)]
	public VideoPanel videoPanel;

	/// <summary>
	/// A list of themes picked by other players
	/// </summary>
	public VideoThemeSelecter[] trending;

	private float backgroundAlphaProgress;
	/// <summary>
	/// The amount of time that an <see cref="editingBackground"> is shown on the screen after
	/// the player has chosen to start editing a video.
	/// </summary>
	public float backgroundAlphaDuration = 1;

	/// <summary>
	/// Found in the scene on first access and cached after that.
	/// </summary>
	public new static CaptureVideoScreen Instance
	{
		get
		{
			if (instance == null)
				instance = FindObjectOfType<CaptureVideoScreen>();
			return instance;
		}
	}

	/// <summary>
	/// The main components are created here.
	/// This will add some buttons to add more themes to the game
	/// and create the main window.
	/// </summary>
	public override void Initialize()
	{
		// Themes are built once; later calls do nothing, so selecters are never duplicated.
		if (!initialized)
		{
			InitializeThemes();
			initialized = true;
		}
	}

	public void OnEnable()
	{
		// Nothing is shown until Initialize has built the themes.
		if (!initialized)
			return;

		// The panel must be chosen first because Update reads it; Update is then called directly
		// so position and background are applied as soon as the screen opens.
		CheckVideoPanel();
		UpdateThemesScreen();
		Update();

		PercentBan();

		OpenTheme();
	}

	/// <summary>
	/// Opens theme based on your level
	/// </summary>
	private void OpenTheme()
	{
		// FindObjectsOfType skips inactive objects, so countOpenTheme counts only
		// CloseThemeReleased items on active objects, replacing the inspector value.
		CloseThemeReleased[] allItems = FindObjectsOfType<CloseThemeReleased>();
		countOpenTheme = allItems.Length;

		foreach (var item in allItems)
		{
			item.LoadingImageTheme();
		}		
	}

	/// <summary>
	/// Percent for ban into theme 11
	/// </summary>
	private void PercentBan()
	{
		// The shock ability lowers the ban chance by 6.5 points per level, e.g. level 0 shows
		// "75%" and level 2 gives 0.75 - 0.13 = 0.62, shown as "62%".
		float banPercent = 0.75f - 0.065f * Player.Instance.GetAbility<ShockAbility>().level;
		banPercent = banPercent * 100;
		// This text exists only after InitializeThemes has created the Theme11 selecter, so this
		// must run after Initialize.
		banThemeCountFailed.text = banPercent.ToString("00") + "%";
	}

	void OnDisable()
	{
		if (videoPanel != null)
		{
			// Only a finished video leaves this screen: its panel goes to the channel, every
			// selecter, inactive ones included, is shown again, and a new trend is drawn.
			if (videoPanel.video.status == VideoStatus.Published || videoPanel.video.status == VideoStatus.Banned)
			{
				UIController.Instance.MoveVideoPanelToChannel(videoPanel);
				VideoThemeSelecter[] selecters = firstSelecter.transform.parent.GetComponentsInChildren<VideoThemeSelecter>(true);
				foreach (var selecter in selecters)
					selecter.gameObject.SetActive(true);

				VideoController.Instance.NewTrend();
			}
		}
	}

	private void Update()
	{
		if (videoPanel != null)
		{
			//The editing select must be hidden
			if (videoPanel.video.status == VideoStatus.NotStarted)
			{
				editingBackground.gameObject.SetActive(false);
				// Each frame moves part of the way toward the target, so the panel eases off
				// screen rather than jumping.
				editingInfo.localPosition = Vector3.Lerp(editingInfo.localPosition, Vector3.left * 2000, Time.deltaTime * 8);
			}
			else
			{
				var backgroundColor = Color.white;
				//The editing screen hides after some period of time has passed
				if (videoPanel.video.status == VideoStatus.Editing)
				{
					var currentTime = System.DateTime.Now;
					System.TimeSpan dur = currentTime.Subtract(videoPanel.video.createdTime);

					// Clamped to 0..1 so it can serve as alpha directly, e.g. 0.5 seconds with the
					// default duration of 1 gives alpha 0.5.
					backgroundAlphaProgress = Mathf.Clamp01((float)dur.TotalSeconds / backgroundAlphaDuration);

					backgroundColor.a = backgroundAlphaProgress;

					editingInfo.localPosition = Vector3.Lerp(editingInfo.localPosition, Vector3.zero, Time.deltaTime * 8);
				}
				else
				{
					editingInfo.localPosition = Vector3.Lerp(editingInfo.localPosition, Vector3.left * 1500, Time.deltaTime * 8);
				}
				// Any status other than Editing keeps the background fully opaque white.
				editingBackground.color = backgroundColor;

				editingBackground.gameObject.SetActive(true);

				//Once the editing process has started the playing video is placed into another window
				if (videoPanel.transform.parent != videoPanelEditingTarget.transform)
					StartEditing();

				videoPanel.transform.localPosition = Vector3.Lerp(videoPanel.transform.localPosition, Vector3.zero, Time.deltaTime * 4);
			}
		}
	}

	private void CheckVideoPanel()
	{
		// choose a video to show at first
		if (videoPanel == null || (videoPanel.transform.parent != videoPanelTarget && videoPanel.transform.parent != videoPanelEditingTarget))
		{
			// An unfinished video is reused, so reopening the screen resumes it instead of
			// starting another.
			var v = VideoController.Instance.videoInProgress;
			if (v == null)
			{
				// create a new one
				v = new Video();
				v.prefixName = "Party ";
				// With 3 saved videos the new one is named "Party № 4".
				v.name = v.prefixName + "№ " + (VideoController.Instance.videos.Count + 1);

				VideoController.Instance.videoInProgress = v;
				videoPanel = VideoController.Instance.PushVideoPanel(v, videoPanelTarget);

				doubled = false;
			}
			else
			{
				// continue editing
				if (v.status != VideoStatus.NotStarted)
				{
					// A started video goes straight to the editing target and is snapped to its
					// centre, skipping the slide in.
					videoPanel = VideoController.Instance.PushVideoPanel(v, videoPanelEditingTarget);
					videoPanel.transform.localPosition = Vector3.zero;
				}
				else
					videoPanel = VideoController.Instance.PushVideoPanel(v, videoPanelTarget);
			}
		}

		// The true argument includes inactive selecters, so hidden ones are made tapable too.
		var selecters = videoPanel.GetComponentsInChildren<VideoThemeSelecter>(true);
		foreach (var selecter in selecters)
			selecter.tapable = true;

		videoPanel.Update();
	}

	/// <summary>
	/// The <see cref="VideoController">.trendThemes must be updated whether
	/// 1)The screen was reloaded
	/// 2)The video was generated by the player
	/// This must be called at the time the game obejcts are created,
	/// because it controls the visibility and values of the theme icons
	/// </summary>
	private void UpdateThemesScreen()
	{
		// The index walks trending, knownThemes and trendThemes together, so trending must not be
		// longer than either array.
		var index = 0;
		foreach (var selecter in trending)
		{
			if (VideoController.Instance.knownThemes[index])
			{
				selecter.theme = VideoController.trendThemes[index];
			}
			else
				selecter.theme = null;
			selecter.Initialize();
			index++;
		}
	}

	/// <summary>
	/// Creates as many theme icons as there are themes in the game
	/// An icon can be selected by the player to  subscribe to the video theme
	/// The <see cref="VideoController">.knownThemes value is updated after this window.
	/// If the value is true, then the icon of this theme will be shown on the screen.
	/// The shown icons are called "statuses" for thems. One can be blocked (not available
	/// for the player to use (but still must somehow stand out among the other ones)),
	/// blinking (available for this video), active (can generate a video)
	/// greyout (was active previosly and now is not valid anymore because it doesn't generate
	/// any changes in the generating process)
	/// </summary>
	private void InitializeThemes()
	{
		firstSelecter.theme = VideoTheme.Theme1;
		firstSelecter.tapable = true;
		firstSelecter.Initialize();
		themeCreate.Add(firstSelecter);

		// The loop starts at 1 because the first selecter already holds the first theme; each copy
		// gets the theme whose value equals its index.
		for (int i = 1; i < VideoController.Instance.themesCount; i++)
		{
			// Copies share the first selecter's parent, which is where OnDisable looks for them to
			// show them again.
			VideoThemeSelecter newSelecter = Instantiate(firstSelecter, firstSelecter.transform.parent);
			newSelecter.theme = (VideoTheme)i;
			newSelecter.tapable = true;
			newSelecter.Initialize();
			themeCreate.Add(newSelecter);

			if(newSelecter.theme == VideoTheme.Theme11)
            {
				// Only Theme11 carries the ban icon, and its Text is the one PercentBan writes to.
				var banIcon = Instantiate(banThemeIcon, newSelecter.transform);
				banThemeCountFailed = banIcon.GetComponentInChildren<Text>();
				(banIcon.transform as RectTransform).anchoredPosition = new Vector3(0, POSY_BAN_THEME, 0);
			}
		}


	}



	public void StartEditing()
	{
		// Assigning the parent keeps the world position, so Update can then slide the panel to the
		// centre.
		videoPanel.transform.parent = videoPanelEditingTarget.transform;
	}

	// inspector

	/// <summary>
	/// How many open themes were found on the screen
	/// </summary>
	public int countOpenTheme = 12;
	[Header("Ban Theme")]
	[ColorBackground(ColorBackground.ColorType.DebugOnly)]
	public GameObject banThemeIcon;

	public Text banThemeCountFailed;
	private const int POSY_BAN_THEME = 60;

	/// <summary>
	/// The panel with editing information that slides in while a video is edited
	/// </summary>
	public Transform editingInfo;
	public bool doubled;

	/// <summary>
	/// Holds every selecter created in InitializeThemes, the first one included, in theme order.
	/// </summary>
	public List<VideoThemeSelecter> themeCreate;
	public string[] themeCreateLabel;

}
