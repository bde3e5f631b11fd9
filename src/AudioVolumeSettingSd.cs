/*
 * Binds a volume slider to the AudioVolumeManager on the same object. Slider changes set a target
 * position, and a coroutine glides the applied volume toward it while a LoopAudio test sound
 * plays. Both start on the first change and end, with a PlayerPrefs save and a fade-out, once the
 * mouse is up and the target is reached. The text shows position divided by ten.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioVolumeSettingSd : MonoBehaviour
{
	public UnityEngine.UI.Slider itsAudioVolumeSlider;
  public UnityEngine.UI.Text itsAudioVolumeDisplay;
  public bool isSelfAvail;

	private AudioVolumeManager itsAudioVolumeManager;
	private LoopAudio itsLoopAudio;

	private float itsTargetPosition;
	private float itsCurrentPosition;
	private bool isOperationAvail;
	private bool isAudioTestOn;

	private void Awake()
	{
		itsAudioVolumeManager = GetComponent<AudioVolumeManager>();
		itsLoopAudio = GetComponent<LoopAudio>();

		return;
	}

	private void Start()
	{
		// Awake of every component runs before Start, so the manager has already loaded its stored
		// position here.
		itsTargetPosition = itsAudioVolumeManager.RefVolumePosition();
		itsCurrentPosition = itsTargetPosition;

		itsAudioVolumeSlider.SetValueWithoutNotify(itsCurrentPosition);

		if (itsAudioVolumeDisplay)
		{
			itsAudioVolumeDisplay.text = (itsCurrentPosition / 10.0f).ToString("N0");
		}

		SetOperationAvail(isSelfAvail);

		return;
	}

	public void SetOperationAvail(bool theValue)
	{
		isOperationAvail = theValue;

		itsAudioVolumeSlider.interactable = theValue;
	}

  public void ChangeAudioVolume(float theValue)
  {
    if (isOperationAvail)
    {
      // isAudioTestOn keeps a second glide from starting while one is running; later changes only
      // move the target.
      if (!isAudioTestOn)
      {
        itsLoopAudio.PlayAudio(0.25f);
        isAudioTestOn = true;
        StartCoroutine("AudioTestSequence");
      }

      itsTargetPosition = theValue;

      if (itsAudioVolumeDisplay)
      {
        itsAudioVolumeDisplay.text = Mathf.RoundToInt(theValue / 10.0f).ToString();
      }
    }

    return;
  }

  private IEnumerator AudioTestSequence()
	{
		while (Input.GetMouseButton(0) || itsTargetPosition != itsCurrentPosition)
		{
			if (itsTargetPosition != itsCurrentPosition)
			{
				if (itsTargetPosition < itsCurrentPosition)
				{
					// At 4000 positions per second a full 0 to 1000 sweep takes 0.25 s, and the
					// clamp below stops it overshooting the target.
					itsCurrentPosition -= 4000 * Time.deltaTime;

					if (itsCurrentPosition < itsTargetPosition)
					{
						itsCurrentPosition = itsTargetPosition;
					}
				}
				else
				{
					itsCurrentPosition += 4000 * Time.deltaTime;

					if (itsTargetPosition < itsCurrentPosition)
					{
						itsCurrentPosition = itsTargetPosition;
					}
				}

				itsAudioVolumeManager.SetVolumePosition(
					Mathf.RoundToInt(itsCurrentPosition));
			}

			yield return null;
		}

		// Short delay before saving and fading out the test loop; a change during it glides on.
		yield return new WaitForSeconds(0.1f);

		if (itsTargetPosition != itsCurrentPosition)
		{
			// A fresh instance takes over and this one ends; isAudioTestOn stays true throughout.
			StartCoroutine("AudioTestSequence");
			yield break;
		}

		itsAudioVolumeManager.SavePrefs();
		isAudioTestOn = false;
		itsLoopAudio.StopAudio(0.5f);
  }
}
