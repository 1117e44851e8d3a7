// Stand-in for Twitter Kit for Unity: log-in gives a session; a tweet writes its image and text to the
// outbox folder under Application.persistentDataPath and reports success.
using System;
using System.IO;
using UnityEngine;

namespace TwitterKit.Unity
{
    public class TwitterSession { }

    public class ApiError
    {
        public int code;
        public string message;
    }

    public static class Twitter
    {
        public static TwitterSession Session { get; private set; }

        public static void AwakeInit() { }

        public static void Init() { }

        public static void LogIn(Action<TwitterSession> successCallback, Action<ApiError> failureCallback)
        {
            Session = new TwitterSession();
            successCallback?.Invoke(Session);
        }

        /// <summary>imageUri is a Base64 PNG or a file path; an empty one posts text only.</summary>
        public static void Compose(TwitterSession session, string imageUri, string text, string[] hashtags,
            Action<string> successCallback, Action<ApiError> failureCallback, Action cancelCallback)
        {
            if (session == null)
            {
                failureCallback?.Invoke(new ApiError { code = 401, message = "not logged in" });
                return;
            }
            string dir = Path.Combine(Application.persistentDataPath, "outbox");
            Directory.CreateDirectory(dir);
            string id = DateTime.Now.Ticks.ToString();
            string stem = Path.Combine(dir, "twitter-" + id);
            if (!string.IsNullOrEmpty(imageUri))
            {
                byte[] png;
                try { png = Convert.FromBase64String(imageUri); }
                catch (FormatException) { png = File.ReadAllBytes(imageUri); }
                File.WriteAllBytes(stem + ".png", png);
            }
            File.WriteAllText(stem + ".txt", text ?? string.Empty);
            successCallback?.Invoke(id);
        }
    }
}
