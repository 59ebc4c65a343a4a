/*
 * Plays a one-shot cloud transition. StartCloud locks the back button, stores a callback and
 * activates the object, and enabling it starts the animation. One second in, the callback runs;
 * one second later, the back lock is released and the object hides itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CloudCharacterChange : MonoBehaviour
{
    public Animation CloudAnim;
    System.Action Callback;
    public void OnEnable()
    {
        CloudAnim.Play("CloudChangeCharacter");
        StartCoroutine(Disable());
    }

    IEnumerator Disable()
    {
        yield return new WaitForSeconds(1.0f);
        if (Callback != null)
        {
            Callback();
        }
        yield return new WaitForSeconds(1.0f);
        MenuManager.Instance.SetLockBack(false);
        transform.gameObject.SetActive(false);
    }

    public void StartCloud(System.Action callback)
    {
        MenuManager.Instance.SetLockBack(true);
        Callback = callback;
        gameObject.SetActive(true);
    }
}
