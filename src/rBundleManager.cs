using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Downloads the game's asset bundles into a cache and loads named assets from them.
/// </summary>
public class rBundleManager : Singleton<rBundleManager>
{
    public event Action<float, int, int> downloadProgress;
    public event Action<bool> downloadComplete;

    /// <summary>Asset name to its placeholder sprite (made on first use), read from the cached bundles.</summary>
    Dictionary<string, Sprite> assets;

    static string CacheFolder(int version) => Path.Combine(Application.persistentDataPath, "bundles", version.ToString());

    /// <summary>The bundles of a version in the server's list ("name version sizeMB" per line); empty when it can't be read.</summary>
    public static List<BundleInfo> BundleList(string path, int version)
    {
        var www = new WWW(path + "bundles.txt");
        if (www.error != null)
            return new List<BundleInfo>();
        return www.text.Split('\n').Select(l => l.Trim()).Where(l => l != "" && !l.StartsWith("#")).Select(l => l.Split(' '))
            .Select(p => new BundleInfo { bundleName = p[0], version = int.Parse(p[1]), fileSize = float.Parse(p[2], CultureInfo.InvariantCulture) })
            .Where(b => b.version == version).ToList();
    }

    /// <summary>The named asset from the cached bundles, or null when none holds it.</summary>
    public UnityEngine.Object getObject(string name, Type type)
    {
        if (assets == null)
        {
            assets = new Dictionary<string, Sprite>();
            string folder = CacheFolder(Singleton<ResourcesDownloadManager>.Instance.version);
            if (Directory.Exists(folder))
                foreach (string line in Directory.GetFiles(folder).SelectMany(File.ReadAllLines))
                    foreach (string asset in Expand(line.Trim()))
                        assets[asset] = null;
        }
        if (name == null || !assets.ContainsKey(name))
            return null;
        // The art is missing: a blank sprite named after the asset stands in for it.
        return assets[name] ??= Sprite.Create(new Texture2D(4, 4) { name = name }, new Rect(0, 0, 4, 4), Vector2.zero);
    }

    public UnityEngine.Object getObjectSubAssets(string name, Type type, int index = 0)
    {
        return getObject(name, type);
    }

    /// <summary>"bg_{0-2}" gives bg_0, bg_1 and bg_2.</summary>
    static IEnumerable<string> Expand(string pattern)
    {
        Match m = Regex.Match(pattern, @"\{(\d+)-(\d+)\}");
        if (!m.Success)
            return pattern == "" ? new string[0] : new[] { pattern };
        int from = int.Parse(m.Groups[1].Value), to = int.Parse(m.Groups[2].Value);
        return Enumerable.Range(from, to - from + 1).SelectMany(n => Expand(pattern.Substring(0, m.Index) + n + pattern.Substring(m.Index + m.Length)));
    }

    public void assetBundleRequestArray(string path, int version)
    {
        // The download is the first thing that needs the network; without it the player is asked to retry.
        if (Application.internetReachability == NetworkReachability.NotReachable)
            Singleton<LayerManager>.Instance.UseLayer(LayerType.INTERNET_CHECK, new DataStruct());
        else
            StartCoroutine(Download(path, version));
    }

    /// <summary>
    /// Fetches each bundle not yet cached; progress counts every bundle in the cache, a failure stops it
    /// and asks the player to retry.
    /// </summary>
    IEnumerator Download(string path, int version)
    {
        List<BundleInfo> list = BundleList(path, version);
        string folder = CacheFolder(version);
        Directory.CreateDirectory(folder);
        bool success = list.Count > 0;
        for (int i = 0; i < list.Count; i++)
        {
            string file = Path.Combine(folder, list[i].bundleName);
            if (!File.Exists(file))
            {
                var www = new WWW(path + list[i].bundleName);
                yield return www;
                if (www.error != null)
                {
                    success = false;
                    break;
                }
                File.WriteAllBytes(file, www.bytes);
                assets = null;
            }
            downloadProgress?.Invoke((i + 1) / (float)list.Count, i + 1, list.Count);
        }
        if (!success)
            Singleton<LayerManager>.Instance.UseLayer(LayerType.INTERNET_CHECK, new DataStruct());
        downloadComplete?.Invoke(success);
    }

    public bool isCashedFileArray(string path, int version)
    {
        List<BundleInfo> list = BundleList(path, version);
        return list.Count > 0 && list.All(b => File.Exists(Path.Combine(CacheFolder(version), b.bundleName)));
    }

    /// <summary>The MB still to download: fileSize less the bundles already cached.</summary>
    public float isDownloadFileSize(string path, int version, float fileSize)
    {
        float cached = BundleList(path, version).Where(b => File.Exists(Path.Combine(CacheFolder(version), b.bundleName))).Sum(b => b.fileSize);
        return (float)Math.Round(fileSize - cached, 1);
    }
}
