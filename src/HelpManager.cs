/*
 * Shows one of four help pages in an Image; page sprites are built lazily from a white copy of the
 * alpha texture on the first prepare callback, and tab selections switch the sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpManager : MonoBehaviour
{
	public Image itsContent;
	public Texture2D itsAlphaTexture;

	private Sprite[] itsHelpContents;

	private int itsCurrentPage;

	private void Start()
	{
		GetComponent<DialogManager>()
			.SetDelegate(PrepareHelp, FinishHelp);
		GetComponent<UiTabButton>().SetDelegate(PageMove);
	}

	private void PageMove(int thePage)
	{
		itsCurrentPage = thePage;
		// Before the sprites exist only the page is kept; MakeSprites then shows it.
		if (itsHelpContents != null)
		{
			itsContent.sprite = itsHelpContents[thePage];
		}
	}

	private void MakeSprites()
	{
		Texture2D texture2D;
		Vector2 center = new Vector2(0.5f, 0.5f);
		float ppu = 100.0f;
		SpriteMeshType meshType = SpriteMeshType.FullRect;

		itsHelpContents = new Sprite[4];
		texture2D = AlphaTextureUtil.MakeWhiteTexture(itsAlphaTexture);

		Rect rect;

		for (int i = 0; i < 2; i++)
		{
			for (int j = 0; j < 2; j++)
			{
				// Pages run left to right, then down: column i at x 0 or 512, row j at y 562 or
				// 50, so page 2 is bottom-left.
				int order = j * 2 + i;
				rect = new Rect(i * 512, 562 - j * 512, 510, 462);
				itsHelpContents[order] = Sprite.Create(texture2D, rect, center, ppu, 0, meshType);
			}
		}

		itsContent.sprite = itsHelpContents[itsCurrentPage];
	}

	private void PrepareHelp()
	{
		if (itsHelpContents == null)
		{
			MakeSprites();
		}
	}

	private void FinishHelp() { }
}
