/*
 * Keeps one puzzle cell's status, 0 or 1, and shows it through an animated sprite and a color;
 * static tables and a registry are shared by all cells. SetupCells must run before any cell is
 * instantiated, because Awake registers the cell and sets its sprite from those tables. A move is
 * applied by calling CellStopped1, then CellStopped2, then CellStopped3 on every cell, so all
 * reads finish before any write and rim cells follow the updated interior.
 */
using UnityEngine;
using System.Collections;

public class GameCellController : MonoBehaviour
{
    private static readonly Color[] itsColorB =
    {
        new Color( 0.0f, 0.0f, 0.0f, 1.0f ),
        new Color( 0.0f, 0.0f, 0.0f, 1.0f ),
    };
    private static readonly Color[] itsColorC =
    {
        new Color( 0.8f, 0.0f, 0.0f, 1.0f ),
        new Color( 0.0f, 0.0f, 1.0f, 1.0f ),
    };

    /// <summary>
    /// Counts registered cells; it is never reset, and registering more cells than the size given
    /// to SetupCells throws.
    /// </summary>
    private static int    itsOccurrenceCount = 0;

    private static string itsPrefsKey = "UserPrefs_ColorMode";

    private Transform      itsTransform;
    private SpriteRenderer itsRenderer;
    private Vector3        itsBasePosition;

    private int  itsStatus ;
    private int  itsNextStatus ;
    private int  itsAnimationPhase = 1;

    private GameCellController[] itsNeighborLink;
    private GameCellController   itsRimLink;

    private bool itsRimFlag;
    private bool itsActiveFlag;

    private static Sprite[] itsSprite;
    private static GameCellController[] itsOccurrence;

    private static Color[] itsColor;
    private static bool    itsColorMode;

    private void Awake()
    {
        itsOccurrence[itsOccurrenceCount++] = this;

        // 2つ以上アクティブになる事はないので最初のオブジェクトだけでコルーチンを起動する
        if ( itsOccurrenceCount == 1 ){
            this.StartCoroutine( "CellAnimationSequence" );
        }

        itsTransform  = this.transform;
        itsRenderer   = this.GetComponent<SpriteRenderer>();

        this.SetStatus( 0 );
    }

    /// <summary>
    /// Every 0.5 seconds flips the phase between 0 and 1 for all registered cells, starting with 0
    /// after one frame.
    /// </summary>
    private IEnumerator CellAnimationSequence()
    {
        int   theAnimationPhase = 1;

        yield return null;

        while ( true ){
            theAnimationPhase = ( theAnimationPhase + 1 ) % 2;

            for ( int i = 0; i < itsOccurrenceCount; ++i ){
                itsOccurrence[i].AnimationPhase( theAnimationPhase );
            }

            yield return new WaitForSeconds( 0.5f );
        }
    }

    private void Start()
    {
        itsBasePosition = itsTransform.position;
    }

    private void SetStatus( int theStatus )
    {
        itsStatus   = theStatus;
        // Two sprites per status: status 0 uses slots 0 and 1 and status 1 uses slots 2 and 3,
        // chosen by the animation phase.
        itsRenderer.sprite = itsSprite[theStatus*2+itsAnimationPhase];
        itsRenderer.color  = itsColor[theStatus];
    }

    private void AnimationPhase(  int thePhase )
    {
        itsAnimationPhase = thePhase;

        if ( itsActiveFlag ){
            itsRenderer.sprite = itsSprite[itsStatus*2+thePhase];
        }
    }

    private void SetColor()
    {
        if ( itsActiveFlag ){
            itsColor  = itsColorMode ? itsColorC : itsColorB;
            itsRenderer.color  = itsColor[itsStatus];
        }
    }

    public void CellStopped1( int theDirection )
    {
        if ( itsActiveFlag && ! itsRimFlag ){
            // The field passes the side opposite the move, so on a move to the right each cell
            // takes its left neighbor's status.
            itsNextStatus   = itsNeighborLink[theDirection].RefStatus();
        }
    }

    public void CellStopped2()
    {
        if ( itsActiveFlag && ! itsRimFlag ){
            this.SetStatus( itsNextStatus );
        }
    }

    public void CellStopped3()
    {
        if ( itsActiveFlag && itsRimFlag ){
            // A rim cell takes the inverse of its linked cell, e.g. a linked status of 0 gives 1.
            this.SetStatus( (itsRimLink.RefStatus()+1)%2 );
        }
    }

    public void ResetCell()
    {
        if ( itsActiveFlag ){
            this.SetStatus( itsRimFlag ? 1 : 0 );
        }
    }

    public void HideCell()
    {
        itsRenderer.enabled = false;
    }

    public void ShowCell()
    {
        itsRenderer.enabled = true;
    }

    public void PlaceCell( GameCellController theRimLink )
    {
        // A null rim link marks an interior cell, which starts at 0; rim cells start at 1, the
        // inverse of a fresh interior.
        itsRimFlag      = (theRimLink!=null);
        this.SetStatus( itsRimFlag ? 1 : 0 );
        itsRimLink      = theRimLink;
        itsActiveFlag   = true;
    }

    public void ReplaceCell()
    {
        itsActiveFlag       = false;
        // Returns to the pool position captured in Start; the status stays as it was.
        itsTransform.position = itsBasePosition;
    }

    public void SetNeighbor( GameCellController[] theNeighbor )
    {
        itsNeighborLink = theNeighbor;
    }

    public int RefStatus()
    {
        return itsStatus;
    }

    public bool GetRemain()
    {
        // True for an active interior cell still at 1; the field counts a clear when none remains.
        return itsActiveFlag && ! itsRimFlag && itsStatus==1;
    }

    public static void ChangeColorMode( bool theValue )
    {
        if ( theValue != itsColorMode ){
            itsColorMode = theValue;
            // Stored inverted: 0 means color mode on, which is also the default that SetupCells
            // reads.
            PlayerPrefs.SetInt( itsPrefsKey, itsColorMode ? 0 : 1 );

            for ( int i = 0; i < itsOccurrenceCount; ++i ){
                itsOccurrence[i].SetColor();
            }
        }
    }

    public static bool RefColorMode()
    {
        return itsColorMode;
    }

    public static void SetupCells( int theCellCount )
    {
        itsOccurrence = new GameCellController[theCellCount];
        itsSprite     = GameSpriteProvider.GetCell();

        itsColorMode  = ( PlayerPrefs.GetInt( itsPrefsKey, 0 ) == 0 );
        itsColor      = itsColorMode ? itsColorC : itsColorB;
    }
}
