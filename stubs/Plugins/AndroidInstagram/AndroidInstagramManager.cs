// Stand-in for the Android Native Instagram plugin: a post writes its image and text to the outbox
// folder under Application.persistentDataPath and reports success; without the network it fails.
using System;
using System.IO;
using UnityEngine;

public enum InstagramPostResult { ok, failed }

public class AndroidInstagramManager
{
    public static AndroidInstagramManager Instance { get; } = new AndroidInstagramManager();

    public static event Action<InstagramPostResult> OnPostingCompleteAction;

    public void Share(Texture2D image, string message)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            OnPostingCompleteAction?.Invoke(InstagramPostResult.failed);
            return;
        }
        string dir = Path.Combine(Application.persistentDataPath, "outbox");
        Directory.CreateDirectory(dir);
        string stem = Path.Combine(dir, "instagram-" + DateTime.Now.Ticks);
        if (image != null) File.WriteAllBytes(stem + ".png", image.EncodeToPNG());
        File.WriteAllText(stem + ".txt", message ?? string.Empty);
        OnPostingCompleteAction?.Invoke(InstagramPostResult.ok);
    }
}
