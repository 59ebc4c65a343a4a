/*
 * Fills the inherited title and message texts and an image sprite, then shows the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageMessageMenu : MessageMenu
{
    public Image Picture;

    public void Show(string title, string message, Sprite img)
    {
        Title.text = title;
        Message.text = message;
        Picture.sprite = img;
        ShowMenu();
    }
}
