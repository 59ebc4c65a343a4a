/*
 * Start menu: showing it sets the top bar and opens the cloud, Play and Plus set the matching
 * entry flag before closing the cloud, and Back quits the app.
 */
using Linker;

public class MainMenu : SimpleMenu<MainMenu>
{
    private void OnEnable()
    {
        MenuManager.Instance.TopBar.SetTopBar(true, true);
        MenuManager.Instance.Cloud.OpenCloud();
    }

    public void OnPlayClick()
    {
        Link.UiButton.ClickSound();
        MenuManager.Instance.Cloud.MapEnter = true;
        MenuManager.Instance.Cloud.CloseCloud();
    }

    public void OnPlusClick()
    {
        Link.UiButton.ClickSound();
        MenuManager.Instance.Cloud.PlusEnter = true;
        MenuManager.Instance.Cloud.CloseCloud();
    }

    public override void OnBackPressed()
    {
        UnityEngine.Application.Quit();
    }
}
