/*
 * LevelAddressClass pairs a season and level id; LearnMessage pages through text messages, firing
 * a callback after the last.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class LevelAddressClass
{
    public int SeasonId;
    public int LevelId;

    public LevelAddressClass(int seasonId, int levelId)
    {
        SeasonId = seasonId;
        LevelId = levelId;
    }

    public LevelAddressClass()
    {
    }
}

public class LearnMessage : MonoBehaviour
{
    public Text Message;

    private Action CallBack;

    private int CurrentMessageId;
    private string[] Messages;

    /// <summary>
    /// Messages must hold at least one entry, since the first is shown at once.
    /// </summary>
    public void Show(Action onFinishCallBack, int fontSize = 147, params string[] messages)
    {
        CurrentMessageId = 0;
        Messages = messages;
        SetCurMessage();

        CallBack = onFinishCallBack;
        Message.fontSize = fontSize;

        gameObject.SetActive(true);
    }

    private void SetCurMessage()
    {
        Message.text = Messages[CurrentMessageId];
        // CurrentMessageId is the index of the next message: with three messages, two clicks show
        // the second and third and the third click closes.
        CurrentMessageId++;
    }

    public void OnContinueClick()
    {
        if(CurrentMessageId < Messages.Length)
        {
            SetCurMessage();
        }
        else
        {
            Close();
        }
    }

    public void Close()
    {
        CallBack.Invoke();
        gameObject.SetActive(false);
    }
}
