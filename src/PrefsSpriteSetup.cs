/*
 * Skins the preferences dialog once in Awake with sprites from DialogSpriteProvider, then removes
 * itself. The four setting panels under PrefsPanel all take frame 0 and labels 0 to 3 in the order
 * field size, color mode, audio volume, window size; the volume slider, close button and toggles
 * are set up through UiSpriteUtil.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrefsSpriteSetup : MonoBehaviour
{
	private void Awake()
	{
		Sprite[] buttons = DialogSpriteProvider.GetButtons();
		Sprite[] labels = DialogSpriteProvider.GetUiLabel();

		Sprite[] frames = DialogSpriteProvider.GetFrame();

		Transform panelTr = transform.Find("PrefsPanel");

		Transform fieldSizeTr = panelTr.Find("FieldSizePanel");
		Transform colorModeTr = panelTr.Find("ColorModePanel");
		Transform audioVolumeTr = panelTr.Find("AudioVolumePanel");
		Transform winSizeTr = panelTr.Find("WinSizePanel");

		panelTr.GetComponent<Image>().sprite = DialogSpriteProvider.GetPlane();

		fieldSizeTr.GetComponent<Image>().sprite = frames[0];
		fieldSizeTr.Find("FieldSizeLabel").GetComponent<Image>().sprite = labels[0];

		colorModeTr.GetComponent<Image>().sprite = frames[0];
		colorModeTr.Find("ColorModeLabel").GetComponent<Image>().sprite = labels[1];

		audioVolumeTr.GetComponent<Image>().sprite = frames[0];
		audioVolumeTr.Find("AudioVolumeLabel").GetComponent<Image>().sprite = labels[2];

		UiSpriteUtil.SetupSliderT(
			audioVolumeTr.Find("AudioVolumeSlider"), DialogSpriteProvider.GetSlider());

		UiSpriteUtil.SetupButtonS(panelTr.Find("CloseButton"), buttons, 0);

		winSizeTr.GetComponent<Image>().sprite = frames[0];
		winSizeTr.Find("WinSizeLabel").GetComponent<Image>().sprite = labels[3];

		UiSpriteUtil.SetupButtonS(panelTr.Find("CloseButton"), buttons, 0);

		UiSpriteUtil.SetupTogglesT(
			panelTr, DialogSpriteProvider.GetToggle());

		// Removes only this component, leaving the assigned sprites in place.
		Destroy(this);
	}
}
