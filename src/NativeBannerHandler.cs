using TapsellPlusSDK;
using UnityEngine;

/// <summary>
/// Requests a native banner ad and shows its button; a tap opens the banner in BannerMenu.
/// </summary>
public class NativeBannerHandler : MonoBehaviour
{
    public string ZoneId;
    public BannerBtnAnimation BannerBtn;

    [HideInInspector]
    public TapsellPlusNativeBannerAd Ad;

    private void Start()
    {
        BannerBtn.Prepare(false, null);
        AdService.RequestNativeBanner(ZoneId, OnAdAvailable, error => Debug.Log("Native banner not available: " + error));
    }

    private void OnAdAvailable(TapsellPlusNativeBannerAd ad)
    {
        // An ad without its icon or banner images is dropped.
        if (!MenuManager.Instance.GetPrefab<BannerMenu>().CheckAd(ad))
            return;

        Ad = ad;
        BannerBtn.Prepare(true, ad.getIcon());
    }

    public void OnBannerBtnClick()
    {
        if (Ad == null)
            return;
        if (Menu<BannerMenu>.Instance == null)
            MenuManager.Instance.CreateInstance<BannerMenu>();
        Menu<BannerMenu>.Instance.InitAndShow(this);
    }

    public void OnBannerClick()
    {
        AdService.NativeBannerAdClicked(ZoneId, Ad.adId);
    }

    public void OnCloseBannerMenu()
    {
        Debug.Log("Native banner closed: " + Ad.adId);
    }
}
