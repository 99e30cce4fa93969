using System.Collections;
using UnityEngine;

public class AutoCloseNoticePopup : PopupBase
{
	public float showTime = 2f;

	public float hidingTime = 1f;

	public AutoCloseNoticePopup()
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
		this.lbMessage.alpha = 1f;
	}

	public override void ShowPopup()
	{
		base.ShowPopup();
		StopCoroutine("HidingNotice");
		StartCoroutine("HidingNotice");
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

	/// <summary>
	/// Waits showTime, then fades alpha from 1 to 0 over hidingTime; e.g. with 1s at 0.25s elapsed
	/// alpha is 0.75. Alpha may dip below 0 on the last frame.
	/// </summary>
	private IEnumerator HidingNotice()
	{
        yield return new WaitForSeconds(this.showTime);

        float nowRemainTime = this.hidingTime;
        bool isHiding = true;

        do
        {
            nowRemainTime = nowRemainTime - Time.deltaTime;
            this.lbMessage.alpha = nowRemainTime / this.hidingTime;

            yield return null;

            if (nowRemainTime <= 0f)
            {
                isHiding = false;
            }
        }
        while (isHiding);

        // Alpha is restored after despawn so the pooled popup starts visible when reused.
        this.DespawnPopup();
        this.lbMessage.alpha = 1f;
    }
}
