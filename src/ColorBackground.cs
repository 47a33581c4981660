using UnityEngine;

/// <summary>
/// An inspector attribute that marks a field by the colour of its background.
/// </summary>
public class ColorBackground : PropertyAttribute
{
	public enum ColorType
	{
		DebugOnly
	}

	public ColorBackground(ColorType type)
	{
	}
}
