using UnityEngine;

public class UICameraAutoResizer : MonoBehaviour
{
	/// <summary>
	/// The UI size a new install starts with, the middle of the 0.8 to 1.2 range.
	/// </summary>
	public static float GetBasicUISize()
	{
		return 1f;
	}
}
