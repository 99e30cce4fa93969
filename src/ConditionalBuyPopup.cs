/*
 * Fills a shop-item popup from a GameData shop entry and changes how its buttons close.
 * SetShopItem reads the entry's currency, cost, scale ratio and sale value. It then sets the price
 * and sale labels and sizes the item sprite. SetFromConditionalUI sets a flag, and once it is set,
 * confirm and no use the base class's no-despawn handlers instead of the normal ones.
 */
using System.Collections;
using UnityEngine;

public class ConditionalBuyPopup : ShopItemPopup
{
    private Hashtable shopItem;
    public UILabel lbSaleOff;
    public UISprite imgShopItem;

    public ConditionalBuyPopup()
	{
	}

    public void SetShopItem(string item_id)
	{
        shopItem = Singleton<GameData>.instance.shopDic[item_id];
        CURRENCY_TYPE currencyType = ShopItem.ConvertCurrencyType(JsonUtil.ExtractString(shopItem, "currency_type", string.Empty));
        string currencyIcon = ShopItem.GetCurrencyIcon(currencyType);
        float price = JsonUtil.ExtractFloat(shopItem, "cost", 0f);
        float scaleRatio = JsonUtil.ExtractFloat(shopItem, "scale_ratio", 1f);
        int nSaleOff = JsonUtil.ExtractInt(shopItem, "sale", 0);
        SetPriceInfo(currencyIcon, price.ToString());
        string localeString = AutoSingleton<LocalizationManager>.Instance.Locale("cbp.saleFormat");
        lbSaleOff.text = string.Format(localeString, nSaleOff.ToString());

        // The sprite name is the item id with every "cond_" removed. MakePixelPerfect sets the
        // native size before scaling, so a 100x80 sprite with scale_ratio 1.5 becomes 150x120,
        // with each side truncated to an int.
        imgShopItem.spriteName = item_id.Replace("cond_", string.Empty);
        imgShopItem.MakePixelPerfect();
        imgShopItem.width = (int)(imgShopItem.width * scaleRatio);
        imgShopItem.height = (int)(imgShopItem.height * scaleRatio);
    }

    /// <summary>
    /// Nothing in this class clears the flag, so once SetFromConditionalUI has run it stays true
    /// for this instance.
    /// </summary>
    private bool fromUI;

    public void SetFromConditionalUI()
	{
        fromUI = true;
    }

    public override void OnClickedConfirm()
    {
        if(fromUI)
        {
            base.OnClickedConfirmForNoDespawn();
        }
        else
        {
            base.OnClickedConfirm();
        }
    }

    public override void OnClickedNo()
    {
        if(fromUI)
        {
            base.OnClickedNoForNoDespawn();
        }
        else
        {
            base.OnClickedNo();
        }
    }
}
