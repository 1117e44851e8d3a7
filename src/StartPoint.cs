/// <summary>
/// Where DiaryScene opens: My Page or the diary pages.
/// </summary>
public enum StartPoint
{
    MyPage,
    Diary,
}
