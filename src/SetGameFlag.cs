using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Switches between the main menu screen and video screen, where
/// the player can generate the videos. If it is a video screen (game has started)
/// then the windows requiring the game to be paused should not appear.
/// </summary>
public class SetGameFlag : MonoBehaviour
{
	/// <summary>
	/// Intended for UI events; true marks the video screen as the running game scene.
	/// </summary>
	public void GameSceneTrue()
	{
		GameStateController.Instance.SetGameSceneFlag(true);
	}

	public void GameSceneFalse()
	{
		GameStateController.Instance.SetGameSceneFlag(false);
	}
}
