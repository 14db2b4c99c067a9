/*
 * Turns a drag on this collider into a peel level for the linked Piping and sends each change to
 * the server. On release it sends level 0, so other clients flatten the card too.
 */
using UnityEngine;

public class PipingTouchArea : MonoBehaviour
{

    private float initY;
    private float diffY = 0f;
    private float saveDiffY;
    private bool isDown = false;
    public Piping piping;

    public Piping.Type type = Piping.Type.BottomLeftCorner;

    void OnMouseDown()
    {
        isDown = true;
        initY = Input.mousePosition.y;
        // The area's type sets the bend direction before dragging begins.
        piping.SetPipingType(type);
    }



    void OnMouseUp()
    {
        diffY = 0f;
        piping.PipingStop();

        PipingLevel pipingLevel = new PipingLevel();
        pipingLevel.level = 0 ;
        pipingLevel.tablenum = GlobalVariables.SelectedTableID.ToString();
        pipingLevel.userid = GameInfoManager.Instance.UserInfo.useruid;
        pipingLevel.modeChange = false;
        pipingLevel.order = piping.card.cardOrder;
        SocketDBManager.Instance.SendPipingLevel(pipingLevel);

        
    }

    void OnMouseDrag()
    {
        // Screen y grows upward, so an upward drag makes diffY negative: 200 pixels up gives
        // InverseLerp(0, -400, -200) = 0.5, and a downward drag clamps to 0.
        diffY = initY - Input.mousePosition.y;
        piping.SetPipingLevel(Mathf.InverseLerp(0, -400, diffY));

        
        if (saveDiffY != diffY)
        {
            saveDiffY = diffY;

            PipingLevel pipingLevel = new PipingLevel();
            // Sent as a whole percentage, which SetPipingLevelFromServer scales by 0.0102.
            pipingLevel.level = (int)(piping.pipingLevel * 100);
            pipingLevel.tablenum = GlobalVariables.SelectedTableID.ToString();
            pipingLevel.userid = GameInfoManager.Instance.UserInfo.useruid;
            pipingLevel.modeChange = false;
            pipingLevel.order = piping.card.cardOrder;
            pipingLevel.type = type;
            if (piping.pipingLevel <= 1)
            {
                SocketDBManager.Instance.SendPipingLevel(pipingLevel);
            }
        }
    }
}
