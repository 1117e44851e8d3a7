// Stand-in for the Android Native Instagram plugin: a post writes its image and text to the outbox
// folder under Application.persistentDataPath and reports success.
using System;
using System.IO;
using UnityEngine;

public enum InstagramPostResult { ok }

public class AndroidInstagramManager
{
    public static AndroidInstagramManager Instance { get; } = new AndroidInstagramManager();

    public static event Action<InstagramPostResult> OnPostingCompleteAction;

    public void Share(Texture2D image, string message)
    {
        string dir = Path.Combine(Application.persistentDataPath, "outbox");
        Directory.CreateDirectory(dir);
        string stem = Path.Combine(dir, "instagram-" + DateTime.Now.Ticks);
        if (image != null) File.WriteAllBytes(stem + ".png", image.EncodeToPNG());
        File.WriteAllText(stem + ".txt", message ?? string.Empty);
        OnPostingCompleteAction?.Invoke(InstagramPostResult.ok);
    }
}
