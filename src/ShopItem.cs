/*
 * A shop entry that passes purchases to the shop menu and toggles an offer panel with discounted
 * texts.
 */
using Linker;
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
	public GameObject OfferPanel;

	public Text NewCostItem;

	public Text discontPercentItem;

	public ShopMenu MainShop;

	public int idItem;

	[HideInInspector]
	public bool Discount;

	public void DiscountEnableItem(string NewCost, string DiscontOffer)
	{
		OfferPanel.SetActive(true);
		NewCostItem.text = NewCost;
		discontPercentItem.text = DiscontOffer;
	}

	public void DisableDiscount()
	{
		OfferPanel.SetActive(false);
	}

	public void PurchaseBtn()
	{
		MainShop.PurchaseItem(this);
		// A visible offer panel marks a discounted click, logged as an analytics design event with
		// the item id.
		if (OfferPanel.activeSelf)
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent($"shop:off:click:v{Application.version}:item_{idItem}");
		}
	}
}
