/*
 * Lays out an eight-piece sprite frame, four corners and four edges, around the field and resizes
 * it to the field size. Awake finds the pieces by child name and gives them the field frame
 * sprites, and SetFrameSize then places and stretches them. For every size the inner edge of the
 * frame sits at half the field size from the center and the outer edge at 4.5 units.
 */
using UnityEngine;

public class FieldFrameController : MonoBehaviour
{
    private Transform      itsTransformUL;
    private Transform      itsTransformUC;
    private Transform      itsTransformUR;
    private Transform      itsTransformCL;
    private Transform      itsTransformCR;
    private Transform      itsTransformDL;
    private Transform      itsTransformDC;
    private Transform      itsTransformDR;

    private SpriteRenderer itsRendererUL ;
    private SpriteRenderer itsRendererUC ;
    private SpriteRenderer itsRendererUR ;
    private SpriteRenderer itsRendererCL ;
    private SpriteRenderer itsRendererCR ;
    private SpriteRenderer itsRendererDL ;
    private SpriteRenderer itsRendererDC ;
    private SpriteRenderer itsRendererDR ;

    private void Awake()
    {
        Transform  theTransform = this.transform;

        // Find returns null for a missing child and the GetComponent call on it then throws, so
        // all eight children must exist under these exact names.
        itsTransformUL = theTransform.Find( "FrameUL" );
        itsRendererUL  = itsTransformUL.GetComponent<SpriteRenderer>();

        itsTransformUC = theTransform.Find( "FrameUC" );
        itsRendererUC  = itsTransformUC.GetComponent<SpriteRenderer>();

        itsTransformUR = theTransform.Find( "FrameUR" );
        itsRendererUR  = itsTransformUR.GetComponent<SpriteRenderer>();

        itsTransformCL = theTransform.Find( "FrameCL" );
        itsRendererCL  = itsTransformCL.GetComponent<SpriteRenderer>();

        itsTransformCR = theTransform.Find( "FrameCR" );
        itsRendererCR  = itsTransformCR.GetComponent<SpriteRenderer>();

        itsTransformDL = theTransform.Find( "FrameDL" );
        itsRendererDL  = itsTransformDL.GetComponent<SpriteRenderer>();

        itsTransformDC = theTransform.Find( "FrameDC" );
        itsRendererDC  = itsTransformDC.GetComponent<SpriteRenderer>();

        itsTransformDR = theTransform.Find( "FrameDR" );
        itsRendererDR  = itsTransformDR.GetComponent<SpriteRenderer>();

        // Sprite indices follow the declaration order: upper row left to right, then middle left
        // and right, then lower row left to right.
        Sprite[]  theSprite = GameSpriteProvider.GetFieldFrame();

        itsRendererUL.sprite = theSprite[0];
        itsRendererUC.sprite = theSprite[1];
        itsRendererUR.sprite = theSprite[2];
        itsRendererCL.sprite = theSprite[3];
        itsRendererCR.sprite = theSprite[4];
        itsRendererDL.sprite = theSprite[5];
        itsRendererDC.sprite = theSprite[6];
        itsRendererDR.sprite = theSprite[7];
    }

    public void SetFrameSize( int theSize )
    {
        // Carry-over is how far the size falls below 7, the largest size the field accepts.
        int theCarryOver = 7 - theSize;

        // Size 7 gives wall 4 and edge 1, so a corner spans 3.5 to 4.5. Size 3 gives carry-over 4,
        // wall 3 and edge 3, so a corner spans 1.5 to 4.5.
        float theWallPosition     = 4.0f - 0.25f * theCarryOver;
        float theNegativePosition = -theWallPosition;

        float theEdgeSize = 1.0f + 0.5f * theCarryOver;

        Vector2 vSquare = new Vector2( theEdgeSize, theEdgeSize );
        // Edge pieces are as long as the field is wide and as thick as a corner; size only takes
        // effect when the renderer draws in sliced or tiled mode.
        Vector2 vWide   = new Vector2( theSize,     theEdgeSize );
        Vector2 vHigh   = new Vector2( theEdgeSize, theSize );

        itsTransformUL.localPosition  = new Vector3( theNegativePosition, theWallPosition, 0.0f );
        itsTransformUC.localPosition  = new Vector3( 0.0f, theWallPosition, 0.0f );
        itsTransformUR.localPosition  = new Vector3( theWallPosition, theWallPosition, 0.0f );
        itsTransformCL.localPosition  = new Vector3( theNegativePosition, 0.0f, 0.0f );
        itsTransformCR.localPosition  = new Vector3( theWallPosition, 0.0f, 0.0f );
        itsTransformDL.localPosition  = new Vector3( theNegativePosition, theNegativePosition, 0.0f );
        itsTransformDC.localPosition  = new Vector3( 0.0f, theNegativePosition, 0.0f );
        itsTransformDR.localPosition  = new Vector3( theWallPosition, theNegativePosition, 0.0f );

        itsRendererUL.size  = vSquare;
        itsRendererUC.size  = vWide;
        itsRendererUR.size  = vSquare;
        itsRendererCL.size  = vHigh;
        itsRendererCR.size  = vHigh;
        itsRendererDL.size  = vSquare;
        itsRendererDC.size  = vWide;
        itsRendererDR.size  = vSquare;
    }
}
