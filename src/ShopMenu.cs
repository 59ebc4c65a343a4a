using Linker;

public class ShopMenu : PopUpDialogBoxMenu<ShopMenu>
{
    public int[] ItemCoins;

    /// <summary>
    /// Coins are added only when the store answers that the item was paid for.
    /// </summary>
    public void PurchaseItem(ShopItem item)
    {
        SoomlaAccess.BuyItem("coin_pack_" + item.idItem, paid =>
        {
            if (paid)
                SoomlaAccess.SetCoin(ItemCoins[item.idItem], false, true, true);
            else
                Link.DialogBox.Show("خرید انجام نشد.".faConvert(), DialogBoxTypeEnum.Message);
        });
    }
}
