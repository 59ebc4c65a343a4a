/*
 * Menu of the plus mode: showing it sets the top bar and plays the character's intro, and Play
 * starts a crossword level through CrossyLevelHandler.
 */
using Linker;

/// <summary>
/// The crossword ("plus") mode's menu with the tester panel.
/// </summary>
public class AmirzaPlusMainMenu : SimpleMenu<AmirzaPlusMainMenu>
{
    public static string DefBundleName = "DefaultBundle";

    public PlusCharacter Character;

    private void OnEnable()
    {
        MenuManager.Instance.TopBar.SetTopBar(true, false);
        Character.AnimationCall("intro");
    }

    public void PlayBtn()
    {
        Link.CrossyLevelHandler.StartLevel();
    }

    public override void OnBackPressed()
    {
        // Back with a level on screen only closes that level; with none, the character goes back
        // to idle before the cloud closes with MapExit set.
        if (Link.LevelMg.gameObject.activeSelf)
        {
            Link.LevelMg.ExitLevel();
            return;
        }

        Character.AnimationCall("idle");
        MenuManager.Instance.Cloud.MapExit = true;
        MenuManager.Instance.Cloud.CloseCloud();
    }
}
