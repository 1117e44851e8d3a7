/// <summary>
/// Networks an illustration is shared to. The member name is part of the save key.
/// </summary>
public enum SNS_SHARING_TYPE
{
    INSTAGRAM,
    TWITTER,
}
