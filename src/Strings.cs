/// <summary>
/// Character names. The heroine's is the two parts the player typed; the others are full names,
/// the same form a script line's Name attribute carries, so speaker names compare equal to them.
/// </summary>
public static class Strings
{
    public static readonly string Boy1_Name = "차현재";
    public static readonly string Boy2_Name = "채이강";
    public static readonly string Boy3_Name = "송지호";
    public static readonly string Boy4_Name = "이신";
    // No name for Boy_5, Girl_1 or Girl_2 appears anywhere in src; these three are placeholders.
    public static readonly string Boy5_Name = "한도윤";
    public static readonly string Girl1_Name = "윤하나";
    public static readonly string Girl2_Name = "서다인";

    public static string GetCharacterName(CharacterType _type)
    {
        switch (_type)
        {
            case CharacterType.Heroine:
                return UserData.UserName_1 + UserData.UserName_2;
            case CharacterType.Boy_1:
                return Boy1_Name;
            case CharacterType.Boy_2:
                return Boy2_Name;
            case CharacterType.Boy_3:
                return Boy3_Name;
            case CharacterType.Boy_4:
                return Boy4_Name;
            case CharacterType.Boy_5:
                return Boy5_Name;
            case CharacterType.Girl_1:
                return Girl1_Name;
            case CharacterType.Girl_2:
                return Girl2_Name;
            default:
                return string.Empty;
        }
    }
}
