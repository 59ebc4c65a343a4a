// Stand-in for the device's share sheet: logs what it was asked to share.
using UnityEngine;

namespace AndroidShare
{
    public static class NativeShare
    {
        public static void Share(Texture2D picture, string message)
        {
            Debug.Log("[share] picture: " + (picture != null ? picture.name : "none") + " | message: " + message);
        }
    }
}
