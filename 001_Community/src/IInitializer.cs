/// <summary>
/// The returned enumerators do nothing until iterated, for example by StartCoroutine.
/// </summary>
public interface IInitializer
{
    /// <summary>
    /// 초기화 익명으로 구현
    /// </summary>
    System.Collections.IEnumerator Initialize();
    
    /// <summary>
    /// 기능을 수행하기전 필요한 개념이 구현되어 있는지 확인합니다.
    /// </summary>
    /// <returns>
    /// 구현된 개념이 모두 존재하는지 확인합니다.
    /// </returns>
    System.Collections.IEnumerator CheckInitialize();

    /// <summary>
    /// 초기화 확인 프로퍼티
    /// </summary>
    bool Initialized { get; }
}
