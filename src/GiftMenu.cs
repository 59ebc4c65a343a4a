/*
 * Popup menu exposing the store page address of this app, built from Application.identifier.
 */
using UnityEngine;

public class GiftMenu : PopUpDialogBoxMenu<GiftMenu>
{
    public static string GamePageUrl { get { return "market://details?id=" + Application.identifier; } }
}
