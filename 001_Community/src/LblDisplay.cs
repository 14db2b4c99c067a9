using UnityEngine;

/// <summary>
/// 디스플레이 객체는 IMediator를 가지며 하나이상의 구현을 가진다.
/// </summary>
public class LblDisplay : MonoBehaviour {

    public IMediator med;
    public void Register(IMediator m)
    {
        med = m;
        med.registerDisplay(this);
    }
}
