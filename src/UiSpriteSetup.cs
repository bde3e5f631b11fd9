/*
 * Assigns GameSpriteProvider button sprites once in Awake, giving the five buttons offsets 0, 4,
 * 8, 12 and 16 into the button array, then removes this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiSpriteSetup : MonoBehaviour
{
	void Awake()
	{
		Sprite[] buttons = GameSpriteProvider.GetButtons();

		Transform myTr = transform;

		UiSpriteUtil.SetupButtonS(myTr.Find("ShuffleButton"), buttons, 0);
		UiSpriteUtil.SetupButtonS(myTr.Find("ResetButton"), buttons, 4);
		UiSpriteUtil.SetupButtonS(myTr.Find("PrefsButton"), buttons, 8);
		UiSpriteUtil.SetupButtonS(myTr.Find("HelpButton"), buttons, 12);
		UiSpriteUtil.SetupButtonS(myTr.Find("QuitButton"), buttons, 16);

		Destroy(this);
	}
}
