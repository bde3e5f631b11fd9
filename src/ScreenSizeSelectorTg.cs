using UnityEngine;

/// <summary>
/// Toggle settings of the window size: a pick is applied at once and saved. Toggle i is the size
/// itsScreenWidth[i] by itsScreenHeight[i].
/// </summary>
public class ScreenSizeSelectorTg : MonoBehaviour
{
	public UiRadioButton itsRadioButton;
	public int[] itsScreenWidth;
	public int[] itsScreenHeight;
	public string itsPrefsKey;
	public bool isSelfAvail;

	private bool isOperationAvail;

	private void Start()
	{
		// A saved size outside the list is clamped into it.
		int size = Mathf.Clamp(PlayerPrefs.GetInt(itsPrefsKey, 0), 0, itsScreenWidth.Length - 1);

		Screen.SetResolution(itsScreenWidth[size], itsScreenHeight[size], false);

		itsRadioButton.Setup(SelectSize, size);

		SetOperationAvail(isSelfAvail);
	}

	public void SetOperationAvail(bool theValue)
	{
		isOperationAvail = theValue;

		itsRadioButton.SetOperationAvail(theValue);
	}

	private void SelectSize(int theToggle)
	{
		if (isOperationAvail)
		{
			Screen.SetResolution(itsScreenWidth[theToggle], itsScreenHeight[theToggle], false);
			PlayerPrefs.SetInt(itsPrefsKey, theToggle);
		}
	}
}
