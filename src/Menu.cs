using UnityEngine;

/// <summary>
/// Singleton base. Instance is set in Awake and cleared in OnDestroy, so it is null whenever no
/// menu of type T exists.
/// </summary>
public abstract class Menu<T> : Menu where T : Menu<T>
{
    public static T Instance { get; set; }

    protected virtual void Awake()
    {
        Instance = (T) this;
    }

    protected virtual void OnDestroy()
    {
        Instance = null;
    }

    protected static void Open()
    {
        if (Instance == null)
        {
            // This path depends on the new menu's Awake having set Instance before OpenMenu runs
            // below.
            MenuManager.Instance.CreateInstance<T>();
        }
        else
        {
            Instance.gameObject.SetActive(true);
        }

        MenuManager.Instance.OpenMenu(Instance);
    }

    protected static void Close()
    {
        // Closing a menu that has no instance does nothing.
        if (Instance == null)
        {
            return;
        }

        MenuManager.Instance.CloseMenu(Instance);
    }

    public override void OnBackPressed()
    {
        Close();
    }
}

/*
1- create a new File and don`t create Start() and Awake() just OnEnable().
2- create new Prefab and add above file.
3- create singleton: public class MenuName : Menu<MenuName>
4- create methods which is needed(Show-Hide-Init)
*/

public abstract class Menu : MonoBehaviour
{
    [Tooltip("Destroy the Game Object when menu is closed (reduces memory usage)")]
    public bool DestroyWhenClosed;

    [Tooltip("Disable menus that are under this one in the stack")]
    public bool DisableMenusUnderneath;

    public abstract void OnBackPressed();
}
