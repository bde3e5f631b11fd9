/*
 * Cuts the dialog UI sprites out of one base texture in Awake and keeps them in static arrays that
 * the static getters hand out. Every sprite uses a centered pivot and 200 pixels per unit, and
 * most also carry a 16 pixel border on each side for sliced drawing. The getters return the shared
 * arrays themselves, so callers see null slots until Awake has run, and any write by one caller
 * changes what all others get.
 */
using UnityEngine;

public class DialogSpriteProvider : MonoBehaviour
{
    public Texture2D itsBaseTexture;

    private static Sprite[] itsButtons  = new Sprite[8];
    private static Sprite[] itsTabLabel = new Sprite[4];
    private static Sprite[] itsSlider   = new Sprite[3];
    private static Sprite[] itsToggle   = new Sprite[2];
    private static Sprite[] itsUiLabel  = new Sprite[4];
    private static Sprite[] itsFrame    = new Sprite[2];

    private static Sprite   itsTabLine;
    private static Sprite   itsPlane;

    private void Awake()
    {
        Vector2  thePivot = new Vector2( 0.5f, 0.5f );
        float    thePpu   = 200;

        // FullRect keeps the whole rectangle as the mesh, which border-based sliced drawing relies
        // on.
        SpriteMeshType  theMesh   = SpriteMeshType.FullRect;
        Vector4         theBorder = new Vector4( 16, 16, 16, 16 );

        // Four rows 64 pixels apart, at y 194, 130, 66 and 2, each 60 pixels tall.
        for ( int i = 0; i < 4; ++i ){
            int  theRow = 194 - i * 64;

            Rect  theButton = new Rect( 258, theRow, 60, 60 );
            // Slots 0 to 3 are cut without a border; slots 4 to 7 come from another column and are
            // cut with the border.
            itsButtons[i]   = Sprite.Create( itsBaseTexture, theButton, thePivot, thePpu, 0, theMesh );

            Rect  theButtonB = new Rect( 130, theRow, 60, 60 );
            itsButtons[i+4]  = Sprite.Create( itsBaseTexture, theButtonB, thePivot, thePpu, 0, theMesh, theBorder );

            Rect  theTabLabel = new Rect( 2, theRow, 124, 60 );
            itsTabLabel[i]    = Sprite.Create( itsBaseTexture, theTabLabel, thePivot, thePpu, 0, theMesh );
        }

        itsSlider[0] = Sprite.Create( itsBaseTexture, new Rect( 322, 42, 36, 36 ), thePivot, thePpu, 0, theMesh, theBorder );
        // Slot 1 holds the same sprite object as slot 0.
        itsSlider[1] = itsSlider[0];
        itsSlider[2] = Sprite.Create( itsBaseTexture, new Rect( 362, 42, 36, 36 ), thePivot, thePpu, 0, theMesh, theBorder );
        itsToggle[0] = Sprite.Create( itsBaseTexture, new Rect( 324,  4, 32, 32 ), thePivot, thePpu, 0, theMesh, theBorder );
        itsToggle[1] = Sprite.Create( itsBaseTexture, new Rect( 372, 12, 16, 16 ), thePivot, thePpu, 0, theMesh, theBorder );

        itsUiLabel[0] = Sprite.Create( itsBaseTexture, new Rect( 322,  84, 124, 54 ), thePivot, thePpu, 0, theMesh, theBorder );
        itsUiLabel[1] = Sprite.Create( itsBaseTexture, new Rect( 322, 142, 124, 54 ), thePivot, thePpu, 0, theMesh, theBorder );
        itsUiLabel[2] = Sprite.Create( itsBaseTexture, new Rect( 322, 200, 124, 54 ), thePivot, thePpu, 0, theMesh, theBorder );

        // Slot 3 is a tall 60 by 252 region, unlike the 124 by 54 slots above it.
        itsUiLabel[3] = Sprite.Create( itsBaseTexture, new Rect( 450, 2, 60, 252 ), thePivot, thePpu, 0, theMesh, theBorder );

        itsFrame[0] = Sprite.Create( itsBaseTexture, new Rect( 194, 66, 60, 60 ), thePivot, thePpu, 0, theMesh, theBorder );
        itsFrame[1] = Sprite.Create( itsBaseTexture, new Rect( 194, 2, 60, 60 ), thePivot, thePpu, 0, theMesh, theBorder );

        // Unlike the plane, the tab line is created without a border.
        itsTabLine  = Sprite.Create( itsBaseTexture, new Rect( 194, 194, 60, 60 ), thePivot, thePpu, 0, theMesh );
        itsPlane    = Sprite.Create( itsBaseTexture, new Rect( 194, 130, 60, 60 ), thePivot, thePpu, 0, theMesh, theBorder );
    }

    public static Sprite[] GetButtons()
    {
        return itsButtons;
    }

    public static Sprite[] GetTabLabel()
    {
        return itsTabLabel;
    }

    public static Sprite[] GetSlider()
    {
        return itsSlider;
    }

    public static Sprite[] GetToggle()
    {
        return itsToggle;
    }

    public static Sprite[] GetUiLabel()
    {
        return itsUiLabel;
    }

    public static Sprite[] GetFrame()
    {
        return itsFrame;
    }

    public static Sprite GetTabLine()
    {
        return itsTabLine;
    }

    public static Sprite GetPlane()
    {
        return itsPlane;
    }
}
