using System;
using UnityEngine;

/// <summary>
/// Opens the dialog pop-up; the type decides the buttons: a message has OK only, an error or a lost
/// connection offers retry and cancel. The callback gets the choice once the dialog has left the menu
/// stack, so it may open or close other menus.
/// </summary>
public class DialogBox : MonoBehaviour
{
    public void Show(string message, DialogBoxTypeEnum type, Action<bool> callback = null)
    {
        Debug.Log("Dialog (" + type + "): " + message);
        bool choice = false;
        Action<bool> choose = ok => choice = ok;
        Action onClose = () => { if (callback != null) callback(choice); };
        if (Menu<DialogBoxMenu>.Instance == null)
            PopUpDialogBoxMenu<DialogBoxMenu>.InitAndShowMenu(choose, onClose, true);
        else
            Menu<DialogBoxMenu>.Instance.ShowMenu(choose, onClose, true);
        Menu<DialogBoxMenu>.Instance.Prepare(message, type);
    }
}
