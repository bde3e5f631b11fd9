using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Puts provider sprites on UI controls laid out as Unity's default button, slider and toggle.
/// </summary>
public class UiSpriteUtil
{
	/// <summary>
	/// A button takes four sprites from theBase: normal, highlighted, pressed and disabled.
	/// </summary>
	public static void SetupButtonS(Transform theButton, Sprite[] theSprites, int theBase)
	{
		theButton.GetComponent<Image>().sprite = theSprites[theBase];

		SpriteState state = new SpriteState();
		state.highlightedSprite = theSprites[theBase + 1];
		state.pressedSprite = theSprites[theBase + 2];
		state.disabledSprite = theSprites[theBase + 3];

		theButton.GetComponent<Button>().spriteState = state;
	}

	public static void SetupSliderT(Transform theSlider, Sprite[] theSprites)
	{
		theSlider.Find("Background").GetComponent<Image>().sprite = theSprites[0];
		theSlider.Find("Fill Area/Fill").GetComponent<Image>().sprite = theSprites[1];
		theSlider.Find("Handle Slide Area/Handle").GetComponent<Image>().sprite = theSprites[2];
	}

	/// <summary>
	/// Every toggle under the panel, inactive ones too, takes the background and checkmark sprites.
	/// </summary>
	public static void SetupTogglesT(Transform thePanel, Sprite[] theSprites)
	{
		foreach (Toggle toggle in thePanel.GetComponentsInChildren<Toggle>(true))
		{
			toggle.transform.Find("Background").GetComponent<Image>().sprite = theSprites[0];
			toggle.transform.Find("Background/Checkmark").GetComponent<Image>().sprite = theSprites[1];
		}
	}
}
