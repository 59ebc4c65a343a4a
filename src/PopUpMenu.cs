/*
 * Scales RootObject from zero to one on show and back to zero on close, with Tweening marking an
 * animation in progress. Closing starts a 0.3-second shrink and has the shared MenuCloser finish
 * after 0.4 seconds, when Close runs and the stored callback fires.
 */
using DG.Tweening;
using UnityEngine;

public class PopUpMenu<T> : Menu<T> where T : PopUpMenu<T> 
{
    public Transform RootObject;


    protected bool Tweening;
	private System.Action OnCloseCallback;

    public void ShowMenu()
    {
        Show(false);
    }

    public void ShowInitMenu()
    {
        Show(true);
    }

    private void Show(bool isInit)
    {
        // Showing mid-tween cancels the pending delayed close and closes at once, so that close
        // cannot later hide the reopened menu.
        if (Tweening)
        {
            Linker.Link.MenuCloserHandler.Cancel = true;
            OnClose();
        }
        if (!isInit)
            Open();

        StartShowAnim();
    }

	public void CloseMenu(System.Action onClose = null, bool forceClose = false)
	{
		OnCloseCallback = onClose;
		// During a tween the request only replaces the stored callback.
		if (Tweening)
            return;
        
        if (forceClose)
        {
            OnClose();
            return;
        }

        Tweening = true;
		Linker.Link.MenuCloserHandler.Close(0.4f, () => OnClose());
        RootObject.DOScale(new Vector3(0f, 0f, 0f), 0.3f)
			.SetEase(Ease.InBack, 0.8f).SetId(2);
	}

    protected void StartShowAnim()
    {
        Tweening = true;
        RootObject.localScale = new Vector3(0f, 0f, 0f);
        RootObject.DOScale(new Vector3(1f, 1f, 1f), 0.5f)
            .SetEase(Ease.OutBack, 0.8f).OnComplete(delegate { Tweening = false; });
    }

    private void OnClose()
    {
        Tweening = false;
        Close();

		if(OnCloseCallback != null)
			OnCloseCallback();
    }

    void OnDisable()
    {
        Tweening = false;
    }

    public override void OnBackPressed()
    {
		CloseMenu();
    }
}
