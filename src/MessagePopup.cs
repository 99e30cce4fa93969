/*
 * A popup that closes on either confirm or no and passes every other lifecycle and message call to
 * PopupBase.
 */
using UnityEngine;

public class MessagePopup : PopupBase
{
	public MessagePopup()
	{
	}

	public override void Awake()
	{
		base.Awake();
	}

	public override void Start()
	{
		base.Start();
	}

	public override void OnSpawnPopup()
	{
		base.OnSpawnPopup();
	}

	public override void ShowPopup()
	{
		base.ShowPopup();
	}

	public override void HidePopup()
	{
		base.HidePopup();
	}

	public override void DespawnPopup()
	{
		base.DespawnPopup();
	}

	public override void SetMessage(string message)
	{
		base.SetMessage(message);
	}

	public override void SetConfirmButtonText(string localeKey)
	{
		base.SetConfirmButtonText(localeKey);
	}

	public override void OnClickedConfirm()
	{
		// Despawns before the base handler runs, the reverse of BuyInPopup's order, so base
		// confirm code sees the popup already despawned.
		this.DespawnPopup();
		base.OnClickedConfirm();
	}

	public override void OnClickedNo()
	{
		this.DespawnPopup();
		base.OnClickedNo();
	}
}
