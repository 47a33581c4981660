using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the game's videos and makes, edits and publishes the video in progress.
/// </summary>
public class VideoController : MonoBehaviour
{
	private static VideoController instance;

	public List<Video> videos = new List<Video>();
	public Video videoInProgress;

	/// <summary>
	/// Set here rather than in Awake, since <see cref="UIController"/> may read it first.
	/// </summary>
	public int themesCount = System.Enum.GetValues(typeof(VideoTheme)).Length;

	/// <summary>
	/// Whether the player has found each trend theme; only known ones show a trending icon.
	/// </summary>
	public bool[] knownThemes = new bool[3];
	public static VideoTheme[] trendThemes = new VideoTheme[3];
	public VideoPanel videoPanelPrefab;

	public static VideoController Instance
	{
		get
		{
			if (instance == null)
				instance = FindObjectOfType<VideoController>();
			return instance;
		}
	}

	void Awake()
	{
		NewTrend();
	}

	public VideoPanel PushVideoPanel(Video video, Transform target)
	{
		VideoPanel panel = Instantiate(videoPanelPrefab, target);
		panel.video = video;
		return panel;
	}

	/// <summary>
	/// Draws a random theme for each trend; one may be drawn twice.
	/// </summary>
	public void NewTrend()
	{
		for (int i = 0; i < trendThemes.Length; i++)
			trendThemes[i] = (VideoTheme)Random.Range(0, themesCount);
	}

	public void EditVideo()
	{
		var v = videoInProgress;
		if (v != null && v.status == VideoStatus.NotStarted && v.themes.Count > 0)
		{
			v.status = VideoStatus.Editing;
			v.createdTime = System.DateTime.Now;
		}
	}

	/// <summary>
	/// Theme11 risks a ban, less with each level of the shock ability. Each theme brings 100 views,
	/// or 1000 when it is a trend, which the player then knows.
	/// </summary>
	public void PublishVideo()
	{
		var v = videoInProgress;
		if (v == null || v.status != VideoStatus.Editing)
			return;

		float banChance = 0.75f - 0.065f * Player.Instance.GetAbility<ShockAbility>().level;
		v.status = v.themes.Contains(VideoTheme.Theme11) && Random.value < banChance ? VideoStatus.Banned : VideoStatus.Published;

		foreach (var theme in v.themes)
		{
			bool trend = false;
			for (int k = 0; k < trendThemes.Length; k++)
			{
				if (trendThemes[k] == theme)
				{
					knownThemes[k] = true;
					trend = true;
				}
			}
			v.views += trend ? 1000 : 100;
		}

		videos.Add(v);
		videoInProgress = null;
	}
}
