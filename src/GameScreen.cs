using UnityEngine;

/// <summary>
/// A screen of the game; <see cref="UIController"/> initializes it once.
/// </summary>
public abstract class GameScreen : MonoBehaviour
{
	protected bool initialized;

	public abstract void Initialize();
}
