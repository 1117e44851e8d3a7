using System;
using System.IO;
using System.Linq;

/// <summary>
/// Where the asset bundles are downloaded from, their version and their total size.
/// </summary>
public class ResourcesDownloadManager : Singleton<ResourcesDownloadManager>
{
    /// <summary>
    /// The download server's address: a file URL of the GAME_BUNDLE_PATH folder, by default the
    /// DownloadServer folder beside the program.
    /// </summary>
    public string path => new Uri(Path.GetFullPath((Environment.GetEnvironmentVariable("GAME_BUNDLE_PATH")
        ?? Path.Combine(AppContext.BaseDirectory, "DownloadServer")) + "/")).AbsoluteUri;
    /// <summary>The bundle version this build of the game needs.</summary>
    public int version = 1;
    /// <summary>The size in MB of all bundles of that version, as the server's list gives them.</summary>
    public float fileSize => rBundleManager.BundleList(path, version).Sum(b => b.fileSize);
}
