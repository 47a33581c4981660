using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens theme based on your level
/// </summary>
public class CloseThemeReleased : MonoBehaviour
{
	public Image lockImage;

	/// <summary>
	/// A theme is open up to the player's level: only then can it be tapped, and the lock shows
	/// while it is closed.
	/// </summary>
	public void LoadingImageTheme()
	{
		var selecter = GetComponent<VideoThemeSelecter>();
		bool open = (int)selecter.theme <= Player.Instance.level;
		selecter.tapable = open;
		lockImage.gameObject.SetActive(!open);
	}
}
