/// <summary>
/// 공통 Model들의 Interface입니다.
/// </summary>
public interface IMVCModel
{
    /// <summary>
    /// MVC Model 초기화 함수입니다.
    /// MVC Model을 상속받았다면 무조건건 초기화 함수를 호출해 주어야 합니다.
    /// </summary>
    void Init();
    void SetUserName(string name);
    /// <summary>
    /// money is an int, so amounts above 2,147,483,647 cannot be passed in.
    /// </summary>
    void SetUserMoney(int money);
}
