/*
 * Pairs a profile texture with an integer index; the parameterless constructor leaves the texture
 * null and the index zero.
 */
using UnityEngine;

public class FBProfileInfo {
    public Texture2D FBProfileTexture;
    public int Index;

    public FBProfileInfo() { }
    public FBProfileInfo(Texture2D _FBProfileTexture, int _Index)
    {
        FBProfileTexture = _FBProfileTexture;
        Index = _Index;
    }
}
