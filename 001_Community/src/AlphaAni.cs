/*
 * Keeps this object's UISprite at the Alpha value, rewriting only its alpha channel on frames
 * where the two differ.
 */
using UnityEngine;

public class AlphaAni : MonoBehaviour
{
    private UISprite mSprite;
    public float Alpha;

    void Awake()
    {
        mSprite = GetComponent<UISprite>();
    }

    void Update()
    {
        if (mSprite.color.a != Alpha)
        {
            mSprite.color = new Color(mSprite.color.r, mSprite.color.g, mSprite.color.b, Alpha);
        }
    }
}
