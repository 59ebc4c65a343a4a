/*
 * Adds OK and cancel handling to the animated pop-up. It stores a bool callback, a close callback
 * and two flags, then shows the menu. OK reports true and closes only when CloseOnOk is set.
 * Cancel and back report false and close, but do nothing during a tween or while LockCancelAndBack
 * is set.
 */
using System;
using UnityEngine;

public class PopUpDialogBoxMenu<T> : PopUpMenu<T> where T : PopUpDialogBoxMenu<T>
{
    protected Action<bool> Callback;
    protected bool CloseOnOk;
    protected Action OnClose;

    [HideInInspector]
    public bool LockCancelAndBack;

    public void ShowMenu(Action<bool> callback, Action onClose, bool closeOnOk, bool lockCancelAndBack = false, bool isInit = false)
    {
        Callback = callback;
        OnClose = onClose;
        CloseOnOk = closeOnOk;
        LockCancelAndBack = lockCancelAndBack;
        if (!isInit)
            ShowMenu();
        else
            ShowInitMenu();
    }

    /// <summary>
    /// Open creates or reactivates the instance so Instance is set; passing isInit true then skips
    /// a second Open.
    /// </summary>
    public static void InitAndShowMenu(Action<bool> callback, Action onClose, bool closeOnOk, bool lockCancelAndBack = false)
    {
        Open();
        Instance.ShowMenu(callback, onClose, closeOnOk, lockCancelAndBack, true);
    }

    public void OnOkClick()
    {
        if (Callback != null)
            Callback(true);
        if (CloseOnOk)
            CloseMenu(OnClose, false);
    }

    public void OnCancelClick()
    {
        if (Tweening || LockCancelAndBack)
            return;
        if (Callback != null)
            Callback(false);
        CloseMenu(OnClose, false);
    }

    public override void OnBackPressed()
    {
        OnCancelClick();
    }
}
