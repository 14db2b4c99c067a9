/*
 * Shows and hides highlight boxes over a slot grid when EventManager raises SlotBoxEffect events.
 * The boxes sit in one flat GameObject array laid out reel by reel, with m_slotVerticalCount
 * entries per reel. For a payline, FindBoxIndex first turns the line number into one row per reel
 * and stores it in the shared m_linePosValue. DrawBox then turns each reel and row into a flat
 * index, activates that box and tints it through its SlotBoxSub. Scatter and bonus draws skip the
 * payline table and take 1-based flat box numbers directly. Boxes stay lit, keeping the first
 * color they got, until HideBox or SlotClear runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SlotBox : MonoBehaviour
{
	/// <summary>
	/// Flat list of box objects ordered reel by reel. DrawBox reads reel r, row y at index y + r *
	/// m_slotVerticalCount, and DrawBox_FreeSpin reads 1-based number n at index n - 1. Every
	/// element must be assigned, because HideBox calls SetActive on each one without a null check.
	/// </summary>
	public GameObject[]		m_objSlotBox;
	
	/// <summary>
	/// Stride between reels in m_objSlotBox. The payline table below only produces rows 0 to 2, so
	/// with a larger stride the extra entries of each reel are never reached by DrawBox. With a
	/// stride of 3, reel 4 row 2 lands on index 14.
	/// </summary>
	public int				m_slotVerticalCount;		// 슬롯 세로 갯수(일반적으로 3, 현재 확장형 25번 슬롯때문에 5이상 사용한다.)

	/// <summary>
	/// Row chosen on each of the five reels for the current payline, indexed by reel number. Awake
	/// replaces any inspector value with a fresh array of five zeros. FindBoxIndex overwrites all
	/// five entries for a known line, and SlotClear sets them all to -1.
	/// </summary>
	public	int[]			m_linePosValue;
	public	int[,]			mCurCardIndex = new int[5,3];
	/// <summary>
	/// Number of the payline last passed to a non-empty DrawBox call; SlotClear puts it back to 0.
	/// </summary>
	public int				m_lineIndex;
	
	/// <summary>
	/// Runs before Start, so m_linePosValue exists before the listener is registered and before
	/// SlotClear or DrawBox can index it. The checks here only log: a missing or empty box array is
	/// reported, and each null element is reported with its position.
	/// </summary>
	void Awake()
	{
		m_linePosValue = new int[5];
		
		if( null == m_objSlotBox || 0 >= m_objSlotBox.Length )
		{
			BriredorDebug.LogError( "SlotBox::Awake() - m_objSlotBox is error:");
		}
		
		for( int i=0; i<m_objSlotBox.Length; i++ )
		{
			if( null == m_objSlotBox[i] )
			{
				BriredorDebug.LogError( "SlotBox::Awake() - m_objSlotBox is error:" + i);
				continue;	
			}
		}
	}
	
	/// <summary>
	/// Hides every box first so none shows before the first event arrives, then subscribes
	/// OnSlotBoxEffect. The line positions are not reset here, so they stay at zero until the first
	/// SlotClear or DrawBox with a known line.
	/// </summary>
	void Start ()
	{
		HideBox();
		
		// 슬롯박스 이펙트 처리 이벤트
		EventManager.RegisterListener( EventManager.EVENTTYPE.SlotBoxEffect, new EventManager.EventDelegate(OnSlotBoxEffect) ); 	
		
	}
	
	/// <summary>
	/// Removes the handler added in Start. The new delegate wraps the same method on the same
	/// instance, so under .NET delegate equality it compares equal to the one registered there.
	/// </summary>
	void OnDestroy()
	{
		EventManager.UnregisterListener( EventManager.EVENTTYPE.SlotBoxEffect, new EventManager.EventDelegate(OnSlotBoxEffect) );	
	}

	#region 슬롯 이벤트들 처리

	/// <summary>
    /// 슬롯 이벤트들을 처리한다.
    /// </summary>	
    private void OnSlotBoxEffect( EventManager.EVENTTYPE type, params object[] pars )
	{	
		
		// Every event carries the box action as a boxed int in pars[0]; what the remaining entries
		// hold depends on the action, as read in each case below. An action with no case here is
		// ignored without any log.
		SlotBoxType boxType = ( SlotBoxType )( (int)pars[0] );
		
		switch( boxType )
		{
			// Scatter boxes arrive as an ArrayList of 1-based flat box numbers and are drawn with
			// color index 1, which SetBoxColors maps to its case 1.
			case SlotBoxType.DrawScatterBox:
            {
                ArrayList arrList = (ArrayList)pars[1];                
                DrawBox_FreeSpin( 1, arrList );
            }
            break;

			// Hides every box and resets the stored line positions to -1.
			case SlotBoxType.HideAllBox:
			{
				SlotClear();
			}
			break;

			// pars[1] is the list of winning lines and pars[2] picks one entry from it. That
			// entry's payline number and reel list go to DrawBox, and an index outside the list
			// makes the List indexer throw.
			case SlotBoxType.DrawNormalBox:
			{
				List<SpinPacket.Normal> arrGuestPayLine = (List<SpinPacket.Normal>)pars[1];
				int index = (int)(pars[2]);
				
				DrawBox( arrGuestPayLine[index].payline, arrGuestPayLine[index].mArrBoxIndex );
			}
			break;

			// Bonus boxes use the same 1-based numbering and the same color index 1 as the scatter
			// case, so both end up in the same color.
			case SlotBoxType.DrawBonusBox:
			{
				ArrayList arrBonusIndex = (ArrayList)pars[1];
				DrawBox_FreeSpin( 1, arrBonusIndex );
			}
			break;

			case SlotBoxType.GetLineInfo:
			{
				ArrayList arrList = GetBouseLinePos ();
				SlotGameController.LineInfo = arrList;
				
			}
			break;
		}
    }
	
	#endregion
	
    /// <summary>
    /// 박스 표현 제거
    /// </summary>
    public void SlotClear()
    {
        // Setting every entry to -1 marks that no line is drawn. The values stay -1 until the next
        // DrawBox with a line number from 1 to 100 refills them.
        m_lineIndex = 0;

        for (int i = 0; i < m_linePosValue.Length; i++)
        {
            m_linePosValue[i] = -1;
        }

        // Deactivating every box also lets the next draw recolor boxes that were lit before, since
        // both draw methods only tint boxes that are inactive.
        HideBox();
    }

    /// <summary>
    /// Copies the five row positions into a new ArrayList of boxed ints. The caller gets a
    /// snapshot, so later FindBoxIndex or SlotClear calls do not change what it already holds.
    /// </summary>
    public ArrayList GetBouseLinePos()
    {
        ArrayList objLineInfo = new ArrayList();

        foreach (int a in m_linePosValue)
        {
            objLineInfo.Add(a);
        }

        return objLineInfo;
    }

    /// <summary>
    /// nLineIndex : 라인 번호
    /// arrListBoxCount : nLineIndex에 해당하는 라인중 조합에 문제가 없는 숫자 리스트
    /// </summary>
    /// <param name="nLineIndex"></param>
    /// <param name="arrListBoxCount"></param>
    public void DrawBox( int nLineIndex, ArrayList arrListBoxCount )
    {
        // Null or empty input returns silently, before FindBoxIndex runs, so m_linePosValue and
        // m_lineIndex keep their previous values.
        if( null == arrListBoxCount || 0 >= arrListBoxCount.Count )
            return;

        int nBoxIndex = -1;

        // Fills m_linePosValue with the rows for this line. A line number outside 1 to 100 matches
        // no case, so the previous positions stay; after SlotClear those are -1.
        FindBoxIndex( nLineIndex );
        // Recorded after the row lookup and before any box is drawn, so it holds the line number
        // even when every entry below turns out to be out of range.
        m_lineIndex = nLineIndex;

        for (int i = 0; i < arrListBoxCount.Count; i++)
        {
            // Each entry is read through ToString and int.Parse, so boxed ints and numeric strings
            // both work, and any other text throws FormatException. The value is a reel number
            // that indexes m_linePosValue, so it must be 0 to 4.
            int nYPos = int.Parse( arrListBoxCount[i].ToString() );
            nBoxIndex = (m_linePosValue[nYPos] + nYPos * m_slotVerticalCount);

            // Indices outside the array are logged and skipped, and the remaining entries are
            // still drawn. One such index is -1, from reel 0 when the positions are still -1 after
            // SlotClear.
            if (0 > nBoxIndex || nBoxIndex >= m_objSlotBox.Length)
            {
                BriredorDebug.LogError("SlotBox::DrawLine() - nBoxIndex is error." + nBoxIndex);
            }
            else
            {
                // A box that is already active keeps its current color. When two lines share a
                // box, the first one drawn wins until the boxes are hidden again.
                if (!m_objSlotBox[nBoxIndex].activeSelf)
                {
                    // The box is activated before the SlotBoxSub lookup, so a box without that
                    // component still shows with its previous color, and the missing component is
                    // only logged.
                    m_objSlotBox[nBoxIndex].SetActive(true);

                    SlotBoxSub objBoxSub = m_objSlotBox[nBoxIndex].GetComponent<SlotBoxSub>();

                    if (null != objBoxSub)
                    {
                        objBoxSub.SetBoxColors( nLineIndex );
                    }
                    else
                    {
                        BriredorDebug.LogError("SlotBox::DrawBox() - Don't get SlotBoxSub:" + nBoxIndex);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Free Spin 박스 그리기
    /// </summary>
    /// <param name="boxColorIndex"></param>
    /// <param name="arrListBoxCount"></param>
    public void DrawBox_FreeSpin( int boxColorIndex, ArrayList arrListBoxCount )
    {
        // Unlike DrawBox, null or empty input is logged as an error here. This path ignores the
        // payline table and m_linePosValue entirely, and it leaves m_lineIndex unchanged.
        if( null == arrListBoxCount || 0 >= arrListBoxCount.Count)
        {
            BriredorDebug.LogError( "SlotBox::DrawLine_FreeSpin() - ArrayListBoxCount is null." );
            return;
        }

        int nBoxIndex = -1;

        for (int i = 0; i < arrListBoxCount.Count; i++)
        {
            // Entries are 1-based flat box numbers, parsed the same way as in DrawBox. Example:
            // "7" or 7 becomes index 6, while 0 becomes -1, which the range check below logs and
            // skips.
            nBoxIndex = int.Parse(arrListBoxCount[i].ToString())-1;

            if (0 > nBoxIndex || nBoxIndex >= m_objSlotBox.Length)
            {
                BriredorDebug.LogError("SlotBox::DrawLine() - nBoxIndex is error." + nBoxIndex);
            }
            else
            {
                // As in DrawBox, only inactive boxes are activated and tinted. A box already lit
                // by a payline keeps that line's color.
                if (!m_objSlotBox[nBoxIndex].activeSelf)
                {
                    m_objSlotBox[nBoxIndex].SetActive(true);

                    SlotBoxSub objBoxSub = m_objSlotBox[nBoxIndex].GetComponent<SlotBoxSub>();

                    if (null != objBoxSub)
                    {
                        // Both callers in this class pass 1, so every scatter box and every bonus
                        // box drawn through the event handler gets the same color.
                        objBoxSub.SetBoxColors( boxColorIndex );
                    }
                    else
                    {
                        BriredorDebug.LogError("SlotBox::DrawBox() - Don't get SlotBoxSub:" + nBoxIndex);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 박스 모두 감추기...
    /// </summary>
    public void HideBox()
    {
        // The loop runs over every element with no null check, so a single unassigned entry throws
        // NullReferenceException. It does not touch m_linePosValue or m_lineIndex, which is why
        // SlotClear resets those separately.
        for (int i = 0; i < m_objSlotBox.Length; i++)
        {
            m_objSlotBox[i].SetActive(false);
        }
    }

    /// <summary>
    /// lineIndex에 해당하는 릴별 세로 위치 정보 가져오기
    /// </summary>
    /// <param name="lineIndex">라인 번호</param>
    private void FindBoxIndex(int lineIndex)
    {
        // Lookup from payline numbers 1 to 100 to one row per reel, and each case writes all five
        // entries of m_linePosValue. Every row value in the table is 0, 1 or 2. Any other number,
        // including 0 and negatives, matches no case and leaves the array as it was.
        switch (lineIndex)
        {
            #region case 1 ~ 20
            case 1:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 1;
                }
                break;
            case 2:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 2;
                }
                break;
            case 3:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 0;
                }
                break;
            case 4:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 2;
                }
                break;
            case 5:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 0;
                }
                break;
            case 6:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 1;
                }
                break;
            case 7:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 1;
                }
                break;
            case 8:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 0;
                }
                break;
            case 9:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 2;
                }
                break;
            case 10:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 1;
                }
                break;
            case 11:
                {

                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 1;
                }
                break;
            case 12:
                {

                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 2;
                }
                break;
            case 13:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 0;
                }
                break;
            case 14:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 2;
                }
                break;
            case 15:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 0;
                }
                break;
            case 16:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 1;

                }
                break;
            case 17:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 1;
                }
                break;
            case 18:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 2;
                }
                break;
            case 19:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 2;

                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 0;
                }
                break;
            case 20:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 2;
                }
                break;
            #endregion
            #region case 21 ~ 100
            case 21:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 0;
                }
                break;
            case 22:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 1;
                }
                break;
            case 23:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 1;
                }
                break;
            case 24:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 2;
                }
                break;
            case 25:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 0;
                }
                break;
            case 26:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 2;
                }
                break;
            case 27:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 0;
                }
                break;
            case 28:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 2;
                }
                break;
            case 29:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 0;
                }
                break;
            case 30:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 1;
                }
                break;
            case 31:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 1;
                }
                break;
            case 32:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 0;
                }
                break;
            case 33:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 2;
                }
                break;
            case 34:
                {

                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 0;
                }
                break;
            case 35:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 2;
                }
                break;
            case 36:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 0;
                }
                break;
            case 37:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 2;
                }
                break;
            case 38:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 2;
                }
                break;
            case 39:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 0;
                }
                break;
            case 40:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 2;
                }
                break;
            case 41:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 2;
                }
                break;
            case 42:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 0;
                }
                break;
            case 43:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 0;
                }
                break;
            case 44:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 2;
                }
                break;
            case 45:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 1;
                }
                break;
            case 46:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 1;
                }
                break;
            case 47:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 0;
                }
                break;
            case 48:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 2;
                }
                break;
            case 49:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 1;
                }
                break;
            case 50:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 1;
                }
                break;
            case 51:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 1;
                }
                break;
            case 52:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 1;
                }
                break;
            case 53:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 0;
                }
                break;
            case 54:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 2;
                }
                break;
            case 55:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 2;
                }
                break;
            case 56:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 1;
                }
                break;
            case 57:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 1;
                }
                break;
            case 58:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 2;
                }
                break;
            case 59:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 1;
                }
                break;
            case 60:
                {

                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 1;
                }
                break;
            case 61:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 1;
                }
                break;
            case 62:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 2;
                }
                break;
            case 63:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 0;
                }
                break;
            case 64:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 0;
                }
                break;
            case 65:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 2;
                }
                break;
            case 66:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 0;
                }
                break;
            case 67:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 2;
                }
                break;
            case 68:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 1;
                }
                break;
            case 69:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 0;
                }
                break;
            case 70:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 1;
                }
                break;
            case 71:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 0;
                }
                break;
            case 72:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 0;
                }
                break;
            case 73:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 2;
                }
                break;
            case 74:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 1;
                }
                break;
            case 75:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 0;
                }
                break;
            case 76:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 2;
                }
                break;
            case 77:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 2;
                }
                break;
            case 78:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 0;
                }
                break;
            case 79:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 1;
                }
                break;
            case 80:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 0;
                }
                break;
            case 81:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 1;
                }
                break;
            case 82:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 0;
                }
                break;
            case 83:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 2;
                }
                break;
            case 84:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 1;
                }
                break;
            case 85:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 1;
                }
                break;
            case 86:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 1;
                }
                break;
            case 87:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 2;
                }
                break;
            case 88:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 0;
                }
                break;
            case 89:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 0;
                }
                break;
            case 90:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 2;
                }
                break;
            case 91:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 2;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 0;
                }
                break;
            case 92:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 1;
                }
                break;
            case 93:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 1;
                }
                break;
            case 94:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 2;
                }
                break;
            case 95:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 0;
                }
                break;
            case 96:
                {
                    m_linePosValue[0] = 2;
                    m_linePosValue[1] = 0;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 1;
                }
                break;
            case 97:
                {
                    m_linePosValue[0] = 0;
                    m_linePosValue[1] = 2;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 1;
                    m_linePosValue[4] = 1;
                }
                break;
            case 98:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 2;
                }
                break;
            case 99:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 1;
                    m_linePosValue[3] = 2;
                    m_linePosValue[4] = 0;
                }
                break;
            case 100:
                {
                    m_linePosValue[0] = 1;
                    m_linePosValue[1] = 1;
                    m_linePosValue[2] = 0;
                    m_linePosValue[3] = 0;
                    m_linePosValue[4] = 1;
                }
                break;
            #endregion            
        }
    }
}
