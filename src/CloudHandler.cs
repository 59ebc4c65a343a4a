using UnityEngine;

public class CloudHandler : MonoBehaviour
{
    public Animator cloudAnim;
    public bool MapExit, MapEnter, PlusEnter;

    /// <summary>
    /// <para>شروع انیمیشن باز شدن ابر</para>
    /// </summary>
    public void OpenCloud()
    {
        cloudAnim.SetBool("Open", true);
    }

    /// <summary>
    /// <para>شروع انیمیشن بسته شدن ابر</para>
    /// </summary>
    public void CloseCloud()
    {
        // Back stays locked until OnCloudOpenBackHandle releases it after the clouds open again.
        MenuManager.Instance.SetLockBack(true);
        cloudAnim.SetBool("Open", false);
    }

    /// <summary>
    /// <para>سیت کردن منوی انتخاب شده</para>
    /// </summary>
    public void ExitSetThroughAnimation()
    {
        if (MapExit)
        {
            MapExit = false;
            SimpleMenu<MainMenu>.Show();
        }
        else if (MapEnter)
        {
            SimpleMenu<MapHandler>.Show();
            Menu<MapHandler>.Instance.MapInitialSatrt();

            MapEnter = false;
        }
        else if (PlusEnter)
        {
            SimpleMenu<AmirzaPlusMainMenu>.Show();
            OpenCloud();
            PlusEnter = false;
        }
    }

    /// <summary>
    /// <para>هندل کردن منو ها بعد از باز شدن ابر</para>
    /// </summary>
    public void OnCloudOpenBackHandle()
    {
        MenuManager.Instance.SetLockBack(false);
        // Start requests are checked only when the main menu is on top.
        if (MenuManager.Instance.IsTopMenu(Menu<MainMenu>.Instance))
            Linker.Link.GameMg.CheckStartRequestsState();
    }

}
