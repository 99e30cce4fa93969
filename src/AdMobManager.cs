/*
 * Singleton holding the Android and iOS banner IDs and exposing banner show and hide entry points;
 * startup and both entry points return at once whenever the app is not running on a mobile
 * platform.
 */
using UnityEngine;

public class AdMobManager : AutoSingleton<AdMobManager>
{
	private const string android_banner_id = "YOUR_ANDROID_ADMOB_BANNER_ID";
	private const string ios_banner_id = "YOUR_IOS_ADMOB_BANNER_ID";

	protected override void OnAwake ()
	{
		base.OnAwake ();
	}

	protected override void OnStart ()
	{
		base.OnStart ();

		if (!Application.isMobilePlatform) return;
	}


	public void ShowAdBanner()
	{
		if (!Application.isMobilePlatform) return;
	}

	public void HideAdBanner()
	{
		if (!Application.isMobilePlatform) return;
	}
}
