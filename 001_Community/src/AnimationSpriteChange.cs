/*
 * Builds NGUI sprite names from m_BaseName plus a two-digit suffix: SpriteChange picks a random
 * suffix 01 to 05, and SetSelectSprite stores a suffix that SetSprite applies later.
 */
using UnityEngine;

public class AnimationSpriteChange : MonoBehaviour
{
    public UISprite m_Sprite;
    public string m_BaseName;
    public string m_SpriteName;

    void SpriteChange()
    {
        // The integer Range excludes its upper bound, so Idx is 1 to 5, and "D2" pads it, e.g. 3
        // becomes "03".
        int Idx = UnityEngine.Random.Range(1, 6);
        m_Sprite.spriteName = m_BaseName + Idx.ToString("D2");
    }

    void SetSprite()
    {
        if(m_SpriteName != null)
            m_Sprite.spriteName = m_BaseName + m_SpriteName;
    }

    void SetSelectSprite(int index)
    {
        m_SpriteName = index.ToString("D2");
    }
}
