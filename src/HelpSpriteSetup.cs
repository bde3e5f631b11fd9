/*
 * Applies dialog sprites from DialogSpriteProvider to the children of HelpPanel once in Awake,
 * then removes itself. The four page buttons share button offset 4, the close button uses offset
 * 0, and labels 0 to 3 go to PageLabel1 to PageLabel4.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpSpriteSetup : MonoBehaviour
{
	private void Awake()
	{
		Sprite[] buttons = DialogSpriteProvider.GetButtons();
		Sprite[] labels = DialogSpriteProvider.GetTabLabel();
		Sprite pageLine = DialogSpriteProvider.GetTabLine();

		Transform panelTr = transform.Find("HelpPanel");

		panelTr.GetComponent<Image>().sprite = DialogSpriteProvider.GetPlane();

		panelTr.Find("PageLineL").GetComponent<Image>().sprite = pageLine;
		panelTr.Find("PageLineR").GetComponent<Image>().sprite = pageLine;

		UiSpriteUtil.SetupButtonS(panelTr.Find("PageButton1"), buttons, 4);
		UiSpriteUtil.SetupButtonS(panelTr.Find("PageButton2"), buttons, 4);
		UiSpriteUtil.SetupButtonS(panelTr.Find("PageButton3"), buttons, 4);
		UiSpriteUtil.SetupButtonS(panelTr.Find("PageButton4"), buttons, 4);

		UiSpriteUtil.SetupButtonS(panelTr.Find("CloseButton"), buttons, 0);

		panelTr.Find("PageLabel1").GetComponent<Image>().sprite = labels[0];
		panelTr.Find("PageLabel2").GetComponent<Image>().sprite = labels[1];
		panelTr.Find("PageLabel3").GetComponent<Image>().sprite = labels[2];
		panelTr.Find("PageLabel4").GetComponent<Image>().sprite = labels[3];

		// Only this component is destroyed; the GameObject and the sprites it assigned remain.
		Destroy(this);
	}
}
