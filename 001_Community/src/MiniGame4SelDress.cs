using UnityEngine;

/// <summary>
/// The dress stage of the dress-up game (the bag and hat stages are shaped the same): StageStart
/// opens the five buttons; a pick shows mValue[0] on the picked one and the other values on the
/// rest, puts it on the model, and the stage ends two seconds later, in state 6 for the dress.
/// </summary>
public class MiniGame4SelDress : MonoBehaviour
{
	public UIButton[] mBtn = new UIButton[5];
	public UILabel[] mLabel = new UILabel[5];
	public Transform mModel;

	[System.NonSerialized]
	public double[] mValue = new double[5];
	[System.NonSerialized]
	public int mState;
	[System.NonSerialized]
	public bool mHit;

	float mNowTime;

	protected virtual int EndState { get { return 6; } }

	void FixedUpdate()
	{
		if (mState == 2)
		{
			mNowTime += Time.deltaTime;
			if (mNowTime >= 2.0f)
			{
				mState = EndState;
			}
		}
	}

	public void StageStart()
	{
		mNowTime = 0.0f;
		mState = 1;
		for (int i = 0; i < 5; i++)
		{
			mBtn[i].isEnabled = true;
			mLabel[i].gameObject.SetActive(false);
		}
	}

	/// <summary>Called by the five dress buttons with their index, 0 to 4.</summary>
	public void SelectDress(int index)
	{
		Select(index);
	}

	protected void Select(int index)
	{
		if (mState != 1)
		{
			return;
		}
		SoundManager.PlayCappedSFX(BonusGameSound.Instance.m_pick, "BonusGame", float.MaxValue, float.MaxValue, Vector3.zero);
		int count = 0;
		for (int i = 0; i < 5; i++)
		{
			mBtn[i].isEnabled = false;
			mLabel[i].gameObject.SetActive(true);
			mLabel[i].text = mValue[i == index ? 0 : ++count].ToString();
		}
		MiniGame4Model model = mModel.GetComponent<MiniGame4Model>();
		PutOn(model, index);
		model.AddTotal(mValue[0]);
		mNowTime = 0.0f;
		mState = 2;
	}

	protected virtual void PutOn(MiniGame4Model model, int index)
	{
		model.SelectDress(index);
	}
}
