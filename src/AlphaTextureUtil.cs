/*
 * Builds an all-white RGBA32 texture the same size as a mask texture, with each pixel's alpha
 * taken as one minus the mask's red channel, so dark mask pixels become opaque and light ones
 * transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlphaTextureUtil
{
  public static Texture2D MakeWhiteTexture(Texture2D theAlphaTexture)
  {
    int width = theAlphaTexture.width;
    int height = theAlphaTexture.height;

    Texture2D texture2D = new Texture2D(width, height, TextureFormat.RGBA32, false);

    Color pixel;
    Color whitePixel = new Color(1.0f, 1.0f, 1.0f, 1.0f);

    for (int y = 0; y < height; y++)
    {
      for (int x = 0; x < width; x++)
      {
        pixel = theAlphaTexture.GetPixel(x, y);
        // Red 0.25 in the mask yields alpha 0.75; green, blue and the mask's own alpha are
        // ignored.
        whitePixel.a = 1 - pixel.r;
        texture2D.SetPixel(x, y, whitePixel);
      }
    }

    texture2D.Apply();

    return texture2D;
  }
}
