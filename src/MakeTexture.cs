/*
 * Builds a width by height Texture2D filled with one colour and calls Apply, which uploads the
 * pixels, before returning it.
 */
using UnityEngine;

public static class MakeTexture 
{
    public static Texture2D MakeTex( int width, int height, Color col )
    {
        Color[] pix = new Color[width * height];
        for( int i = 0; i < pix.Length; ++i )
        {
            pix[ i ] = col;
        }
        Texture2D result = new Texture2D( width, height );
        result.SetPixels( pix );
        result.Apply();
        return result;
    }
}
