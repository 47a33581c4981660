using UnityEngine;

public class GameStateController : MonoBehaviour
{
	private static GameStateController instance;

	/// <summary>
	/// True while the game scene runs, when the windows that pause the game must not appear.
	/// </summary>
	public bool gameSceneFlag;

	public static GameStateController Instance
	{
		get
		{
			if (instance == null)
				instance = FindObjectOfType<GameStateController>();
			return instance;
		}
	}

	public void SetGameSceneFlag(bool value)
	{
		gameSceneFlag = value;
	}
}
