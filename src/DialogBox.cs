using System;
using UnityEngine;

/// <summary>
/// Opens the dialog pop-up; the type decides the buttons: a message has OK only, an error or a lost
/// connection offers retry and cancel, a question yes and no.
/// </summary>
public class DialogBox : MonoBehaviour
{
    public void Show(string message, DialogBoxTypeEnum type, Action<bool> callback = null)
    {
        Debug.Log("Dialog (" + type + "): " + message);
        PopUpDialogBoxMenu<DialogBoxMenu>.InitAndShowMenu(callback, null, true);
        Menu<DialogBoxMenu>.Instance.Prepare(message, type);
    }
}
