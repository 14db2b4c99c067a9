/*
 * Lets the user chosen to cut the deck pick a cut point by touching a collider strip, then
 * animates the cut. pos is the shared state: touch or mouse input, AutoPlay and
 * PlayCardCutAnimation write it, Update copies it into this object's local x every frame, and
 * cardMove turns it into how many cards move from mesh2 to mesh1. Releasing on the enabled
 * collider disables it and sends pos through SocketDBManager.
 */
using UnityEngine;

public class CardCutting : MonoBehaviour
{
	public CardShuffle cardShuffle;

	[Range(0,9.6f)]public float pos;

	public Animation anim;
	public Camera c;
	public Collider coll;
	float min;
	float max;

	public GameObject mesh1,mesh2;
	int p,n;

	void Start() {
		// 콜라이더 객체의 경계 정보 중에서 최소와 최대 정보를 계산한다.
		Bounds b = coll.bounds;
		// The collider's world-space x range, which touch and mouse hits are mapped onto pos 0 to
		// 9.6.
		min = (b.center-b.extents).x;
		max = (b.center+b.extents).x;

		BriredorDebug.Log("cardcutting curcardcutUser : "+GlobalVariables.cardCuttingUser);

		// Only the cutting user gets an enabled collider, and raycasts do not hit disabled
		// colliders, so other users cannot move pos by touch.
		if (GlobalVariables.cardCuttingUser == GameInfoManager.Instance.UserInfo.useruid)
		{
			coll.enabled = true;
		}
		else
		{
			coll.enabled = false;
		}
	}

	public void Init(bool cuttingUser) {
		coll.enabled = cuttingUser;
	}

	public void AutoPlay() {
		pos = Random.Range(1f,5f);
		anim.Play();
	}

	public void PlayCardCutAnimation(double _pos) {
		pos = (float)_pos;
		anim.Play();
	}
	
	public void cardMove() {
		// pos/0.96 is floored and raised to at least 1: pos 4.3 gives p 4 and n 6, and pos 9.6
		// gives p 10 and n 0.
		p = (int)Mathf.Floor(pos/0.96f);
		if(p == 0) {
			p = 1;
		}			
		n = 10-p;
		
		GameObject g;
		string target;
		for(int i=0;i<p;i++) {
			target = string.Format("Cardshuffle{0:d2}",(i+1));
			g = mesh2.transform.FindChild(target).gameObject;
			if(g) {
				g.transform.parent = mesh1.transform;
			}
		}

		mesh1.GetComponent<Animation>().Play();

		iTween.MoveBy(mesh2,iTween.Hash("islocal",true,"x",-0.98f*p,"time",1,"delay",0.5f));
	}

	public void cardMoveComplete() {
		// This uses n from cardMove, so cardMove must run first; mesh1 ends at local x 0.98 per
		// remaining card.
		iTween.MoveTo(mesh1,iTween.Hash("islocal",true,"x",0.98f*n,"time",1,"oncomplete","align11cards","oncompletetarget",gameObject));
	}
	
	void align11cards() {
	}

	void Update()
	{
		transform.localPosition = Vector3.right * pos;

		TouchUpdate();
	}

	public void TouchUpdate() {

		Touch[] touches = Input.touches;
		
		if (touches.Length == 1)
		{
			Touch t = Input.GetTouch(0);

			BriredorDebug.Log(t.position.x);

			//c.camera.Screenpointtoray를 이용해 CardCutting오브젝트에 터치 시 해당 위치를 가져온 후 해당 포지션과
			//CardCutting의 포지션 값을 비교해 클릭이 된 상황에서만 pos값을 갱신하고 CardCutting 및 CardShuffle 의 포지션이 갱신되도록 함..
			Ray ray = c.ScreenPointToRay(t.position);

			RaycastHit hit;

			if(Physics.Raycast(ray,out hit))
			{
				if(hit.collider == coll)
				{
					// InverseLerp clamps to 0..1, so a hit at min gives 0, one at max gives 9.6,
					// and one midway gives 4.8.
					pos = Mathf.Lerp(0,9.6f,Mathf.InverseLerp(min,max,hit.point.x));

				}
			}
			
			
			if(t.phase == TouchPhase.Ended) {
				if(Physics.Raycast(ray,out hit) && hit.collider == coll && coll.enabled == true) 
				{
					// Disabling the collider first means the release is reported only once.
					coll.enabled = false;
					SocketDBManager.Instance.SendCardCutEndFromUser(pos);
				}

			}

		}
	}

	public void MouseUpdate() {

		if(Input.GetMouseButtonDown(0)){

			BriredorDebug.Log("Why not doing down !!!!!!");

			Ray ray = c.ScreenPointToRay(Input.mousePosition);

			RaycastHit hit;

			if(Physics.Raycast(ray,out hit)) {
				BriredorDebug.Log("334343433"+hit.collider.name);
				if(hit.collider == coll) {
					pos = Mathf.Lerp(0,9.6f,Mathf.InverseLerp(min,max,hit.point.x));
				}
			}

		}else if(Input.GetMouseButtonUp(0)){

			BriredorDebug.Log("Why not doing up !!!!!!");
			Ray ray = c.ScreenPointToRay(Input.mousePosition);

			RaycastHit hit;

			if(Physics.Raycast(ray,out hit)) {

				BriredorDebug.Log("334343433"+hit.collider.name);

				if(hit.collider == coll && coll.enabled == true) {
					coll.enabled = false;
					SocketDBManager.Instance.SendCardCutEndFromUser(pos);
				}
			}
		}
	}
}
