/// <summary>
/// Store, social and policy addresses (placeholders on the example domain), and the short link
/// appended to share texts.
/// </summary>
public static class DevInfo
{
    public static readonly string AndroidUrl = "https://store.example/apps/diary";
    public static readonly string FacebookURL = "https://facebook.example/diary";
    public static readonly string InstagramURL = "https://instagram.example/diary";
    public static readonly string TwitterURL = "https://twitter.example/diary";
    public static readonly string YoutubeURL = "https://youtube.example/diary";
    public static readonly string KakaoStoryURL = "https://story.kakao.example/diary";
    public static readonly string YellowIDURL = "https://plus.kakao.example/diary";
    public static readonly string PermissionURL = "https://policy.example/diary/privacy";

    /// <summary>
    /// Appended straight after a caption or the last hashtag of a share text, so it starts with its
    /// own line break.
    /// </summary>
    public static readonly string ShortPath = "\nhttps://short.example/diary";
}
