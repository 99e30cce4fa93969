/*
 * A popup that passes every lifecycle and message call straight to PopupBase. After the base
 * handler runs for either confirm or no, it despawns itself, so each answer closes it.
 */
using UnityEngine;

public class BuyInPopup : PopupBase
{
	public BuyInPopup()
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

	public override void OnClickedConfirm()
	{
		base.OnClickedConfirm();
		// This runs after the base handler, so the base confirm handling happens while the popup
		// is still spawned.
		this.DespawnPopup();
	}

	public override void OnClickedNo()
	{
		base.OnClickedNo();
		this.DespawnPopup();
	}
}
