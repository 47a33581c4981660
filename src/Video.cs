using System;
using System.Collections.Generic;

public enum VideoStatus
{
	NotStarted,
	Editing,
	Published,
	Banned
}

public enum VideoTheme
{
	Theme1,
	Theme2,
	Theme3,
	Theme4,
	Theme5,
	Theme6,
	Theme7,
	Theme8,
	Theme9,
	Theme10,
	Theme11,
	Theme12
}

/// <summary>
/// A video of the channel, made from themes.
/// </summary>
public class Video
{
	public string prefixName;
	public string name;
	public VideoStatus status;
	public DateTime createdTime;
	public List<VideoTheme?> themes = new List<VideoTheme?>();
	public int views;

	/// <summary>
	/// A banned video is one whose status is <see cref="VideoStatus.Banned"/>.
	/// </summary>
	public bool banned
	{
		get { return status == VideoStatus.Banned; }
	}
}
