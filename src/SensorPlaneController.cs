/*
 * Resizes this object's BoxCollider2D to a theSize by theSize square.
 */
using UnityEngine;

public class SensorPlaneController : MonoBehaviour
{
	public void SetFieldSize(int theSize)
	{
		GetComponent<BoxCollider2D>().size = new Vector2(theSize, theSize);
	}
}
