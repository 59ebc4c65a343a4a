using System;
using AndroidShare;
using UnityEngine;

public static class IntentManager
{
    /// <summary>
    /// Hands the picture and message to the device's share sheet.
    /// </summary>
    public static void SharePicture(Texture2D picture, SocialNetworkType network, string message, Action callback)
    {
        Debug.Log("Share to " + network);
        NativeShare.Share(picture, message);
        if (callback != null)
            callback();
    }
}
