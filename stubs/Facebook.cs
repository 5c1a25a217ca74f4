// Stand-in for the Facebook SDK (not rebuilt): sharing prints what is shared and always succeeds.
using System;
using UnityEngine;

namespace Facebook.Unity
{
    public interface IShareResult
    {
        bool Cancelled { get; }
        string Error { get; }
        string PostId { get; }
    }

    internal record ShareResult(bool Cancelled, string Error, string PostId) : IShareResult;

    public static class FB
    {
        private static Action<bool> onHideUnity;

        public static bool IsInitialized { get; private set; }

        public static void Init(Action onInitComplete, Action<bool> onHideUnity)
        {
            IsInitialized = true;
            FB.onHideUnity = onHideUnity;
            onInitComplete();
        }

        public static void ActivateApp() => Debug.Log("Facebook: app activated");

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL,
            Action<IShareResult> callback)
        {
            Debug.Log($"Facebook: shares {contentTitle} ({contentDescription}) {contentURL} {photoURL}");
            onHideUnity(false);
            onHideUnity(true);
            // Always reports success, while the real SDK reports what the user did in the share
            // dialog.
            callback(new ShareResult(false, null, null));
        }
    }
}
