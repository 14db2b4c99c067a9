/*
 * Runs a pick-one-of-four choice that decides a spin count for the next stage. Initionalize deals
 * the values 5, 7 and 10 across four buttons with one value repeated. A tap starts StartPressAni,
 * which reveals the chosen value, then the others, and after three seconds sends the chosen count
 * to BonusGameController's stage 2 through "Initionalize" before resetting itself.
 */
using UnityEngine;
using System.Collections;

public class BonusGame5_1 : MonoBehaviour
{
	public GameObject[] m_PressButtonAni;/// 눌렸을때의 이펙트 애니메이션
	public GameObject[] m_PressResultNum;// 딜레이가 시작되고 보여지는 숫자들
	/// <summary>
	/// Spin counts on offer; m_RandNum holds indexes into this array, one per button.
	/// </summary>
	int[] m_SpinCount = {5, 7, 10};
	int[] m_RandNum;// 랜덤으로 나온 값이 들어갈 배열
	
	/// <summary>
	/// Set on the first tap and cleared by Initionalize, so only one button is accepted per round.
	/// </summary>
	bool m_TouchEnd = false;
	
	void Initionalize()
	{
		// Four entries, one per button: the three indexes shuffled, then a repeat of one at index 3.
		m_RandNum = new int[4];
		Slot_Utils.Instance.GetRendomSuffle(0, 3).CopyTo(m_RandNum, 0);
		
		/// 한곳은 동일 숫자가 들어가야함
		m_RandNum[3] = Random.Range(0, 3);

		// m_PressResultNum needs at least as many entries as m_PressButtonAni.
		for(int i = 0; i < m_PressButtonAni.Length; i++)
		{
			m_PressButtonAni[i].SetActive(false);
			m_PressResultNum[i].GetComponent<NewDigitalNumber>().bColorUse = false;
			m_PressResultNum[i].GetComponent<NewDigitalNumber>().bInitColor = false;

			// Destroy is deferred to the end of the frame, so childCount stays constant during
			// this loop and every digit from the previous round is removed.
			for(int j = 0; j <m_PressResultNum[i].transform.childCount; j++)
			{
				GameObject temp = m_PressResultNum[i].transform.GetChild(j).gameObject;
				Destroy(temp);
			}
		}


		m_TouchEnd = false;
	}
	
	/// <summary>
	/// Example: with m_RandNum {2, 0, 1, 0}, tapping the second button shows 5, then shows 10, 7
	/// and 5 on the others, and sends 5 to stage 2.
	/// </summary>
	IEnumerator StartPressAni(int selectIndex)
	{
		m_PressButtonAni[selectIndex].SetActive(true);
		m_PressResultNum[selectIndex].SetActive(true);
		m_PressResultNum[selectIndex].GetComponent<NewDigitalNumber>().SetNumber(m_SpinCount[m_RandNum[selectIndex]].ToString("0"));
		
		
		yield return new WaitForSeconds(1.5f);
		
		for(int i = 0; i < m_PressButtonAni.Length; i++)
		{
			if(i != selectIndex)
			{
				m_PressResultNum[i].SetActive(true);
				// The other values are shown with bColorUse and bInitColor on, while the tapped
				// one keeps the off state that Initionalize set.
				m_PressResultNum[i].GetComponent<NewDigitalNumber>().bColorUse = true;
				m_PressResultNum[i].GetComponent<NewDigitalNumber>().bInitColor = true;
				m_PressResultNum[i].GetComponent<NewDigitalNumber>().SetNumber(m_SpinCount[m_RandNum[i]].ToString("0"));
			}
		}
		yield return new WaitForSeconds(1.5f);

		gameObject.SetActive(false);
		BonusGameController.Instance.GetStage2().SetActive(true);
		BonusGameController.Instance.GetStage2().SendMessage("Initionalize",  m_SpinCount[m_RandNum[selectIndex]]);

		// Runs after the hand-off so this object starts fresh on its next activation.
		Initionalize();
	}
	
	void ProcessGame(int selectIndex)
	{
		// Started by name, so the index is passed as an object.
		StartCoroutine("StartPressAni", selectIndex);
		m_TouchEnd = true;
	}
	
	void TouchEvent_Button1()
	{
		// Buttons 1 to 4 map to indexes 0 to 3, and any tap after the first is ignored.
		if(m_TouchEnd) return;
		
		#region SFX
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, 
		                           "BonusGame", 
		                           float.MaxValue, 
		                           float.MaxValue);
		#endregion
		ProcessGame(0);
	}
	void TouchEvent_Button2()
	{
		if(m_TouchEnd) return;
		
		#region SFX
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, 
		                           "BonusGame", 
		                           float.MaxValue, 
		                           float.MaxValue);
		#endregion
		ProcessGame(1);
	}
	void TouchEvent_Button3()
	{
		if(m_TouchEnd) return;
		
		#region SFX
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, 
		                           "BonusGame", 
		                           float.MaxValue, 
		                           float.MaxValue);
		#endregion
		ProcessGame(2);
	}
	void TouchEvent_Button4()
	{
		if(m_TouchEnd) return;
		
		#region SFX
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, 
		                           "BonusGame", 
		                           float.MaxValue, 
		                           float.MaxValue);
		#endregion
		ProcessGame(3);
	}
}
