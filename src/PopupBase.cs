/*
 * Popup behaviours are virtual hooks. The base only toggles the GameObject, resets the transform,
 * sets label text and raises button events when they have subscribers.
 */
using UnityEngine;

/// <summary>
/// Base of the popups. Spawning plays popupSoundString and resets myTransform; Confirm, No and
/// Yes raise their events, and each subclass decides whether it despawns.
/// </summary>
public class PopupBase : MonoBehaviour
{
	public delegate void PopupButtonDelegate();

	public event PopupButtonDelegate OnClickedConfirmEvent;
	public event PopupButtonDelegate OnClickedNoEvent;

	public SoundInvoker soundInvoker;
	public string popupSoundString;
	public Transform myTransform;
	public UILabel lbMessage;
	public UILabel lbConfirmButton;

	public virtual void Awake()
	{
		if (myTransform == null)
		{
			// Lets OnSpawnPopup use myTransform when none is assigned in the scene.
			myTransform = transform;
		}
	}

	public virtual void Start()
	{
	}

	public virtual void OnSpawnPopup()
	{
		if (soundInvoker != null)
		{
			soundInvoker.PlaySoundWithSoundName(popupSoundString);
		}

		// Each spawn puts the popup at its parent's origin at scale one.
		myTransform.localScale = Vector3.one;
		myTransform.localPosition = Vector3.zero;
	}

	public virtual void ShowPopup()
	{
		gameObject.SetActive(true);
	}

	public virtual void HidePopup()
	{
		gameObject.SetActive(false);
	}

	public virtual void DespawnPopup()
	{
		// Despawning here only deactivates, the same as HidePopup.
		gameObject.SetActive(false);
	}

	public virtual void SetMessage(string message)
	{
		lbMessage.text = message;
	}

	public virtual void SetConfirmButtonText(string localeKey)
	{
		// A key with no text shows the key itself.
		lbConfirmButton.text = AutoSingleton<LocalizationManager>.Instance.Locale(localeKey);
	}

	public virtual void OnClickedConfirm()
	{
		if (OnClickedConfirmEvent != null)
		{
			OnClickedConfirmEvent();
		}
	}

	public virtual void OnClickedYes()
	{
		// Yes raises the confirm event; there is no separate yes event.
		if (OnClickedConfirmEvent != null)
		{
			OnClickedConfirmEvent();
		}
	}

	public virtual void OnClickedNo()
	{
		if (OnClickedNoEvent != null)
		{
			OnClickedNoEvent();
		}
	}
}
