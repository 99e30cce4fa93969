using UnityEngine;

/// <summary>
/// Popup for buying a shop item. Confirm and No despawn it; the NoDespawn forms answer and leave it
/// open.
/// </summary>
public class ShopItemPopup : PopupBase
{
	public UISprite imgCurrency;
	public UILabel lbPrice;

	public void SetPriceInfo(string currencyIcon, string price)
	{
		imgCurrency.spriteName = currencyIcon;
		lbPrice.text = price;
	}

	public override void OnClickedConfirm()
	{
		OnClickedConfirmForNoDespawn();
		DespawnPopup();
	}

	public override void OnClickedNo()
	{
		OnClickedNoForNoDespawn();
		DespawnPopup();
	}

	public void OnClickedConfirmForNoDespawn()
	{
		base.OnClickedConfirm();
	}

	public void OnClickedNoForNoDespawn()
	{
		base.OnClickedNo();
	}
}
