/// <summary>
/// Where STORY_END_CHECK leaves the story for; sent as intData_1.
/// </summary>
public enum CheckingType
{
    Diary,
    MyPage,
    Main,
}
