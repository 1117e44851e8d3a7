using System;

/// <summary>
/// Downloads the game's asset bundles into a cache and loads named assets from them.
/// </summary>
public class rBundleManager : Singleton<rBundleManager>
{
    // TODO: filled by issue 6

    public event Action<float, int, int> downloadProgress;
    public event Action<bool> downloadComplete;

    public UnityEngine.Object getObject(string name, Type type)
    {
        // TODO: filled by issue 6
        return null;
    }

    public UnityEngine.Object getObjectSubAssets(string name, Type type, int index = 0)
    {
        // TODO: filled by issue 6
        return null;
    }

    public void assetBundleRequestArray(string path, int version)
    {
        // TODO: filled by issue 6
    }

    public bool isCashedFileArray(string path, int version)
    {
        // TODO: filled by issue 6
        return false;
    }

    public float isDownloadFileSize(string path, int version, float fileSize)
    {
        // TODO: filled by issue 6
        return 0f;
    }
}
