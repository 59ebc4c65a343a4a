/*
 * SendTag takes a key and value and performs no action.
 */
using UnityEngine;

public class PushNotificationManager {

    public static void SendTag(string key,string value)
    {
    }
}
