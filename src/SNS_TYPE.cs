/// <summary>
/// The gold shop's SNS event rows. The member name is the row's save key.
/// </summary>
public enum SNS_TYPE
{
    INSTAGRAM,
    KAKAOSTORY,
    YELLOWID,
}
