using System;
using UnityEngine;

/// <summary>
/// Shows the card totals of the front and back hands of a split and resets their result markers;
/// each hand keeps two totals, where the second is the alternative total when it is not zero.
/// </summary>
public class BlackjackGameInfo : MonoBehaviour
{
	#region Public, Serialize variables

	// 카드 수
	[SerializeField]
	private UILabel labelFrontCardNum;
	[SerializeField]
	private UILabel labelBackCardNum;

	[SerializeField]
	private GameInfoUi infoUiFront;
	[SerializeField]
	private GameInfoUi infoUiBack;
	#endregion

	#region Private variables

	// 프런트, 백
	private int frontCardNum0 = 0;
	private int frontCardNum1 = 0;

	private int backCardNum0 = 0;
	private int backCardNum1 = 0;

	// Split 애니메이션
	private Animation animGameInfo;

	#endregion

	#region Unity Methods

	private void Awake()
	{
		animGameInfo = this.gameObject.GetComponent<Animation>();
	}

	void Start()
	{
	}

	void Update()
	{
	}

	#endregion

	#region Public Methods

	/// <summary>
	/// 초기화
	/// </summary>
	public void Init ()
	{
		frontCardNum0 = 0;
		frontCardNum1 = 0;
		backCardNum0 = 0;
		backCardNum1 = 0;

		infoUiFront.Init();
		infoUiBack.Init();
	}

	/// <summary>
	/// 레트로 인포 표시
	/// </summary>
	public void Show()
	{
		this.gameObject.SetActive(true);
	}

	/// <summary>
	/// 레트로 인포 숨기기
	/// </summary>
	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// 카드 수 셋팅
	/// </summary>
	public void SetCardNum(int firstNum, int secondNum, BlackjackUser.SplitMode mode)
	{
		// Any mode other than front updates the back hand.
		if(mode == BlackjackUser.SplitMode.front)
		{
			frontCardNum0 = firstNum;
			frontCardNum1 = secondNum;

			// If either total is 21 both are forced to 21, so SetCardResult later also takes its
			// 21 branch.
			if(frontCardNum0 == 21 || frontCardNum1 == 21)
			{
				// Blackjack인 경우 21로 셋팅
				frontCardNum0 = 21;
				frontCardNum1 = 21;

				// 플레이횟수 첫번째 자리에 21을 표시합니다.
				// 21일 경우 X/21로 표시해도 문제가 없습니다.
				labelFrontCardNum.text = "21";
			}
			else if (frontCardNum1 != 0 && frontCardNum1 <= 21)
			{
				labelFrontCardNum.text = frontCardNum0.ToString() + "/" + frontCardNum1.ToString();
			}
			else
			{
				// Blackjack이 아닌 경우
				labelFrontCardNum.text = frontCardNum0.ToString();
			}

		}
		else
		{
			backCardNum0 = firstNum;
			backCardNum1 = secondNum;

			if(backCardNum0 == 21 || backCardNum1 == 21)
			{
				// Blackjack인 경우 21로 셋팅
				backCardNum0 = 21;
				backCardNum1 = 21;

				labelBackCardNum.text = "21";
			}
			else if(backCardNum1 != 0 && backCardNum1 <= 21)
			{
				labelBackCardNum.text = backCardNum0.ToString() + "/" + backCardNum1.ToString();
			}
			else
			{
				// Blackjack이 아닌 경우
				labelBackCardNum.text = backCardNum0.ToString();
			}
		}

	}

	/// <summary>
	/// Splits the card number.
	/// </summary>
	public void SetCardNumforSplit()
	{

	}

	/// <summary>
	/// 카드 결과(버스트, 승, 패, 무) 셋팅
	/// </summary>
	public void SetCardResult(BlackjackUser.SplitMode mode)
	{
		// A result is only rewritten when the hand has a second total; with a zero second total
		// the label from SetCardNum stays as it is.
		if( mode == BlackjackUser.SplitMode.front && frontCardNum1 != 0 )
		{
			BriredorDebug.Log("## SetCardResult - frontCardNum0 :: " + frontCardNum0 + ", frontCardNum1 :: " + frontCardNum1);

			// 플레이횟수가 21일때의 예외처리
			if( ( frontCardNum0 == 21 || frontCardNum1 == 21 ) )
			{
				// 플레이횟수 첫번째 자리에 21을 표시합니다.
				// 21일 경우 X/21로 표시해도 문제가 없습니다.
				labelFrontCardNum.text = "21";
			}
			else if( frontCardNum1 > 21 )
			{
				// 21을 넘긴다면 첫번째 숫자를 표시합니다.
				labelFrontCardNum.text = frontCardNum0.ToString();
			}
			else
			{
				labelFrontCardNum.text = frontCardNum1.ToString();
			}

		}

		if(mode == BlackjackUser.SplitMode.back && backCardNum1 != 0)
		{
			BriredorDebug.Log("## SetCardResult - backCardNum0 :: " + backCardNum0 + ", backCardNum1 :: " + backCardNum1);

			// Blackjack인 경우 21로 셋팅
			if( ( backCardNum0 == 21 || backCardNum1 == 21 ) )
			{
				// 플레이횟수 두번째 자리에 21을 표시합니다.
				// 21일 경우 X/21로 표시해도 문제가 없습니다.
				labelBackCardNum.text = "21";
			}
			else if( backCardNum1 >= 21 )
			{
				// 21을 넘긴다면 첫번째 숫자를 표시합니다.
				labelBackCardNum.text = backCardNum0.ToString();
			}
			else
			{
				labelBackCardNum.text = backCardNum1.ToString();
			}

		}
	}

	/// <summary>
	/// 스플릿 이미지 애니메이션
	/// </summary>
	public void StartSplit()
	{
		// Awake may not have run yet if the object was inactive, so the Animation is looked up
		// again before playing.
		if(animGameInfo == null)
		{
			animGameInfo = this.gameObject.GetComponent<Animation>();
		}
		animGameInfo.Play("ani_gameInfo_split00");
	}

	public void ChangeSplit()
	{
		if(animGameInfo == null)
		{
			animGameInfo = this.gameObject.GetComponent<Animation>();
		}
		animGameInfo.Play("ani_gameInfo_split01");
	}

	public void EndSplit()
	{
		if(animGameInfo == null)
		{
		animGameInfo = this.gameObject.GetComponent<Animation>();
		}
		animGameInfo.Play("ani_gameInfo_split02");
	}

	#endregion

	[Serializable]
	public class GameInfoUi
	{
		public GameObject UIBust;
		public GameObject UILose;
		public GameObject UIPush;
		public GameObject UIWin;
		public GameObject UIBlackjack;
		public GameObject UIJackpot;

		public void Init()
		{
			UIBust.SetActive(false);
			UILose.SetActive(false);
			UIPush.SetActive(false);
			UIWin.SetActive(false);
			UIBlackjack.SetActive(false);
			UIJackpot.SetActive(false);
		}
	}
}
