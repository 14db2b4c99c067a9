/*
 * Routes slot-item effect events to a grid of 15 cell objects, five reels of three rows, each
 * carrying a RouletteIconEffect. Start registers OnSlotItemEffect with EventManager and OnDestroy
 * removes it. The handler reads an ItemEffectOption from the first event argument. Depending on
 * it, the handler assigns card numbers to one reel's three cells, shows effects for the boxes of a
 * winning line, shows scatter or bonus positions, or turns every effect off. The other public
 * methods give RoulettePanel direct access to single cells and pass bonus result data to a
 * MiniGameCoinPrizesBox.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RouletteIconEffectManager : MonoBehaviour
{
	//BackGroundEffect 8.2 추가로 인하여 수정.
	public GameObject mBonusResult;
    public GameObject[] mIconEffect = new GameObject[15];
    System.Collections.ArrayList reelItemLinInfo = new System.Collections.ArrayList();

    // Use this for initialization
    void Start()
    {
        EventManager.RegisterListener(EventManager.EVENTTYPE.SlotItemEffect, OnSlotItemEffect);
    }

    void OnDestroy()
    {
        EventManager.UnregisterListener(EventManager.EVENTTYPE.SlotItemEffect, OnSlotItemEffect);
    }

    // 이벤트 처리 모음.
    void OnSlotItemEffect(EventManager.EVENTTYPE type, params object[] pars)
    {
        // Each option expects its own argument layout after pars[0]. A missing argument or a wrong
        // type throws on the cast.
        ItemEffectOption option = (ItemEffectOption)pars[0];

        switch (option)
        {
            //============================================================
            //라인별 이펙트 설정
            //============================================================
            case ItemEffectOption.SetIconEffect:
                // pars[1] is the reel index and pars[2] holds that reel's three card numbers in
                // cell order. The turn-wild index is always passed as 0 from this path.
                int nRealIndex1 = (int)pars[1];
                int[] iconArray = (int[])pars[2];
                int nFirstNum = iconArray[0];
                int nSecondNum = iconArray[1];
                int nThirdNum = iconArray[2];

                SetIconEffect(nRealIndex1, nFirstNum, nSecondNum, nThirdNum, 0);
                break;

            //============================================================
            //전체 이펙트 표시
            //============================================================
            case ItemEffectOption.ShowIconEffect:
                List<SpinPacket.Normal> normalList = (List<SpinPacket.Normal>)pars[1];
                int nIndex = (int)pars[2];
                bool bShow = (bool)pars[3];

                EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotBoxEffect, new object[] { SlotBoxType.GetLineInfo }); //원래 무조건 실행하게 되어 있음.
                // 리얼 라인 체크
                for (int i = 0; i < normalList[nIndex].mArrBoxIndex.Count; ++i)
                {
                    int nBoxIndex = int.Parse(normalList[nIndex].mArrBoxIndex[i].ToString());
                    // Turns a reel and the row the line crosses on that reel into a flat cell
                    // index: reel * 3 + row. For box 2 with LineInfo[2] = 1 the cell is 7. Results
                    // outside 0 to 14 are skipped instead of indexing past the grid.
                    int nRealLineIndex = (int)SlotGameController.LineInfo[nBoxIndex] + (nBoxIndex * 3);

                    if ( nRealLineIndex < 0 || nRealLineIndex >= 15 )
                    {
                        continue;
                    }

                    SetEffectShow(nRealLineIndex , bShow);
                }
                break;

            //============================================================
            //이펙트 끄기
            //============================================================
            case ItemEffectOption.ClearIconEffect:
                StageClear();
                break;

            //============================================================
            //스캐터 이펙트 표시
            //============================================================
            case ItemEffectOption.ShowScatterEffect:
                ArrayList scatterList = (ArrayList)pars[1];
                int nRealIndex2 = -1;

                for (int i = 0; i < scatterList.Count; ++i)
                {
                    // Scatter positions arrive 1-based, as any object whose text parses as an int,
                    // so "3" lights cell 2.
                    nRealIndex2 = int.Parse(scatterList[i].ToString()) - 1;
                    SetEffectShow(nRealIndex2 , true);
                }
                break;

            //============================================================
            //보너스 이펙트 표시
            //============================================================
            case ItemEffectOption.ShowBonusEffect:
                ArrayList bonusList = (ArrayList)pars[1];
                int nRealIndex3 = -1;

                // Same conversion as for scatters: each 1-based bonus position lights the cell one
                // below it.
                for (int i = 0; i < bonusList.Count; ++i)
                {
                    nRealIndex3 = int.Parse(bonusList[i].ToString()) - 1;
                    SetEffectShow(nRealIndex3 , true);
                }
                break;
            
            default:
                break;
        }
    }

    public void StageClear()
    {
        // Walks all 15 cells, so every entry of mIconEffect must be assigned and must carry a
        // RouletteIconEffect.
        for (int i = 0; i < 15 ; ++i)
        {
            mIconEffect[i].GetComponent<RouletteIconEffect>().RealLineEffect(false);
        }
    }

    public void SetIconEffect(int nRealIndex , int nFirstNum , int nSecondNum , int nThirdNum , int nTurnWildIndex)
    {
        // Each reel owns three consecutive cells, so reel 2 writes cells 6, 7 and 8. A reel index
        // above 4 runs past the 15-entry array.
        nRealIndex *= 3;	//3장 

        mIconEffect[nRealIndex].GetComponent<RouletteIconEffect>().SetCardSetting(nFirstNum, nTurnWildIndex);
        mIconEffect[nRealIndex + 1].GetComponent<RouletteIconEffect>().SetCardSetting(nSecondNum, nTurnWildIndex);
        mIconEffect[nRealIndex + 2].GetComponent<RouletteIconEffect>().SetCardSetting(nThirdNum, nTurnWildIndex);
    }

    /// <summary>
    /// Addresses one cell by its flat index without the reel multiplication, and the turn-wild
    /// index takes its default.
    /// </summary>
    public void SetDirectIconEffect(int nRealIndex , int nNum)
    {
        mIconEffect[nRealIndex].GetComponent<RouletteIconEffect>().SetCardSetting(nNum);
    }
    
    //릴을 회전 할 때 이펙트 처리할 때 됨.
    public void SetEffectShow(int nPos , bool bChildShow)
    {
        // nPos is a flat cell index from 0 to 14. Only visibility changes; the card assigned to
        // the cell stays as it was.
        mIconEffect[nPos].GetComponent<RouletteIconEffect>().RealLineEffect(bChildShow);
    }

    public bool GetIconEffectActive(int nPos)
    {
        return mIconEffect[nPos].GetComponent<RouletteIconEffect>().GetIconEffectActive();
    }

    public void SetData(double nMoney, int nSelectBet, List<int> ListScore)
    {
        // The bonus result object must carry a MiniGameCoinPrizesBox, and the values are passed to
        // it unchanged.
        mBonusResult.GetComponent<MiniGameCoinPrizesBox>().SetData(nMoney, nSelectBet, ListScore);
    }
    
    public void SetBonusEffectShow(int nPos)
    {
        mBonusResult.GetComponent<MiniGameCoinPrizesBox>().SetBonusEffectShow(nPos);
    }
}
