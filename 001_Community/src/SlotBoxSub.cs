/*
 * Tints one highlight box by payline number. SlotBox finds this component on a box it has just
 * activated and calls SetBoxColors. That method picks one of 30 fixed colors from the number
 * modulo 30 and assigns it to the sprite.
 */
using UnityEngine;

public class SlotBoxSub : MonoBehaviour
{
    /// <summary>
    /// NGUI sprite that SetBoxColors recolors. It has to be assigned in the inspector, or the
    /// assignment at the end of SetBoxColors throws.
    /// </summary>
    public UISprite m_sprBox;

	void Start ()
    {
	    
	}
	
	void Update ()
    {
	    
	}

    /// <summary>
    /// 라인번호(1~30)에 해당하는 컬러를 지정
    /// </summary>
    /// <param name="nLineNum"></param>
    public void SetBoxColors(int nLineNum)
    {
        int nProcessNum = nLineNum % 30;
        // Alpha is 1 in every case, so each tint is fully opaque and only the RGB part differs
        // between lines.
        float fColorA = 1.0f;

        Color objColor;

        switch (nProcessNum)
        {
            // Case 0 serves every multiple of 30, including 0 itself.
            case 0:
                {
                    objColor = new Color(0.9257f, 0.6953f, 0f, fColorA);
                } break;

            case 1:
                {
                    objColor = new Color(0.996f, 0.996f, 0f, fColorA);
                } break;

            case 2:
                {
                    objColor = new Color(0.1679f, 0.7343f, 0.3632f, fColorA);
                } break;

            case 3:
                {
                    objColor = new Color(0.996f, 0.6562f, 0f, fColorA);
                } break;

            case 4:
                {
                    objColor = new Color(0.6835f, 0.2031f, 0.8671f, fColorA);
                } break;

            case 5:
                {
                    objColor = new Color(0.3984f, 0.7968f, 0.996f, fColorA);
                } break;

            case 6:
                {
                    objColor = new Color(0.1523f, 0.1679f, 0.75f, fColorA);
                } break;

            case 7:
                {
                    objColor = new Color(0.9726f, 0.2734f, 0.664f, fColorA);
                } break;

            case 8:
                {
                    objColor = new Color(0.6093f, 0f, 0.3828f, fColorA);
                } break;

            case 9:
                {
                    objColor = new Color(0.0039f, 0f, 0.7304f, fColorA);
                } break;

            case 10:
                {
                    objColor = new Color(0.996f, 0.2148f, 0f, fColorA);
                } break;

            case 11:
                {
                    objColor = new Color(0.039f, 0.5329f, 0f, fColorA);
                } break;

            case 12:
                {
                    objColor = new Color(0.8007f, 0.6093f, 0.9687f, fColorA);
                } break;

            case 13:
                {
                    objColor = new Color(0.8476f, 0.7421f, 0f, fColorA);
                } break;

            case 14:
                {
                    objColor = new Color(0.8164f, 0f, 0.9687f, fColorA);
                } break;

            case 15:
                {
                    objColor = new Color(0.2695f, 0.7734f, 0.9023f, fColorA);
                } break;

            case 16:
                {
                    objColor = new Color(0.996f, 0.4179f, 0.0625f, fColorA);
                } break;

            case 17:
                {
                    objColor = new Color(0.5117f, 0.8632f, 0.0859f, fColorA);
                } break;

            case 18:
                {
                    objColor = new Color(0f, 0.539f, 0.8945f, fColorA);
                } break;

            case 19:
                {
                    objColor = new Color(0.371f, 0.0625f, 0.6132f, fColorA);
                } break;

            case 20:
                {
                    objColor = new Color(0.2109f, 0.832f, 0.5703f, fColorA);
                } break;

            case 21:
                {
                    objColor = new Color(0.9101f, 0.996f, 0.4726f, fColorA);
                } break;

            case 22:
                {
                    objColor = new Color(0.996f, 0.1992f, 0.3945f, fColorA);
                } break;

            case 23:
                {
                    objColor = new Color(0f, 0.5976f, 0.996f, fColorA);
                } break;

            case 24:
                {
                    objColor = new Color(0.996f, 0.7031f, 0.7031f, fColorA);
                } break;

            case 25:
                {
                    objColor = new Color(0.7968f, 0.1992f, 0.7968f, fColorA);
                } break;

            case 26:
                {
                    objColor = new Color(0.996f, 0.03164f, 0.3164f, fColorA);
                } break;

            case 27:
                {
                    objColor = new Color(0f, 0.832f, 0.9023f, fColorA);
                } break;

            case 28:
                {
                    objColor = new Color(0f, 0.539f, 0f, fColorA);
                } break;

            case 29:
                {
                    objColor = new Color(0f, 0.5468f, 0.5468f, fColorA);
                } break;
            
            // Reached only by negative input, since cases 0 to 29 are all covered. It logs and
            // returns before the assignment below, so the white built here is never applied and
            // the sprite keeps whatever color it had.
            default:
                {
                    objColor = new Color(1f, 1f, 1f, fColorA);
                    BriredorDebug.LogError("SlotBoxSub::SetBoxColors() - Box Color Error :" + nProcessNum);
                } return;
        }

        // Reached only after one of the 30 cases and replaces any earlier tint on this box.
        m_sprBox.color = objColor;
    }
}
