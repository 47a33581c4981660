using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The card of one video.
/// </summary>
public class VideoPanel : MonoBehaviour
{
	public Video video;
	public Text nameText;
	public Text infoText;
	public VideoThemeSelecter[] themeIcons;

	/// <summary>
	/// Shows the video's name, status, views and themes, e.g. "Published, 1200 views".
	/// </summary>
	public void Update()
	{
		nameText.text = video.name;
		infoText.text = video.status + ", " + video.views + " views";
		for (int i = 0; i < themeIcons.Length; i++)
		{
			themeIcons[i].theme = i < video.themes.Count ? video.themes[i] : null;
			themeIcons[i].Initialize();
		}
	}
}
