// Temporary, for issue 9's branch only: the members of classes that issue 7 (CommonManager,
// CommonTopView) and issue 8 (MiniGameCommitPacket in NetAdditionalClassSlot.cs) bring into the
// build, which the bonus rounds use. Drop this file when those issues are merged.
using UnityEngine;

[System.Serializable]
public class MiniGameCommitPacket : MonoBehaviour
{
	public double balance;
	public double earned_money;
}

public class CommonManager : MonoBehaviour
{
	public static CommonManager Instance;
	public CommonTopView m_TopView;
}

public class CommonTopView : MonoBehaviour
{
	public void SetVIPClass(int vipclass)
	{
	}
}
