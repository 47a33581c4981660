using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A theme icon; tapping it adds its theme to the video in progress.
/// </summary>
public class VideoThemeSelecter : MonoBehaviour
{
	public VideoTheme? theme;
	public bool tapable;
	public Text label;

	/// <summary>
	/// Shows the theme's name, or nothing when there is no theme.
	/// </summary>
	public void Initialize()
	{
		label.text = theme.HasValue ? theme.Value.ToString() : "";
	}

	/// <summary>
	/// The button handler: a new theme joins the video that is not started yet, and this icon hides
	/// until <see cref="CaptureVideoScreen"/> closes.
	/// </summary>
	public void Tap()
	{
		var video = VideoController.Instance.videoInProgress;
		if (!tapable || theme == null || video == null || video.status != VideoStatus.NotStarted || video.themes.Contains(theme))
			return;
		video.themes.Add(theme);
		gameObject.SetActive(false);
	}
}
