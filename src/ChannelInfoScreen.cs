/*
 * Shows the channel's name, its video count and its most-used themes. Initialize reads the saved
 * name from PlayerPrefs once and writes it into every name text. Each OnEnable recounts theme
 * usage across all videos and fills the top-theme icons from most to least used. ChangeName saves
 * the first name text back under the same key.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;


public class ChannelInfoScreen : GameScreen
{
	public class ThemesRating
	{
		public VideoTheme theme;
		public int count;
	}
	public VideoThemeSelecter[] topThemesIcons;
	public Text[] channelNameTexts;
	public Text videosCountText;
	public string channelName = "Vlog";

	public override void Initialize()
	{
		if (!initialized)
		{
			channelName = PlayerPrefs.GetString("channelName", channelName);
			foreach (var text in channelNameTexts)
			{
				text.text = channelName;
			}
			initialized = true;
		}
	}

	void OnEnable()
	{
		List<ThemesRating> themesStatistics = new List<ThemesRating>();

		foreach (var video in VideoController.Instance.videos)
		{
			foreach (var theme in video.themes)
			{
				// Keeps one tally per distinct theme, so a repeated theme raises the existing
				// count instead of adding a new entry.
				var rating = themesStatistics.Find(o => o.theme == theme);

				if (rating == null)
				{
					rating = new ThemesRating();
					rating.theme = theme.Value;
                    themesStatistics.Add(rating);
				}

				rating.count++;
			}
		}

		//Sorting themes with descending number of usages
		themesStatistics.Sort((x, y) => y.count.CompareTo(x.count));

		for (int i = 0; i < topThemesIcons.Length; i++)
		{
			// Icons past the number of distinct themes get a null theme; for example, 2 themes
			// used and 3 icons leaves the third icon empty.
			if (i > themesStatistics.Count - 1)
				topThemesIcons[i].theme = null;
			else
				topThemesIcons[i].theme = themesStatistics[i].theme;
			topThemesIcons[i].Initialize();
		}

		videosCountText.text = VideoController.Instance.videos.Count.ToString();
	}

	public void ChangeName()
	{
		PlayerPrefs.SetString("channelName", channelNameTexts[0].text);
	}
}
