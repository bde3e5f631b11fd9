/*
 * Keeps a volume position from 0 to 1000, loaded from and saved to PlayerPrefs when a key is set,
 * and maps it exponentially onto the global AudioListener volume.
 */
using UnityEngine;

public class AudioVolumeManager : MonoBehaviour
{
  public string itsPrefsKey;
  public int itsDefaultPosition;

  private int itsCurrentPosition;

  private void Awake()
  {
    if (0 < itsPrefsKey.Length)
    {
      itsCurrentPosition = Mathf.Clamp(PlayerPrefs.GetInt(itsPrefsKey, itsDefaultPosition), 0, 1000);
    }
    else
    {
      itsCurrentPosition = Mathf.Clamp(itsDefaultPosition, 0, 1000);
    }

    SetAudioVolume(itsCurrentPosition);
  }

  public void SetVolumePosition(int thePosition)
  {
    itsCurrentPosition = Mathf.Clamp(thePosition, 0, 1000);
    SetAudioVolume(itsCurrentPosition);
  }

  public int LinearToPosition(float theLinearPosition)
  {
    // Inverse of SetAudioVolume: linear 0.0905 gives log101(10.05) × 1000 = 500.
    return Mathf.RoundToInt(
      Mathf.Log(theLinearPosition * 100 + 1, 101) * 1000);
  }

  public int RefVolumePosition()
  {
    return itsCurrentPosition;
  }

  public void SavePrefs()
  {
    if (0 < itsPrefsKey.Length)
    {
      PlayerPrefs.SetInt(itsPrefsKey, itsCurrentPosition);
    }
  }

  private void SetAudioVolume(int thePosition)
  {
    // Position 0 gives 0, 500 gives (√101 − 1) / 100 ≈ 0.09, and 1000 gives 1.
    AudioListener.volume =
      Mathf.Clamp01((Mathf.Pow(101, thePosition * 0.001f) - 1) / 100);
  }
}
