/*
 * Hands out the scene's one message popup and switches an input-blocking collider on and off.
 */
using UnityEngine;

public class PopupManager : MonoSingleton<PopupManager>
{
	public MessagePopup messagePopup;
	public Collider inputBlock;

	/// <summary>
	/// The scene's message popup, spawned and shown.
	/// </summary>
	public MessagePopup MessagePopup
	{
		get
		{
			// Every read reactivates, respawns and shows the popup, which replays its sound.
			messagePopup.gameObject.SetActive(true);
			messagePopup.OnSpawnPopup();
			messagePopup.ShowPopup();
			return messagePopup;
		}
	}

	public void EnableInputBlock()
	{
		inputBlock.enabled = true;
	}

	public void DisableInputBlock()
	{
		inputBlock.enabled = false;
	}
}
