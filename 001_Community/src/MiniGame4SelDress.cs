using UnityEngine;

/// <summary>
/// The dress stage of the dress-up game: StageStart opens the five dress buttons; a pick shows
/// mValue[0] on the picked one and the other values on the rest, puts it on the model, and the
/// stage ends in state 6 two seconds later.
/// </summary>
public class MiniGame4SelDress : MonoBehaviour
{
	public UIButton[] mDressBtn = new UIButton[5];
	public UILabel[] mLabel = new UILabel[5];
	public Transform mModel;

	[System.NonSerialized]
	public double[] mValue = new double[5];
	[System.NonSerialized]
	public int mState;
	[System.NonSerialized]
	public bool mHit;

	float mNowTime;

	void FixedUpdate()
	{
		if (mState == 2)
		{
			mNowTime += Time.deltaTime;
			if (mNowTime >= 2.0f)
			{
				mState = 6;
			}
		}
	}

	public void StageStart()
	{
		mNowTime = 0.0f;
		mState = 1;
		for (int i = 0; i < 5; i++)
		{
			mDressBtn[i].isEnabled = true;
			mLabel[i].gameObject.SetActive(false);
		}
	}

	/// <summary>Called by the five dress buttons with their index, 0 to 4.</summary>
	public void SelectDress(int index)
	{
		if (mState != 1)
		{
			return;
		}
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue, Vector3.zero);
		int count = 0;
		for (int i = 0; i < 5; i++)
		{
			mDressBtn[i].isEnabled = false;
			mLabel[i].gameObject.SetActive(true);
			mLabel[i].text = mValue[i == index ? 0 : ++count].ToString();
		}
		MiniGame4Model model = mModel.GetComponent<MiniGame4Model>();
		model.SelectDress(index);
		model.AddTotal(mValue[0]);
		mNowTime = 0.0f;
		mState = 2;
	}
}
