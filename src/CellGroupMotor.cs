/*
 * Slides the cell group one unit in a direction and then snaps it back to its start position. In
 * that same frame it calls the stop delegate, so the visible slide is replaced by a logical shift
 * of cell states. SetDelegate must run before the first move.
 */
using UnityEngine;
using System.Collections;

public class CellGroupMotor : MonoBehaviour
{
    /// <summary>
    /// Direction index: 0 up, 1 right, 2 down, 3 left.
    /// </summary>
    private readonly Vector3[] itsMoveVector =
    {
        Vector3.up, Vector3.right, Vector3.down, Vector3.left,
    };

    private Transform itsTransform;
    private Vector3   itsBasePosition;

    private int  itsMoveDirection ;

    private System.Action itsStopSignal;

    private void Awake()
    {
        itsTransform    = this.transform;
        itsBasePosition = itsTransform.localPosition;
    }

    public void MoveCell( int theDirection )
    {
        itsMoveDirection = theDirection;

        AudioClipPlayer.PlayMove();

        this.StartCoroutine( "MoveCellSequence" );
    }

    private IEnumerator MoveCellSequence()
    {
        yield return null;

        float theMoveRate = 0.0f;

        while ( true ){
            // The rate grows by 5 per second of frame time, so a slide takes about 0.2 seconds
            // before the snap at 1.
            theMoveRate += 5.0f * Time.deltaTime;

            if ( 1.0f <= theMoveRate ){
                itsTransform.localPosition = itsBasePosition + itsMoveVector[itsMoveDirection];
                break;
            }

            itsTransform.localPosition = itsBasePosition + itsMoveVector[itsMoveDirection] * theMoveRate;

            yield return null;
        }

        yield return null;

        itsTransform.localPosition = itsBasePosition;

        itsStopSignal();
    }

    public void SetDelegate( System.Action theStopSignal )
    {
        itsStopSignal = theStopSignal;
    }
}
