/*
 * Bends a 3D card with a MegaModifier as the user peels it, and mirrors a peel reported by the
 * server. Local input comes from PipingTouchArea (SetPipingType, SetPipingLevel, PipingStop) and
 * from RotArea (Rotation). A level from 0 to 1 drives the bend offset, and reaching 1 flips the
 * card open. Remote updates arrive through SetPipingLevelFromServer, which bends the card at once
 * but only sets flags for starting, opening and rotating; Update carries those out on its next
 * run. Init, called from Awake, must run before anything uses megaBend or child.
 */
using UnityEngine;

public class Piping : MonoBehaviour
{
    public enum PipingMode
    {
        vertical,
        horizontal
    }

    public enum Type
    {
        Rotation,
        BottomLeftCorner,
        BottomCenter,
        BottomRightCorner,
        RightTopCorner,
        RightCenter,
        RightBottomCorner
    }
    public TableCardView card { get; set; }
    private MegaModifier megaBend;
    private Transform child;
    private Vector3 savePos;
    private MegaModifyObject megaObj;

    /// <summary>
    /// True from the first positive level until a stop or an open; while it is false, the next
    /// positive level starts a peel.
    /// </summary>
    public bool isPiping = false;
    public bool isRotate = false;
    public System.Action PipingCardOpenAction;
    /// <summary>
    /// Peel progress: 0 is flat, and 1 opens the card when the level is set through SetPipingLevel.
    /// </summary>
    [Range(0f, 1f)]
    public float pipingLevel = 0f;

    public GameObject rotArea;
    public GameObject verticalArea;
    public GameObject horizontalArea;

    public GameObject touchBottom;
    public GameObject touchSide;
    public GameObject touchCenterLeft;
    public GameObject touchCenterRight;
    /// <summary>
    /// Last message from the server; Update reads its mode and order when it applies a remote
    /// rotation.
    /// </summary>
    public PipingLevel GetPiping;
    /// <summary>
    /// Bend offset for a flat card; SetBendOffset interpolates from this value.
    /// </summary>
    private float bendOffsetZ = 3f;
    private PipingMode pipingMode = PipingMode.vertical;
    /// <summary>
    /// Set by SetPipingLevelFromServer and consumed by Update.
    /// </summary>
    private bool isPipingStart = false;
    private bool isPipingCardOpen = false;
    private void Awake()
    {

        Init();
    }
    public void Init()
    {
        child = transform.FindChild("Card");

        megaBend = child.GetComponent<MegaModifier>();

        card = GetComponent<TableCardView>();

        PipingOn(false);

    }

    public void PipingOn(bool isOn)
    {
        pipingLevel = 0f;

        if (child == null)
        {
            child = transform.FindChild("Card");
        }
        if (child != null)
        {
            // Undoes the (-1, -1, 1) scale set when a card opens.
            child.localScale = new Vector3(1f, 1f, 1f);
        }

        if (isOn)
        {
            SetPipingMode(PipingMode.vertical);
        }
        else
        {
            TouchImageOn(false);
            TouchAreaOn(false);
            megaBend.Offset.z = 3f;
        }
    }

    public void SetPipingMode(PipingMode mode)
    {
        pipingMode = mode;
        SetTouchImage(mode);
        SetTouchArea(mode);


        pipingLevel = 0f;
        // With the level at 0, this is the same flat offset SetBendOffset would give.
        megaBend.Offset.z = bendOffsetZ;
    }

    public void Rotation()
    {
        if (pipingMode == PipingMode.vertical)
        {
            SetPipingMode(PipingMode.horizontal);
            // Turns the card 90° about Y and shifts the first cards 0.5 left and the second cards
            // 0.5 right; the vertical branch applies the opposite shift, so two toggles return the
            // card to its place.
            transform.rotation = Quaternion.Euler(0, 90, 0);

            if (card.cardOrder == Baccarat.CardOrder.FirstPlayer || card.cardOrder == Baccarat.CardOrder.FirstBanker)
            {
                transform.position += new Vector3(-0.5f, 0, 0);
            }
            else if (card.cardOrder == Baccarat.CardOrder.SecondPlayer || card.cardOrder == Baccarat.CardOrder.SecondBanker)
            {
                transform.position += new Vector3(0.5f, 0, 0);
            }
            
        }
        else
        {
            SetPipingMode(PipingMode.vertical);
            transform.rotation = Quaternion.Euler(0, 0, 0);

            if (card.cardOrder == Baccarat.CardOrder.FirstPlayer || card.cardOrder == Baccarat.CardOrder.FirstBanker)
            {
                transform.position += new Vector3(0.5f, 0, 0);
            }
            else if (card.cardOrder == Baccarat.CardOrder.SecondPlayer || card.cardOrder == Baccarat.CardOrder.SecondBanker)
            {
                transform.position += new Vector3(-0.5f, 0, 0);
            }

        }

        // This local variable hides the pipingLevel field; level 0 with modeChange true tells
        // other clients to rotate the card instead of bending it.
        PipingLevel pipingLevel = new PipingLevel();
        pipingLevel.level = 0;
        pipingLevel.tablenum = GlobalVariables.SelectedTableID.ToString();
        pipingLevel.userid = GameInfoManager.Instance.UserInfo.useruid;
        pipingLevel.modeChange = true;
        pipingLevel.order = card.cardOrder;
        pipingLevel.mode = pipingMode;
        SocketDBManager.Instance.SendPipingLevel(pipingLevel);
    }

    public void SetPipingType(Type type)
    {
        // Type.Rotation has no case, so it leaves the gizmo angle and bendOffsetZ unchanged.
        switch (type)
        {
            case Type.BottomCenter:
                megaBend.gizmoRot.y = 0;
                bendOffsetZ = 3f;
                break;
            case Type.BottomLeftCorner:
                megaBend.gizmoRot.y = 30;
                bendOffsetZ = 3f;
                break;
            case Type.BottomRightCorner:
                megaBend.gizmoRot.y = -30;
                bendOffsetZ = 3f;
                break;
            case Type.RightCenter:
                megaBend.gizmoRot.y = -90;
                bendOffsetZ = 3f;
                break;
            case Type.RightBottomCorner:
                megaBend.gizmoRot.y = -60;
                bendOffsetZ = 3f;
                break;
            case Type.RightTopCorner:
                megaBend.gizmoRot.y = -130;
                bendOffsetZ = 3f;
                break;
        }
    }

    public void SetPipingLevel(float level)
    {
        // Only the first positive level while not piping calls PipingStart, which hides the touch
        // hints.
        if (!isPiping)
        {
            if (level > 0)
            {
                PipingStart();

            }
        }

        pipingLevel = level;

        SetBendOffset();

        // A local open needs the full level 1, which PipingTouchArea gives after a 400-pixel
        // upward drag.
        if (pipingLevel >= 1f)
        {
            PipinCardOpen();
        }
    }

    public void PipingStart()
    {
        isPiping = true;
        TouchImageOn(false);
    }

    public void NetWorkRotation(PipingLevel pr)
    {
        isRotate = pr.modeChange;
    }


    public void SetPipingLevelFromServer(PipingLevel level)
    {
        
        GetPiping = level;
        // The server level is an integer percentage: 50 gives 0.51, 88 gives 0.8976 and still
        // bends the card, and 89 gives 0.9078 and opens it.
        float percentIncreaseLevel = level.level * 0.0102f;
        if (!isPiping)
        {
            if (percentIncreaseLevel > 0)
            {
                isPipingStart = true;
            }
        }

        // Once the card is open, later messages are ignored, though GetPiping and the start flag
        // have already been updated.
        if (card.IsOpen)
        {
            return;
        }


        // The rotation is only flagged here; Update applies it using GetPiping.
        NetWorkRotation(level);


        
        SetPipingType(level.type);
 
        if(percentIncreaseLevel < 0.9)
        {
            pipingLevel = percentIncreaseLevel;
            SetBendOffset();
        }
        else
        {
            // The visual flip and the TableUIController notification wait for Update, while IsOpen
            // and isPiping change at once.
            isPipingCardOpen = true;
            card.IsOpen = true;
            isPiping = false;
        }
    }

    void Update()
    {
        if (isPipingStart)
        {
            isPipingStart = false;
            PipingStart();
        }
        if (isPipingCardOpen)
        {
            isPipingCardOpen = false;
            megaBend.Offset.z = bendOffsetZ;
            megaBend.gizmoRot.y = 0;
            child.localScale = new Vector3(-1f, -1f, 1f);
            TouchImageOn(false);
            TouchAreaOn(false);
            card.SetTexture();

            // Unlike PipinCardOpen, a card opened from the server sets its texture and notifies
            // TableUIController instead of invoking PipingCardOpenAction.
            TableUIController.Instance.CardOpen(card.handType);
        }

        //네트워크_로테이션
        if (isRotate)
        {
            // Repeats the offsets used in Rotation, keyed on the sender's mode and card order, so
            // every client moves the card the same way, and bends it in the sender's mode.
            pipingMode = GetPiping.mode;
            if (GetPiping.mode == PipingMode.horizontal)
            {
                transform.rotation = Quaternion.Euler(0, 90, 0);

                if (GetPiping.order == Baccarat.CardOrder.FirstPlayer || GetPiping.order == Baccarat.CardOrder.FirstBanker)
                {
                    transform.position += new Vector3(-0.5f, 0, 0);
                }
                else if (GetPiping.order == Baccarat.CardOrder.SecondPlayer || GetPiping.order == Baccarat.CardOrder.SecondBanker)
                {
                    transform.position += new Vector3(0.5f, 0, 0);
                }
                
            }
            else {
                
                transform.rotation = Quaternion.Euler(0, 0, 0);

                if (GetPiping.order == Baccarat.CardOrder.FirstPlayer || GetPiping.order == Baccarat.CardOrder.FirstBanker)
                {
                    transform.position += new Vector3(0.5f, 0, 0);
                }
                else if(GetPiping.order == Baccarat.CardOrder.SecondPlayer || GetPiping.order == Baccarat.CardOrder.SecondBanker)
                {
                    transform.position += new Vector3(-0.5f, 0, 0);
                }
                
            }


            // Cleared so the rotation is applied once for each flagged message.
            isRotate = false;
        }
    }

    public void PipinCardOpen()
    {
        card.IsOpen = true;
        isPiping = false;
        megaBend.Offset.z = bendOffsetZ;
        megaBend.gizmoRot.y = 0;
        child.localScale = new Vector3(-1f, -1f, 1f);
        TouchImageOn(false);
        TouchAreaOn(false);
        // PipingCardOpenAction is optional; when it is null, nothing else reacts to a local open.
        if (PipingCardOpenAction != null)
        {
            PipingCardOpenAction();
        }
    }

    public void PipingStop()
    {
        isPiping = false;

        SetTouchImage(pipingMode);
        // Restores the default offset; SetPipingLevel(0) then flattens the card without starting
        // or opening a peel.
        bendOffsetZ = 3f;
        SetPipingLevel(0f);
    }

    public void SetBendOffset()
    {
        if (pipingMode == PipingMode.horizontal)
        {
            // With bendOffsetZ at 3 and a level of 0.5, horizontal mode gives 1.25 and vertical
            // mode gives 1.5.
            megaBend.Offset.z = Mathf.Lerp(bendOffsetZ, -0.5f, pipingLevel);
        }
        else if (pipingMode == PipingMode.vertical)
        {
            megaBend.Offset.z = Mathf.Lerp(bendOffsetZ, 0f, pipingLevel);
        }

    }

    public void TouchImageOn(bool isOn)
    {
        touchBottom.SetActive(isOn);
        touchSide.SetActive(isOn);
        touchCenterLeft.SetActive(isOn);
        touchCenterRight.SetActive(isOn);
    }

    private void SetTouchImage(PipingMode mode)
    {
        // Vertical mode shows the bottom and left-centre hints; horizontal mode shows the side and
        // right-centre ones.
        if (mode == PipingMode.vertical)
        {
            touchBottom.SetActive(true);
            touchSide.SetActive(false);
            touchCenterLeft.SetActive(true);
            touchCenterRight.SetActive(false);
        }
        else if (mode == PipingMode.horizontal)
        {
            touchBottom.SetActive(false);
            touchSide.SetActive(true);
            touchCenterLeft.SetActive(false);
            touchCenterRight.SetActive(true);
        }
    }

    private void TouchAreaOn(bool isOn)
    {
        rotArea.SetActive(isOn);
        verticalArea.SetActive(isOn);
        horizontalArea.SetActive(isOn);
    }

    private void SetTouchArea(PipingMode mode)
    {
        if (mode == PipingMode.vertical)
        {
            // The rotate area is active in both modes, so the card can be turned from either
            // orientation.
            rotArea.SetActive(true);
            verticalArea.SetActive(true);
            horizontalArea.SetActive(false);
        }
        else if (mode == PipingMode.horizontal)
        {
            rotArea.SetActive(true);
            verticalArea.SetActive(false);
            horizontalArea.SetActive(true);
        }
    }

}
