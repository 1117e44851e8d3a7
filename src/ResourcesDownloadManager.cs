/// <summary>
/// Where the asset bundles are downloaded from, their version and their total size.
/// </summary>
public class ResourcesDownloadManager : Singleton<ResourcesDownloadManager>
{
    // TODO: filled by issue 6
    public string path;
    public int version;
    public float fileSize;
}
