/*
 * Plays the AudioSource on this object as a loop with linear fade-in and fade-out, moving through
 * OFF, START, ON and STOP. PlayAudio and StopAudio only change the phase and fade speed; one
 * PlaySequence coroutine, started from OFF, applies the fade each frame, then stops the source and
 * returns to OFF once the fade-out reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoopAudio : MonoBehaviour
{
	private enum enumLoopAudioPhase
	{
		OFF, START, ON, STOP
	}
	private AudioSource itsAudioSource;
	private float itsBaseVolume;
	private float itsVolumeRate;
	private float itsVolumeSpeed;
	private enumLoopAudioPhase itsPhase;
	private bool isActive;

	// Use this for initialization
	void Start()
	{
		itsAudioSource = GetComponent<AudioSource>();
		// The inspector volume is the full level; itsVolumeRate, from 0 to 1, scales it.
		itsBaseVolume = itsAudioSource.volume;
	}

	public void PlayAudio(float theDelay)
	{
		switch (itsPhase)
		{
			case enumLoopAudioPhase.OFF:
				itsPhase = enumLoopAudioPhase.START;
				if (0 < theDelay)
				{
					itsVolumeRate = 0;
					itsVolumeSpeed = 1 / theDelay;
				}
				else
				{
					itsVolumeRate = 1;
					itsVolumeSpeed = 1;
				}
				itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
				StartCoroutine("PlaySequence");
				break;

			case enumLoopAudioPhase.STOP:
				// Restarting during a fade-out keeps the current rate, so the still-running
				// coroutine fades up from that level, not from zero.
				itsPhase = enumLoopAudioPhase.START;
				if (0 < theDelay)
				{
					itsVolumeSpeed = 1 / theDelay;
				}
				else
				{
					itsVolumeRate = 1;
					itsVolumeSpeed = 1;
				}
				itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
				break;

			default:
				break;
		}
	}

	public void StopAudio(float theDelay)
	{
		switch (itsPhase)
		{
			case enumLoopAudioPhase.START:
			case enumLoopAudioPhase.ON:
				itsPhase = enumLoopAudioPhase.STOP;
				if (0 < theDelay)
				{
					// Speed is rate per second: a 0.5 s delay gives 2, so a fade from rate 0.6
					// takes 0.3 s.
					itsVolumeSpeed = 1 / theDelay;
				}
				else
				{
					itsVolumeRate = 0;
					itsVolumeSpeed = 1;
				}
				break;
		}
	}

	private IEnumerator PlaySequence()
	{
		itsAudioSource.Play();
		isActive = true;

		while (isActive)
		{
			switch (itsPhase)
			{
				case enumLoopAudioPhase.START:
					itsVolumeRate += itsVolumeSpeed * Time.deltaTime;
					if (1 < itsVolumeRate)
					{
						itsVolumeRate = 1;
						itsPhase = enumLoopAudioPhase.ON;
					}
					itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
					break;
				case enumLoopAudioPhase.STOP:

					itsVolumeRate -= itsVolumeSpeed * Time.deltaTime;
					if (itsVolumeRate < 0.0f)
					{
						itsVolumeRate = 0;
						isActive = false;
					}
					itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
					break;

				default:
					break;
			}
			if (isActive)
			{
				yield return null;
			}
		}

		itsAudioSource.Stop();
		itsPhase = enumLoopAudioPhase.OFF;
	}
}
