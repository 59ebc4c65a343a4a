/*
 * Fills a popup dialog with a message and picks the confirm label and the cancel button from the
 * dialog type.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogBoxMenu : PopUpDialogBoxMenu<DialogBoxMenu>
{
    public Text MessageLabel;
    public Text OkLabel;
    public GameObject CancelBtn;

    public void Prepare(string message, DialogBoxTypeEnum type)
    {
        MessageLabel.text = message;
        // Error and Connection share one confirm label and every other type gets the second one;
        // Cancel shows for every type except Message.
        switch (type)
        {
            case DialogBoxTypeEnum.Error:
            case DialogBoxTypeEnum.Connection:
                OkLabel.text = "تلاش مجدد".faConvert();
                break;
            default:
                OkLabel.text = "باشه".faConvert();
                break;
        }
        CancelBtn.SetActive(type != DialogBoxTypeEnum.Message);
    }
}
