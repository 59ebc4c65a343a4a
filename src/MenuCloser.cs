/*
 * Runs a callback after a delay unless Cancel is set before the wait ends. Cancel is shared by
 * every pending wait, and each Close call resets it to false.
 */
using System.Collections;
using UnityEngine;

public class MenuCloser : MonoBehaviour
{
    [HideInInspector]
    public bool Cancel;

    public void Close(float delay, System.Action callback)
    {
        Cancel = false;
        StartCoroutine(CloseIe(delay, callback));
    }

    private IEnumerator CloseIe(float delay, System.Action callback)
    {
        yield return new WaitForSeconds(delay);
        if (!Cancel && callback != null)
            callback();
    }
}
