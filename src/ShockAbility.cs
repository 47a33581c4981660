using UnityEngine;

/// <summary>
/// Lowers the chance that a video with Theme11 is banned.
/// </summary>
public class ShockAbility : MonoBehaviour
{
	public int level;
}
