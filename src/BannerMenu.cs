/*
 * Fills a pop-up dialog from a native banner ad held by a handler, and routes banner clicks and
 * the back press to that handler. CheckAd vets an ad beforehand: it rejects one without an icon or
 * without any banner image, and logs an analytics design event tagged with the ad id and app
 * version. Init lays the banner out for whichever image exists. InitAndShow runs Init before
 * ShowMenu, so the menu opens already filled.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;
using GameAnalyticsSDK;

public class BannerMenu : PopUpDialogBoxMenu<BannerMenu>
{
    public Text Title;
    public Text Description;
    public RawImage Icon;
    public Text BtnLabel;

    public RawImage Banner;

    public Transform CloseBtn;

    NativeBannerHandler Btn;

    // initialize menu
    public void Init(NativeBannerHandler btn)
    {
        Btn = btn;
        var bannerRect = Banner.GetComponent<RectTransform>();
        // This is the default close-button position, kept only when the ad has neither banner
        // image; below, landscape is checked before portrait.
        CloseBtn.localPosition = new Vector3(250.5f, 250, 0);

        Icon.texture = btn.Ad.getIcon();
        if (btn.Ad.getLandscapeBannerImage() != null)
        {
            CloseBtn.localPosition = new Vector3(250.5f, 295, 0);
            bannerRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 516);
            bannerRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 291);
            Banner.texture = btn.Ad.getLandscapeBannerImage();
        }
        else if (btn.Ad.getPortraitBannerImage() != null)
        {
            CloseBtn.localPosition = new Vector3(250.5f, 470, 0);
            bannerRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 318);
            bannerRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 650);
            Banner.texture = btn.Ad.getPortraitBannerImage();
        }
        else
        {
            // Only an ad that would fail CheckAd reaches this branch. The banner texture and size
            // stay as they were, and an empty id is logged as "notSet".
            string adId = string.IsNullOrEmpty(btn.Ad.adId) ? "notSet" : btn.Ad.adId;
            GameAnalytics.NewDesignEvent(string.Format("tapsell:nativeBanner:noBanner:id_{1}:v{0}", Application.version, adId));
        }

        BtnLabel.text = ArabicFixer.Fix(btn.Ad.getCallToAction());
        Description.text = ArabicFixer.Fix(btn.Ad.getDescription());
        Title.text = ArabicFixer.Fix(btn.Ad.getTitle());
    }

    public bool CheckAd(TapsellPlusSDK.TapsellPlusNativeBannerAd ad)
    {
        if (ad.getIcon() == null)
        {
            string adId = string.IsNullOrEmpty(ad.adId) ? "notSet" : ad.adId;
            GameAnalytics.NewDesignEvent(string.Format("tapsell:nativeBanner:noIcon:id_{1}:v{0}", Application.version, adId));
            return false;
        }

        // The icon is checked first, so an ad missing both icon and banner logs only the noIcon
        // event.
        if (ad.getLandscapeBannerImage() == null && ad.getPortraitBannerImage() == null)
        {
            string adId = string.IsNullOrEmpty(ad.adId) ? "notSet" : ad.adId;
            GameAnalytics.NewDesignEvent(string.Format("tapsell:nativeBanner:noBanner:id_{1}:v{0}", Application.version, adId));
            return false;
        }

        return true;
    }

    public void InitAndShow(NativeBannerHandler btn)
    {
        Init(btn);
        ShowMenu();
    }

    // button click event
    public void OnBannerClick()
    {
        // when user click on banner, 'action' method must be called
        Btn.OnBannerClick();
    }

    // back button click
    public override void OnBackPressed()
    {
        Btn.OnCloseBannerMenu();
        CloseMenu(null, false);
    }
}
