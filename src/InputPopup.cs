/*
 * A message popup with a text field that hands the typed text to subscribers on confirm. The
 * MessagePopup confirm runs first and despawns the popup. Then OnClickedConfirmEvent is raised
 * with the input's current value.
 */
using UnityEngine;

public class InputPopup : MessagePopup
{
	public delegate void PopupButtonDelegate(string input);

	public event InputPopup.PopupButtonDelegate OnClickedConfirmEvent;

	public UIInput input;

	public InputPopup()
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
		base.OnClickedConfirm();
		// The event is raised only when a handler is attached. The value is read after the
		// despawn, so it is whatever the field still holds at that point.
		if (this.OnClickedConfirmEvent != null)
		{
			this.OnClickedConfirmEvent(this.input.value);
		}
	}

	public override void OnClickedNo()
	{
		base.OnClickedNo();
	}
}
