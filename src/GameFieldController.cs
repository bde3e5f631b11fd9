/*
 * Runs the puzzle field by building a pool of 77 cells, laying the active ones out as a square of
 * the chosen size with a rim, and turning key and sensor input into moves. A move animates the
 * cell group through CellGroupMotor, whose stop delegate shifts every cell's status in three
 * passes and checks for a clear. Shuffle and reset are coroutines that hide the cells, act, and
 * show them again. The busy flag refuses new commands once one starts, the block flag pauses
 * directional input alone, and the field size persists through PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class GameFieldController : MonoBehaviour
{
    /// <summary>
    /// Seven rows of 9 plus 7 cells below and 7 above: 63 + 14 = 77, enough for the largest field
    /// with its rim.
    /// </summary>
    private static readonly int itsPoolSize = 7 * 11;

    private GameCellController[] itsCellPool = new GameCellController[itsPoolSize];

    private int itsFieldSize = 4;

    public CellGroupMotor       itsCellGroup ;
    public FieldFrameController itsFieldFrame;

    public FrictionSensor         itsFrictionSensor;
    public SensorPlaneController  itsFrictionPlane ;

    public TitleAction            itsGameTitle;

    public GameObject             itsCellPrefab ;
    public UiButtonSwitcher       itsShuffleButton;
    public UiButtonSwitcher       itsResetButton;

    private readonly string itsPrefsKey = "UserPrefs_FieldSize";

    private int   itsMoveDirection ;
    private bool  itsBusyFlag ;
    private bool  itsActiveFlag ;
    private bool  itsBlockFlag ;
    private bool  itsMntFlag ;

    private void Awake()
    {
        // Saved sizes outside 3 to 7 are clamped, e.g. a stored 9 becomes 7; a missing key gives
        // 4.
        itsFieldSize    = Mathf.Clamp( PlayerPrefs.GetInt( itsPrefsKey, itsFieldSize ), 3, 7 );
    }

    private void Start()
    {
        GameObject theCell ;
        Transform  theGameCells = this.transform.Find( "GameCells" );

        Vector3   theStartPosition = new Vector3( 0.0f, -5.0f, 0.0f );

        // Must precede Instantiate, because each cell's Awake registers into the table this sizes.
        GameCellController.SetupCells( itsPoolSize );

        for ( int i = 0; i < itsPoolSize; ++i ){
            theCell = Instantiate( itsCellPrefab, theGameCells );
            theCell.name = "Cell_" + i.ToString("D2");
            theStartPosition.x = i;
            theCell.transform.localPosition = theStartPosition;
            itsCellPool[i] = theCell.GetComponent<GameCellController>();
        }

        int a ;
        int b ;

        // Neighbor order 0 up, 1 right, 2 down, 3 left matches CellGroupMotor's direction indices;
        // only positions 1 to 7 get links.
        for ( b = 1; b < 8; ++b ){
            for ( a = 1; a < 8; ++a ){
                GameCellController[]  theNeighbor = new GameCellController[4];
                theNeighbor[0] = this.CellByPos( a,   b+1 );
                theNeighbor[1] = this.CellByPos( a+1, b   );
                theNeighbor[2] = this.CellByPos( a,   b-1 );
                theNeighbor[3] = this.CellByPos( a-1, b   );
                this.CellByPos(a,b).SetNeighbor( theNeighbor );
            }
        }

        itsCellGroup.SetDelegate( this.CellStopped );
        this.GetComponent<ArrowKeyInput>().SetDelegate( this.ArrowKeyPressed );
        itsFrictionSensor.SetDelegate( this.FrictionInput );
    }

    /// <summary>
    /// Row 0 holds x 1 to 7 in slots 0 to 6, rows 1 to 7 hold x 0 to 8 in slots 7 to 69, and row 8
    /// holds x 1 to 7 in slots 70 to 76; e.g. (0,1) gives 9 + 0 - 2 = 7.
    /// </summary>
    private GameCellController CellByPos( int thePosX, int thePosY )
    {
        int   theItemPos ;

        if ( thePosY == 0 )
            theItemPos = thePosX - 1;
        else if ( thePosY == 8 )
            theItemPos = 69 + thePosX;
        else
            theItemPos = thePosY * 9 + thePosX - 2;

        return itsCellPool[theItemPos];
    }

    private void MoveCell( int theDirection )
    {
        if ( itsActiveFlag && ! itsBusyFlag ){
            this.BusyIn();
            itsMoveDirection = theDirection;
            itsCellGroup.MoveCell( theDirection );
        }
    }

    // 停止手続きの分割
    // 1)近隣設定    plot   : turnover -> preset
    // 2)状態更新    update : preset -> update
    // 3)リムの処理  rimProc: update -> setup

    private void CellStopped()
    {
        // Cells read from the side opposite the move, e.g. move 1 (right) gives 3, so each cell
        // copies its left neighbor.
        int   theDirection = ( itsMoveDirection + 2 ) % 4;

        int   a ;

        // 近隣予約
        for ( a = 0; a < itsPoolSize; ++a ){
            itsCellPool[a].CellStopped1( theDirection );
        }

        // 状態変更
        for ( a = 0; a < itsPoolSize; ++a ){
            // The write pass runs only after every cell has read its neighbor, so no cell copies a
            // value already shifted in this step.
            itsCellPool[a].CellStopped2();
        }

        // リム処理
        for ( a = 0; a < itsPoolSize; ++a ){
            // Rims update last so they mirror the new interior, which the next move's read pass
            // pulls in.
            itsCellPool[a].CellStopped3();
        }

        bool  theCheck = true ;

        // クリアチェック
        for ( a = 0; a < itsPoolSize; ++a ){
            if ( itsCellPool[a].GetRemain() ){
                theCheck = false;
                break;
            }
        }

        // Suppressed while a shuffle runs, so only a real move plays the clear sound.
        if ( theCheck && ! itsMntFlag ){
            AudioClipPlayer.PlayClear();
        }

        this.BusyOut();
    }

    private void BusyIn()
    {
        itsBusyFlag   = true;
    }

    private void BusyOut()
    {
        itsBusyFlag   = false;
    }

    public void CommandShuffle()
    {
        if ( itsActiveFlag && ! itsBusyFlag ){
            this.BusyIn();
            this.StartCoroutine( "ShuffleSequence" );
        }
    }

    private IEnumerator ShuffleSequence()
    {
        yield return null;

        itsMntFlag = true;

        for ( int a = 0; a < itsPoolSize; ++a ){
            itsCellPool[a].HideCell();
        }

        yield return new WaitForSeconds( 0.1f );

        // Thirty random steps run in one frame with no animation, going straight to the stop
        // handler; Random.Range with int bounds returns 0 to 3.
        for ( int a = 0; a < 30; ++a ){
            // PRESET
            itsMoveDirection = Random.Range( 0, 4 );

            // UPDATE
            this.CellStopped();
        }

        for ( int a = 0; a < itsPoolSize; ++a ){
            itsCellPool[a].ShowCell();
        }

        itsMntFlag = false;

        yield return null;

        this.BusyOut();
    }

    public void CommandReset()
    {
        if ( itsActiveFlag && ! itsBusyFlag ){
            this.BusyIn();
            this.StartCoroutine( "ResetSequence" );
        }
    }

    private IEnumerator ResetSequence()
    {
        yield return null;

        itsMntFlag = true;

        for ( int a = 0; a < itsPoolSize; ++a ){
            itsCellPool[a].HideCell();
        }

        yield return new WaitForSeconds( 0.1f );

        for ( int a = 0; a < itsPoolSize; ++a ){
            // Interior cells return to 0 and rim cells to 1; no clear check runs here.
            itsCellPool[a].ResetCell();
            itsCellPool[a].ShowCell();
        }

        itsMntFlag = false;

        yield return null;

        this.BusyOut();
    }

    private void ArrowKeyPressed( int theDirection )
    {
        if ( itsActiveFlag && ! itsBlockFlag && ! itsBusyFlag ){
            this.MoveCell( theDirection );
        }
    }

    private void FrictionInput( int theDirection )
    {
        if ( itsActiveFlag && ! itsBlockFlag && ! itsBusyFlag ){
            this.MoveCell( theDirection );
        }
    }

    public void SetActive( bool theValue )
    {
        itsActiveFlag = theValue;

        if ( theValue ){
            this.SetupCellTable();
            itsGameTitle?.CloseTitle();
        }

        itsShuffleButton.SetInteractable( theValue );
        itsResetButton.SetInteractable( theValue );
    }

    public void SetBlock( bool theValue )
    {
        itsBlockFlag = theValue;
    }

    /// <summary>
    /// Every cell is deactivated and returned to its pool position first, so cells outside the new
    /// square are left inactive there.
    /// </summary>
    public void ChangeFieldSize( int theSize )
    {
        for ( int a = 0; a < itsPoolSize; ++a ){
            itsCellPool[a].ReplaceCell();
        }

        itsFieldSize    = theSize;

        PlayerPrefs.SetInt( itsPrefsKey, itsFieldSize );

        this.SetupCellTable();
    }

    public int RefFieldSize()
    {
        return itsFieldSize;
    }

    private void SetupCellTable()
    {
        // Centers the square: size 4 gives -2.5, so x runs from -2.5 at k 0 to 2.5 at k 5.
        float theHalfSize  = ( -1 - itsFieldSize ) * 0.5f;

        Vector3  theStart = new Vector3( theHalfSize, theHalfSize, 0.0f );
        Vector3  theLocal = new Vector3( 0.0f, 0.0f, 0.0f );

        for ( int i = 1; i < itsFieldSize+1; ++i ){
            theLocal.y  = i;

            for ( int k = 1; k < itsFieldSize+1; ++k ){
                GameCellController theCell = this.CellByPos( k, i );

                theLocal.x  = k;
                theCell.transform.localPosition = theStart + theLocal;
                theCell.PlaceCell( null );
            }

            GameCellController theCell0 = this.CellByPos( 0, i );

            theLocal.x  = 0;
            theCell0.transform.localPosition = theStart + theLocal;
            // Each side rim links to the far side's edge cell in the mirrored row, e.g. size 4,
            // row 1: left rim (0,1) links to (4,4) and right rim (5,1) links to (1,4).
            theCell0.PlaceCell( this.CellByPos( itsFieldSize, itsFieldSize+1-i ) );

            int k1 = itsFieldSize+1;
            GameCellController theCell1 = this.CellByPos( k1, i );

            theLocal.x  = k1;
            theCell1.transform.localPosition = theStart + theLocal;
            theCell1.PlaceCell( this.CellByPos( 1, itsFieldSize+1-i ) );

        }


        for ( int i = 1; i < itsFieldSize+1; ++i ){
            theLocal.x  = i;

            GameCellController theCell0 = this.CellByPos( i, 0 );

            theLocal.y   = 0;
            theCell0.transform.localPosition = theStart + theLocal;
            // Bottom and top rims link likewise to the far row with x mirrored, e.g. size 4: (1,0)
            // links to (4,4) and (1,5) links to (4,1).
            theCell0.PlaceCell( this.CellByPos( itsFieldSize+1-i, itsFieldSize ) );

            int k1 = itsFieldSize+1;
            GameCellController theCell1 = this.CellByPos( i, k1 );

            theLocal.y  = k1;
            theCell1.transform.localPosition = theStart + theLocal;
            theCell1.PlaceCell( this.CellByPos( itsFieldSize+1-i, 1 ) );

        }

        itsFieldFrame.SetFrameSize( itsFieldSize );
        itsFrictionPlane.SetFieldSize( itsFieldSize );
    }
}
