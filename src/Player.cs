using UnityEngine;

public class Player : MonoBehaviour
{
	private static Player instance;

	public int level;

	public static Player Instance
	{
		get
		{
			if (instance == null)
				instance = FindObjectOfType<Player>();
			return instance;
		}
	}

	/// <summary>
	/// The ability of type T on the player's object.
	/// </summary>
	public T GetAbility<T>()
	{
		return GetComponent<T>();
	}
}
