using Linker;
using UnityEngine.UI;

public class MainMenu : SimpleMenu<MainMenu>
{
    public Text ProgressLabel;

    private void OnEnable()
    {
        MenuManager.Instance.TopBar.SetTopBar(true, true);
        MenuManager.Instance.Cloud.OpenCloud();
        UpdateProgress();
    }

    public void UpdateProgress()
    {
        ProgressLabel.text = string.Format("فصل {0} - مرحله {1}".faConvert(), GameManager.Profile.Game.SeasonId + 1, GameManager.Profile.Game.LevelId + 1);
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
