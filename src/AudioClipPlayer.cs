/*
 * Plays the move and clear sound effects through static calls, using the clip and volume fields of
 * the last instance whose Awake ran and that object's AudioSource.
 */
using UnityEngine;

public class AudioClipPlayer : MonoBehaviour
{
    public AudioClip itsMoveClip;
    public float itsMoveVolume;
    public AudioClip itsClearClip;
    public float itsClearVolume;

    private static AudioClipPlayer itsPlayerInstance ;
    private static AudioSource     itsAudio;

    private void Awake()
    {
        itsPlayerInstance   = this;
        itsAudio            = this.GetComponent<AudioSource>();
    }

    /// <summary>
    /// Requires Awake to have run first.
    /// </summary>
    public static void PlayMove()
    {
        itsAudio.PlayOneShot( itsPlayerInstance.itsMoveClip, itsPlayerInstance.itsMoveVolume );
    }

    public static void PlayClear()
    {
        itsAudio.PlayOneShot( itsPlayerInstance.itsClearClip, itsPlayerInstance.itsClearVolume );
    }
}
