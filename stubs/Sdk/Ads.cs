// Stand-in for the native-banner ad service SDK: a request is answered at once with one ad.
using System;
using UnityEngine;

namespace TapsellPlusSDK
{
    public class TapsellPlusPlugin
    {
        public TapsellPlusPlugin()
        {
        }
    }

    public class TapsellPlusNativeBannerAd
    {
        public string adId;
        private readonly Texture2D icon, landscape, portrait;
        private readonly string callToAction, description, title;

        public TapsellPlusNativeBannerAd(string adId, Texture2D icon, Texture2D landscapeBanner, Texture2D portraitBanner,
                                         string callToAction, string description, string title)
        {
            this.adId = adId;
            this.icon = icon;
            landscape = landscapeBanner;
            portrait = portraitBanner;
            this.callToAction = callToAction;
            this.description = description;
            this.title = title;
        }

        public Texture2D getIcon() { return icon; }
        public Texture2D getLandscapeBannerImage() { return landscape; }
        public Texture2D getPortraitBannerImage() { return portrait; }
        public string getCallToAction() { return callToAction; }
        public string getDescription() { return description; }
        public string getTitle() { return title; }
    }

    public static class AdService
    {
        private static int served;

        public static void RequestNativeBanner(string zoneId, Action<TapsellPlusNativeBannerAd> onAdAvailable, Action<string> onError)
        {
            if (string.IsNullOrEmpty(zoneId))
            {
                Debug.Log("[ads] request without zone");
                onError?.Invoke("no zone id");
                return;
            }
            // Every request with a zone succeeds at once with a made-up ad; the real SDK fetches
            // ads over the network and answers later.
            served++;
            string adId = zoneId + "-ad-" + served;
            var ad = new TapsellPlusNativeBannerAd(adId,
                new Texture2D(64, 64) { name = "ad-icon-" + served },
                new Texture2D(516, 291) { name = "ad-banner-" + served },
                null, "نصب", "یک بازی تازه برای شما", "آگهی " + served);
            Debug.Log("[ads] native banner for zone " + zoneId + ": " + adId);
            onAdAvailable?.Invoke(ad);
        }

        public static void NativeBannerAdClicked(string zoneId, string adId)
        {
            Debug.Log("[ads] click reported: zone " + zoneId + ", ad " + adId);
        }
    }
}
