/*
 * Serializable record of one message dialog: text, an image as URL or sprite, a link, a button
 * label, the dialog type, a bool callback and several numeric settings. Both constructors fill the
 * id, text, image URL, type and callback. Only the second sets DontCloseOnOk, which otherwise
 * stays false, and ImgId defaults to -1.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[Serializable]
public class MsgClass
{
    public int Id;
    public string Title;
    public string Message;
    public string ImgUrl;
    public int IsRepeat;
    public string Url;
    public string Btn;
    public DialogBoxTypeEnum Type;
    public Action<bool> Callback;
    public Sprite Img;
    public int Gift;
    public bool DontCloseOnOk = false;
    public int ImgId = -1;
    public string Share;
    public int ShwMir;
    public int FontSz;
    public int Vm;

    public MsgClass(int id, string title, string message, string imgUrl, DialogBoxTypeEnum msgType, Action<bool> callback)
    {
        Id = id;
        Title = title;
        Message = message;
        ImgUrl = imgUrl;
        Type = msgType;
        Callback = callback;
    }

    public MsgClass(int id, string title, string message, string imgUrl, DialogBoxTypeEnum msgType, Action<bool> callback, bool dontCloseOnOk)
    {
        Id = id;
        Title = title;
        Message = message;
        ImgUrl = imgUrl;
        Type = msgType;
        Callback = callback;
        DontCloseOnOk = dontCloseOnOk;
    }

    /// <summary>
    /// True only when ShwMir is exactly 1; 0, 2 or any other value gives false.
    /// </summary>
    public bool ShowAmirza
    {
        get { return ShwMir == 1; }
    }
}
