/*
 * Shows a campaign pop-up with a title, a message and the player's score. A registered player with
 * a positive score can also share that score. Init must run before OnShareScoreClick, because the
 * share message uses the score that Init stores.
 */
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class CampaignMenu : PopUpDialogBoxMenu<CampaignMenu>
{
    public Text TitleLabel;
    public Text MsgLabel;
    public Text ScoreLabel;
    public GameObject ShareScoreBtn;

    int CurScore;

    public void ForceClose()
    {
        // Closes through the static Instance rather than through this object.
        Instance.CloseMenu(null, true);
    }

    // initialize menu
    public void Init(string title, string msg, int fontSize, int score)
    {
        CurScore = score;
        TitleLabel.text = Fa.faConvert(title);
        MsgLabel.text = Fa.FaConvertWithLine(msg);
        MsgLabel.fontSize = fontSize;

        ScoreLabel.text = string.Format(Fa.faConvert("امتیاز شما{0} :"), score);


        // The share button is hidden when the score is 0 or less or the profile is unregistered.
        // The score row's left padding is then set to -141 instead of -229.
        ShareScoreBtn.SetActive(score > 0 && GameManager.Profile.NewOnline.IsRegister);
        // adjust the score label depending on if the share button should be active
        if (ShareScoreBtn.activeSelf == false)
            ScoreLabel.transform.parent.GetComponent<HorizontalLayoutGroup>().padding = new RectOffset(-141, 0, 0, 0);
        else
            ScoreLabel.transform.parent.GetComponent<HorizontalLayoutGroup>().padding = new RectOffset(-229, 0, 0, 0);
    }

    public void OnShareScoreClick()
    {
        GameAnalytics.NewDesignEvent("camp:shareScore:v" + Application.version);
        string msg = string.Format("من دارم تو مسابقه آمیرزا شرکت میکنم. الان امتیازم {0} هست. اگر تو هم میخوای تو این مسابقه شرکت کنی و جایزه بگیری، از طریق لینک زیر بیا و جایزه ببر\n{1}", CurScore, GiftMenu.GamePageUrl);
        IntentManager.SharePicture(Linker.Link.InviteMg.SharePic, SocialNetworkType.None, msg, null);
    }
}
