/*
 * Clears the game-scene flag while enabled and sets it again when disabled.
 */
using UnityEngine;

public class SetGameStateOff : MonoBehaviour
{
	void OnEnable()
	{
		GameStateController.Instance.SetGameSceneFlag(false); 
	}
	public void OnDisable()
	{
		GameStateController.Instance.SetGameSceneFlag(true);
	}
}
