/*
 * Cuts the base texture into cell, frame, button, panel and title sprites in Awake and keeps them
 * in static fields read through static getters. The getters return the shared arrays themselves,
 * and before Awake runs they hold only nulls.
 */
using UnityEngine;

public class GameSpriteProvider : MonoBehaviour
{
	public Texture2D itsBaseTexture;

	private static Sprite[] itsCell = new Sprite[4];
	private static Sprite[] itsFieldFrame = new Sprite[8];
	private static Sprite[] itsButtons = new Sprite[20];
	private static Sprite itsPanel;
	private static Sprite itsTitle;

	private void Awake()
	{
		Vector2 center = new Vector2(0.5f, 0.5f);
		float ppu = 128f;
		float ppuS = 200f;
		SpriteMeshType meshType = SpriteMeshType.FullRect;
		Rect rect;

		Vector4 border = new Vector4(10f, 10f, 10f, 10f);

		for (int i = 0; i < 4; i++)
		{
			rect = new Rect(2 + i * 128, 386, 124, 124);
			itsCell[i] = Sprite.Create(itsBaseTexture, rect, center, ppu, 0, meshType);
		}

		// Frames come from a 3×3 grid of 32-pixel cells; this loop takes i 0 to 3 and the next
		// takes 5 to 8, skipping the middle cell 4.
		for (int i = 0; i < 4; i++)
		{
			rect = new Rect(1 + (i % 3) * 32, 353 - (i / 3) * 32, 30, 30);
			itsFieldFrame[i] = Sprite.Create(itsBaseTexture, rect, center, ppu, 0, meshType, border);
		}

		for (int i = 5; i < 9; i++)
		{
			rect = new Rect(1 + (i % 3) * 32, 353 - (i / 3) * 32, 30, 30);
			// Shifted down by one so eight frames fill indices 0 to 7; i = 5 lands at x 65, y 321,
			// index 4.
			itsFieldFrame[i - 1] = Sprite.Create(itsBaseTexture, rect, center, ppu, 0, meshType, border);
		}

		for (int i = 0; i < 4; i++)
		{
			rect = new Rect(260, 196 - 64 * i, 120, 56);
			itsButtons[i] = Sprite.Create(itsBaseTexture, rect, center, ppuS, 0, meshType);
			rect = new Rect(388, 196 - 64 * i, 120, 56);
			itsButtons[4 + i] = Sprite.Create(itsBaseTexture, rect, center, ppuS, 0, meshType);

			for (int j = 0; j < 3; j++)
			{
				rect = new Rect(68 + j * 64, 196 - 64 * i, 56, 56);
				// Each set of four sits at consecutive indices, one per row i: 0–3 and 4–7 are
				// wide, 8–11, 12–15 and 16–19 square; j 2, i 3 gives 19.
				itsButtons[j * 4 + i + 8] = Sprite.Create(itsBaseTexture, rect, center, ppuS, 0, meshType);
			}
		}

		itsPanel = Sprite.Create(itsBaseTexture, new Rect(68, 260, 28, 28), center, ppu, 0, meshType, border);

		itsTitle = Sprite.Create(itsBaseTexture, new Rect(98, 258, 412, 124), center, ppu, 0, meshType);
	}

	public static Sprite[] GetCell()
	{
		return itsCell;
	}

	public static Sprite[] GetFieldFrame()
	{
		return itsFieldFrame;
	}

	public static Sprite[] GetButtons()
	{
		return itsButtons;
	}

	public static Sprite GetPanel()
	{
		return itsPanel;
	}

	public static Sprite GetTitle()
	{
		return itsTitle;
	}
}
