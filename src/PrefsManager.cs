/*
 * Registers with the DialogManager on this object so its prepare callback enables the field size,
 * color mode, volume and screen size controls and its finish callback disables them again.
 */
using UnityEngine;

public class PrefsManager : MonoBehaviour
{
	void Start()
	{
		GetComponent<DialogManager>()
			.SetDelegate(PreparePrefs, FinishPrefs);
	}

	private void PreparePrefs()
	{
		GetComponent<FieldSizeSelector>().SetActive(true);
		GetComponent<ColorModeSelector>().SetActive(true);
		GetComponent<AudioVolumeSettingSd>().SetOperationAvail(true);
		GetComponent<ScreenSizeSelectorTg>().SetOperationAvail(true);
	}

	private void FinishPrefs()
	{
		GetComponent<FieldSizeSelector>().SetActive(false);
		GetComponent<ColorModeSelector>().SetActive(false);
		GetComponent<AudioVolumeSettingSd>().SetOperationAvail(false);
		GetComponent<ScreenSizeSelectorTg>().SetOperationAvail(false);
	}
}
