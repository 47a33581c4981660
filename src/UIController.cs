using UnityEngine;

/// <summary>
/// The root of the game's UI.
/// </summary>
public class UIController : MonoBehaviour
{
	private static UIController instance;

	public GameScreen[] screens;

	/// <summary>
	/// The channel's list of videos.
	/// </summary>
	public Transform channelVideosTarget;

	public static UIController Instance
	{
		get
		{
			if (instance == null)
				instance = FindObjectOfType<UIController>();
			return instance;
		}
	}

	void Awake()
	{
		foreach (var screen in screens)
			screen.Initialize();
	}

	public void MoveVideoPanelToChannel(VideoPanel panel)
	{
		panel.transform.parent = channelVideosTarget;
	}
}
