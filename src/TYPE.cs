/// <summary>
/// SNS pages to follow for gold. SNSCheckPopup switches on the values 0 to 3 in this order.
/// </summary>
public enum TYPE
{
    FACEBOOK = 0,
    INSTAGRAM,
    TWITTER,
    YOUTUBE,
}
