/*
 * Fills an offer's coin and price labels by inserting values into format strings set per instance,
 * then passing the text through faConvert.
 */
using UnityEngine;
using UnityEngine.UI;

public class OfferMenu : MonoBehaviour
{
    public enum OfferTypeEnum { OneTimeOffer, SpecialOffer }

    public OfferTypeEnum Type;
    public Text CoinCountLabel;
    public Text PriceLabel;
    public string CoinLabelText;
    public string PriceLabelText;

    public void Prepare(string coinCount, string price)
    {
        // For example, CoinLabelText "{0} coins" with "500" gives "500 coins" before faConvert.
        CoinCountLabel.text = string.Format(CoinLabelText, coinCount).faConvert();
        PriceLabel.text = string.Format(PriceLabelText, price).faConvert();
    }
}
