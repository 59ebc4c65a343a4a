using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the open menus on a stack; the back key goes to the top one unless back is locked.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public static MenuManager Instance { get; private set; }

    public Menu[] MenuPrefabs;
    public CloudHandler Cloud;
    public TopBarHandler TopBar;

    private readonly List<Menu> MenuStack = new List<Menu>();
    private bool LockBack;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public T GetPrefab<T>() where T : Menu
    {
        foreach (var prefab in MenuPrefabs)
        {
            if (prefab is T)
                return (T)prefab;
        }
        Debug.LogError("Prefab not found for type " + typeof(T));
        return null;
    }

    public void CreateInstance<T>() where T : Menu
    {
        Instantiate(GetPrefab<T>(), transform);
    }

    public void OpenMenu(Menu instance)
    {
        // A menu already in the stack comes back to the top: the menus above it close.
        if (MenuStack.Contains(instance))
        {
            while (MenuStack[MenuStack.Count - 1] != instance)
                CloseTopMenu();
            return;
        }

        if (instance.DisableMenusUnderneath)
        {
            for (int i = MenuStack.Count - 1; i >= 0; i--)
            {
                MenuStack[i].gameObject.SetActive(false);
                if (MenuStack[i].DisableMenusUnderneath)
                    break;
            }
        }

        MenuStack.Add(instance);
    }

    public void CloseMenu(Menu menu)
    {
        if (MenuStack.Count == 0 || MenuStack[MenuStack.Count - 1] != menu)
        {
            Debug.LogError(menu.GetType() + " cannot be closed because it is not on top of stack");
            return;
        }

        CloseTopMenu();
    }

    public void CloseTopMenu()
    {
        var instance = MenuStack[MenuStack.Count - 1];
        MenuStack.RemoveAt(MenuStack.Count - 1);

        if (instance.DestroyWhenClosed)
            Destroy(instance.gameObject);
        else
            instance.gameObject.SetActive(false);

        // Menus hidden by the closed one come back, down to the next one that hides its own underneath.
        for (int i = MenuStack.Count - 1; i >= 0; i--)
        {
            MenuStack[i].gameObject.SetActive(true);
            if (MenuStack[i].DisableMenusUnderneath)
                break;
        }
    }

    public bool IsTopMenu(Menu menu)
    {
        return MenuStack.Count > 0 && MenuStack[MenuStack.Count - 1] == menu;
    }

    public void SetLockBack(bool lockBack)
    {
        LockBack = lockBack;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !LockBack && MenuStack.Count > 0)
            MenuStack[MenuStack.Count - 1].OnBackPressed();
    }
}
