using UnityEngine;

public class SlotItem : MonoBehaviour
{
	//아이콘 인덱스 값
    public int mCardIndex;		//기본값 0 
    public int mCardNum;		//기본값 0 


    // Use this for initialization
    void Start()
    {
    }

    // FindCardName() 함수에서는 리소스에 등록된 sprite의 이름을 찾아내는 곳입니다.
    // Find the resource name of the Card
    #region Card에 등록된 sprite이름 찾는 함수.
    public void FindCardName(int nIndex, ref string strCardName)
    {
        // Any number up to 16 gets a name, including zero and negatives. Above 16 the string is
        // left as passed in.
        if (nIndex <= 16)
        {
            strCardName = "Icon_" + nIndex;
        }
        else
        {
            //게임 예외처리..
            BriredorDebug.Log("Dont Find Card Name " + nIndex);
        }
    }
    #endregion


    // Change the image of the card.
    // 카드에 있는  image를 바꿔주는 함수입니다.
    #region 카드에 있는  image를 바꿔주는 함수
    public void ChangeCardImage(int nCardNum)
    {
        // 카드의 이름
        string strCardName = string.Empty;

        // Find the name of the Card
        FindCardName(nCardNum, ref strCardName);

        // 해당 이름의 카드가 없으면 그냥 리턴 시킨다.
        if (strCardName == string.Empty)
        {
            return;
        }

        // 카드의 Sprite
		UISprite sprite = transform.GetComponentInChildren<UISprite>();

        if (null != sprite)
        {
            // 카드의 Sprite의 이름을 변경해 준다.
            sprite.spriteName = strCardName;
        }

        // Updated only after a name was found, so it always matches the sprite that was set.
        mCardNum = nCardNum;
    }
    #endregion

    // Setter :: 정보 설정
    #region Index Setting    
    // 카드(?)의 번호 설정 함수입니다. // 몇번쩨 index인지
    public void SetCardIndex(int nIndex)
    {
        mCardIndex = nIndex;
    }
    #endregion

    // Getter :: 정보 가져오기


    #region Index Getting
    // 카드(?)의 번호를 가져오는 함수입니다.
    public int GetCardIndex()
    {
        return mCardIndex;
    }
    #endregion

    //지금 보이는 카드 번호 가져오기
    #region mCardNum Getting
    public int GetCardNum()
    {
        return mCardNum;
    }
    #endregion

} //End SlotItem
