/*
 * Drives the game through the engine stub with xUnit: each test builds a scene, opens screens with
 * SetActive and a frame, taps selecters and calls VideoController as the buttons would, then
 * checks texts and state. Static state persists between tests, including the cached singletons,
 * the trend themes, Program's started set and the preferences file. Destroying the previous root
 * makes the cached singletons compare equal to null, so each Instance looks up the new scene.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// One class, so that no two tests share the engine's static objects at once.
public class GameTests : IDisposable
{
	/// <summary>
	/// xUnit creates a new instance for each test, so each test gets its own scene.
	/// </summary>
	GameObject root = Program.BuildScene();

	public void Dispose() => Object.Destroy(root);

	static T Screen<T>() where T : GameScreen => UIController.Instance.screens.OfType<T>().Single();

	static CaptureVideoScreen Capture => Screen<CaptureVideoScreen>();

	/// <summary>
	/// The frame after the change lets the screen's Start and Update run.
	/// </summary>
	static void Open(Component screen, bool open)
	{
		screen.gameObject.SetActive(open);
		Program.RunFrame();
	}

	/// <summary>
	/// Indexes themeCreate by theme value, so Theme1 is at 0. A theme is tappable up to the
	/// player's level of 10: Theme11, whose value is 10, is open, and Theme12, whose value is 11,
	/// is closed.
	/// </summary>
	static Video Publish(params VideoTheme[] themes)
	{
		Open(Capture, true);
		foreach (var theme in themes)
			Capture.themeCreate[(int)theme].Tap();
		VideoController.Instance.EditVideo();
		VideoController.Instance.PublishVideo();
		Open(Capture, false);
		return VideoController.Instance.videos.Last();
	}

	[Fact]
	public void CaptureScreenSetUpShowsTwelveThemesAndTheBanChance()
	{
		Open(Capture, true);
		Assert.Equal(Enumerable.Range(1, 12).Select(i => "Theme" + i), Capture.themeCreate.Select(s => s.label.text));
		Assert.Equal("75%", Capture.banThemeCountFailed.text);
		Open(Capture, false);
		Player.Instance.GetAbility<ShockAbility>().level = 2;
		Open(Capture, true);
		// 0.75 - 0.065 * 2 = 0.62, shown as "62%".
		Assert.Equal("62%", Capture.banThemeCountFailed.text);
	}

	[Fact]
	public void OpeningStartsANewVideoShowsKnownTrendsAndClosesHighThemes()
	{
		Publish(VideoTheme.Theme1);
		VideoController.Instance.knownThemes = new[] { false, true, false };
		VideoController.trendThemes[1] = VideoTheme.Theme5;
		Open(Capture, true);
		Assert.Equal("Party № 2", Capture.videoPanel.nameText.text);
		Assert.Equal(new VideoTheme?[] { null, VideoTheme.Theme5, null }, Capture.trending.Select(s => s.theme));
		// Theme11 (value 10) is open at level 10, and Theme12 (value 11) is not.
		Assert.Equal(new[] { true, false }, Capture.themeCreate.Skip(10).Select(s => s.tapable));
	}

	[Fact]
	public void MakingAVideoEditsPublishesAndGivesItToTheChannel()
	{
		var controller = VideoController.Instance;
		Open(Capture, true);
		// Theme1 is not a trend and brings 100 views; Theme2 matches slots 0 and 2 and brings
		// 1000. That gives 1100 views, with slots 0 and 2 known and slot 1, Theme9, unknown.
		VideoController.trendThemes = new[] { VideoTheme.Theme2, VideoTheme.Theme9, VideoTheme.Theme2 };
		Capture.themeCreate[0].Tap();
		Capture.themeCreate[1].Tap();
		Assert.False(Capture.themeCreate[0].gameObject.activeSelf);

		controller.EditVideo();
		// Backdating by half a second puts the editing background partway through its fade.
		Capture.videoPanel.video.createdTime = DateTime.Now.AddSeconds(-0.5);
		Program.RunFrame();
		Assert.Same(Capture.videoPanelEditingTarget, Capture.videoPanel.transform.parent);
		Assert.InRange(Capture.editingBackground.color.a, 0.45f, 0.6f);

		controller.PublishVideo();
		Program.RunFrame();
		Assert.Equal("Published, 1100 views", Capture.videoPanel.infoText.text);
		Assert.Equal(new[] { true, false, true }, controller.knownThemes);

		// NewTrend never draws past the last theme, so this slot must change.
		VideoController.trendThemes[0] = (VideoTheme)12;
		Open(Capture, false);
		Assert.Same(UIController.Instance.channelVideosTarget, Capture.videoPanel.transform.parent);
		Assert.All(Capture.themeCreate, s => Assert.True(s.gameObject.activeSelf));
		Assert.NotEqual((VideoTheme)12, VideoController.trendThemes[0]);
	}

	[Fact]
	public void ChannelInfoShowsTopThemesCountAndKeepsTheName()
	{
		Publish(VideoTheme.Theme3, VideoTheme.Theme5);
		Publish(VideoTheme.Theme5);
		var info = Screen<ChannelInfoScreen>();
		Open(info, true);
		// Theme5 is in two videos and Theme3 in one; the third icon stays empty.
		Assert.Equal(new VideoTheme?[] { VideoTheme.Theme5, VideoTheme.Theme3, null }, info.topThemesIcons.Select(i => i.theme));
		Assert.Equal("2", info.videosCountText.text);

		// A fresh name ensures that a value saved by an earlier run cannot pass; the rebuilt scene
		// must read it back from the preferences file.
		var name = Guid.NewGuid().ToString();
		info.channelNameTexts[0].text = name;
		info.ChangeName();
		Object.Destroy(root);
		root = Program.BuildScene();
		Assert.All(Screen<ChannelInfoScreen>().channelNameTexts, t => Assert.Equal(name, t.text));
	}

	[Fact]
	public void TopVideosShowsTheMostViewedUnbannedAndClearsOnClose()
	{
		// Views are 1 to 12, and V11 is banned. Nine panels are expected: V12, then V10 down to
		// V3, leaving out the banned video and the two with the fewest views.
		VideoController.Instance.videos.AddRange(Enumerable.Range(1, 12).Select(i =>
			new Video { name = "V" + i, views = i, status = i == 11 ? VideoStatus.Banned : VideoStatus.Published }));
		var top = Screen<ChannelTopVideosScreen>();
		Open(top, true);
		Assert.Equal("V12 V10 V9 V8 V7 V6 V5 V4 V3".Split(), top.videoPanelsTarget.GetComponentsInChildren<Text>(true).Where(t => t.name == "Name").Select(t => t.text));
		Open(top, false);
		Assert.Empty(top.videoPanelsTarget.GetComponentsInChildren<VideoPanel>(true));
	}

	[Fact]
	public void GameStateFlagFollowsTheVideoScreenAndThePauseWindow()
	{
		var state = GameStateController.Instance;
		var flag = Object.FindObjectOfType<SetGameFlag>();
		flag.GameSceneFalse();
		Assert.False(state.gameSceneFlag);
		flag.GameSceneTrue();
		Assert.True(state.gameSceneFlag);
		var pause = root.GetComponentInChildren<SetGameStateOff>().gameObject;
		pause.SetActive(true);
		Assert.False(state.gameSceneFlag);
		pause.SetActive(false);
		Assert.True(state.gameSceneFlag);
	}

	[Theory]
	[InlineData(1024, 768, 280, 0)]
	[InlineData(1920, 1080, 0, -10)]
	[InlineData(1280, 800, 280, -10)]
	public void ScreenSizeLaysOutTheEditScreen(int width, int height, float cellHeight, float spacing)
	{
		(UnityEngine.Screen.width, UnityEngine.Screen.height) = (width, height);
		Program.RunFrame();
		var grid = root.GetComponentInChildren<GridLayoutGroup>();
		Assert.Equal((cellHeight, spacing), (grid.cellSize.y, grid.spacing.y));
	}

	[Fact]
	public void NoThemeIsNotEditedAndClosedHiddenOrChosenThemesAreNotAdded()
	{
		Open(Capture, true);
		VideoController.Instance.EditVideo();
		Assert.Equal(VideoStatus.NotStarted, Capture.videoPanel.video.status);
		// Theme12 is closed at level 10. The second tap on Theme3 is refused because the video
		// already has it, and the panel's own icon adds nothing.
		Capture.themeCreate[11].Tap();
		Capture.themeCreate[2].Tap();
		Capture.themeCreate[2].Tap();
		Program.RunFrame();
		Capture.videoPanel.themeIcons[0].Tap();
		Assert.Equal(new VideoTheme?[] { VideoTheme.Theme3 }, Capture.videoPanel.video.themes);
	}

	[Fact]
	public void OnlyTheme11IsBannedAndTheShockAbilityCanPreventIt()
	{
		// With a 75% ban chance, twenty tries all escaping the ban has a probability of 0.25^20.
		// At shock level 12, the chance is 0.75 - 0.78 = -0.03, which no Random.value is below, so
		// no video is banned.
		Assert.Contains(Enumerable.Range(0, 20).Select(_ => Publish(VideoTheme.Theme11)), v => v.banned);
		Assert.DoesNotContain(Enumerable.Range(0, 20).Select(_ => Publish(VideoTheme.Theme1)), v => v.banned);
		Player.Instance.GetAbility<ShockAbility>().level = 12;
		Assert.DoesNotContain(Enumerable.Range(0, 20).Select(_ => Publish(VideoTheme.Theme11)), v => v.banned);
	}
}
