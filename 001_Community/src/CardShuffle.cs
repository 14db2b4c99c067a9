/*
 * Plays the reveal after a cut: DrawCards lays out a fan of cards under cards11, gives the first
 * one the drawn suit texture and face offset, turns it over, then sends all eleven positions to
 * cards11EndPoint and hides them. Timing comes from coroutines, with per-card delays of 0.1 s
 * times the position index, and from iTween moves. Cut requests are forwarded to cardCutting, and
 * Instance holds the most recently awakened CardShuffle.
 */
using UnityEngine;
using System.Collections;

public class CardShuffle : MonoBehaviour
{
	public GameObject cards11,cardShuffles,cardShuffleBG; 
	public Vector3 cards11StartPoint,cards11EndPoint;

	public CardCutting cardCutting;

	public Texture2D	spadeTexture;
	public Texture2D	cloverTexture;
	public Texture2D	diamondTexture;
	public Texture2D	heartTexture;
	Texture2D			texture;

	private int CardNum;

	public static CardShuffle Instance = null;
	void Awake()
	{
		Instance = this;
	}

	public void CardCutting() {
		cardCutting.AutoPlay();
	}

	public void PlayCardCutAnimation(double _pos) {
		cardCutting.PlayCardCutAnimation(_pos);
	}
	
	public void DrawCards(int num, Baccarat.CardType type) {
		System.Action<TableScoreInfo> th = delegate (TableScoreInfo tableScore) {
			TableUIController.Instance.tableInfoView.SetCardCount(tableScore.cards);
		};
		
		// The card count display is refreshed from the callback passed to GetTableScore, not by
		// the animation below.
		DBManager.Instance.GetTableScore(th);

		CardNum = num;

		GameObject targetCard;

		int cardPosCount;

		// One more card than num is shown, at most eleven: num 3 shows CardPos01 to CardPos04, and
		// num 10 or more shows CardPos01 to CardPos11.
		cardPosCount = CardNum + 2;

		if(cardPosCount > 12)
		{
			cardPosCount = 12;
		}

		for(int i=1; i<cardPosCount; i++) {
			targetCard = cards11.transform.FindChild(string.Format("CardPos{0:d2}",(i))).gameObject;

			if(i == 1) {
				// If type matches none of the four suits, texture keeps whatever it held from the
				// previous call.
				if(type == Baccarat.CardType.spade) 
					texture = spadeTexture;
				else if(type == Baccarat.CardType.clover) 
					texture = cloverTexture;
				else if(type == Baccarat.CardType.diamond) 
					texture = diamondTexture;
				else if(type == Baccarat.CardType.heart) 
					texture = heartTexture;



				foreach(Material m in targetCard.FindChildGameObject("Card").GetComponent<Renderer>().materials){
					Vector2 uv = CardUtils.GetUVOffset(num);
					m.SetTextureOffset("_MainTex",uv);
					m.SetTexture("_MainTex",texture);
				}
			}
			
			cards11.SetActive(true);
			cardShuffles.SetActive(false);
			cardShuffleBG.SetActive(false);
			
			StartCoroutine(cards11AppearSeperate(targetCard,i));
		}
		
		StartCoroutine(firstCardOpen());
	}

	IEnumerator cards11AppearSeperate(GameObject _g, float _t) {
		yield return new WaitForSeconds(_t*0.1f);
		_g.SetActive(true);
		iTween.MoveFrom(_g,iTween.Hash("position",cards11StartPoint,"time",0.5f,"easetype","easeOutExpo"));
		iTween.RotateFrom(_g,iTween.Hash("rotation",Vector3.zero,"time",0.7f,"easetype","easeOutExpo"));
	}

	IEnumerator firstCardOpen() {
		yield return new WaitForSeconds(1.3f);

		GameObject g;
		
		g = cards11.transform.FindChild("CardPos01").gameObject;
		iTween.RotateTo(g,new Vector3(320,0,180),1);
		
		
		yield return new WaitForSeconds(2);
		float endTiem=0;
		// All eleven positions are sent off, including any that DrawCards did not show this time.
		for(int i=1; i<12; i++) {
			
			g = cards11.transform.FindChild(string.Format("CardPos{0:d2}",(i))).gameObject;
			
			StartCoroutine(cards11Disappear(g,i));
			endTiem = i*0.1f;
		}
	}

	IEnumerator cards11Disappear(GameObject _g, float _t) {
		yield return new WaitForSeconds(_t*0.1f);
		iTween.MoveTo(_g,iTween.Hash("position",cards11EndPoint,"time",0.5f,"easetype","easeOutExpo"));
		// On completion iTween calls cards11DisappearSeperate on this object with the card, which
		// deactivates it so the next DrawCards can show it again.
		iTween.RotateTo(_g,iTween.Hash("rotation",Vector3.zero,"time",0.5f,"easetype","easeOutExpo","oncomplete","cards11DisappearSeperate","oncompletetarget",gameObject,"oncompleteparams",_g));
	}

	void cards11DisappearSeperate(GameObject _g) {
		_g.SetActive(false);
	}

	void OnGUI()
	{
	}
}
