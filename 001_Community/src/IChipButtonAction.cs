public interface IChipButtonAction
{
    /// <summary>
    /// 버튼에 칩 정보를 입력한다.
    /// </summary>
    void SetChipInformation(ChipModel chipModel);

    /// <summary>
    /// 버튼의 칩정보를 반환한다.
    /// </summary>
    ChipModel GetChipInformation();
}
