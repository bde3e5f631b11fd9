/*
 * Sets the panel and TitleBody sprites from GameSpriteProvider in Awake; CloseTitle destroys the
 * whole object with its children.
 */
using UnityEngine;

public class TitleAction : MonoBehaviour
{
	private void Awake()
	{
		Transform myPlane = transform;

		SpriteRenderer myRenderer = myPlane.GetComponent<SpriteRenderer>();

		myRenderer.sprite = GameSpriteProvider.GetPanel();
		myRenderer.size = new Vector2(8f, 8f);

		Transform myTitle = myPlane.Find("TitleBody");

		myTitle.GetComponent<SpriteRenderer>().sprite = GameSpriteProvider.GetTitle();
	}

	public void CloseTitle()
	{
		Destroy(gameObject);
	}
}
