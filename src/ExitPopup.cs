/*
 * An exit confirmation popup that ignores clicks for a short delay after it spawns. OnSpawnPopup
 * clears canClick and restarts the WaitCanClick coroutine, which sets canClick after canClickTime
 * seconds. Yes despawns and quits the application, and no only despawns.
 */
using System.Collections;
using UnityEngine;

public class ExitPopup : PopupBase
{
	public ExitPopup()
	{
	}

    private bool canClick;
    private float canClickTime = 0.5f;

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
        canClick = false;

        // Stopping first means a respawn during the delay does not leave two timers running, so
        // the delay counts from the latest spawn.
        StopCoroutine("WaitCanClick");
        StartCoroutine("WaitCanClick");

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
        canClick = false;
		base.DespawnPopup();
	}

	public override void SetMessage(string message)
	{
		base.SetMessage(message);
	}

	public override void OnClickedYes()
	{
        if (canClick == false)
            return;

        Debug.LogWarning("Exit Yes");
		base.OnClickedYes();
		this.DespawnPopup();
		Application.Quit();
	}

	public override void OnClickedNo()
	{
        if (canClick == false)
            return;

        Debug.LogWarning("Exit No");

		base.OnClickedNo();
		this.DespawnPopup();
	}

    IEnumerator WaitCanClick()
    {
        yield return new WaitForSeconds(canClickTime);

        canClick = true;
    }
}
