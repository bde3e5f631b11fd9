using UnityEngine;

/// <summary>
/// Sets the system cursor for the target type under the pointer; type 0, or a type with no
/// texture, gives the default cursor.
/// </summary>
public class MouseCursorManager : MonoBehaviour
{
	public Texture2D[] itsCursorTextures;
	public Vector2 itsHotSpot;

	public void SetCursor(int theType)
	{
		Texture2D texture = null;

		if (0 < theType && theType < itsCursorTextures.Length)
		{
			texture = itsCursorTextures[theType];
		}

		Cursor.SetCursor(texture, itsHotSpot, CursorMode.Auto);
	}
}
