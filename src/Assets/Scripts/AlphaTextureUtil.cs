/*
 * Builds a white RGBA32 texture of the same size, without mipmaps, whose alpha comes only from the
 * source's red channel.
 */
using UnityEngine;

public class AlphaTextureUtil
{
    public static Texture2D MakeWhiteTexture(Texture2D theAlphaTexture)
    {
        Texture2D   aTexture = new Texture2D(theAlphaTexture.width, theAlphaTexture.height, TextureFormat.RGBA32, false);

        Color32[]   aColorArrey = theAlphaTexture.GetPixels32();
        int         aLength = aColorArrey.Length;

        Color32 aMask = new Color32(0xFF, 0xFF, 0xFF, 0xFF);

        for(int i = 0; i< aLength; i ++)
        {
            // Red 0 gives alpha 255, which is opaque white, and red 255 gives alpha 0; green, blue
            // and the source alpha are ignored.
            aMask.a = (byte)(255 - aColorArrey[i].r);
            aColorArrey[i] = aMask;
        }

        aTexture.SetPixels32(aColorArrey);
        aTexture.Apply();


        return aTexture;
    }
}
