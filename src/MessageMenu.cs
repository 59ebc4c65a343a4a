/*
 * Popup dialog holding a title and a message label, with no code of its own.
 */
using UnityEngine.UI;

public class MessageMenu : PopUpDialogBoxMenu<MessageMenu>
{
    public Text Title;
    public Text Message;
}
