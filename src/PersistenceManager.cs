/*
 * A singleton that exposes saved settings as properties, each backed by a persistent value with a
 * fixed key and a default. The wrappers are created in OnAwake, so no property can be read before
 * that runs. The video ad count resets to zero once a day has passed since its stored date. Save
 * writes out Preference storage.
 */
using UnityEngine;

public class PersistenceManager : AutoSingleton<PersistenceManager>
{
	private PersistentString _guest_id;
	private PersistentInt _locale;
	private PersistentFloat _ui_size;
	private PersistentString _last_chart_boost_video_ads;
	private PersistentInt _chart_boost_video_ads;
	private PersistentInt _comeback_lobby;
	private PersistentBool _reviewed;
    private PersistentBool _guest_edit_nickname;

	protected override void OnAwake()
	{
		_guest_id = new PersistentString("_guest_id", string.Empty);
		_locale = new PersistentInt("_locale", 0);
		// The default UI size comes from the resizer's basic size, so a first read matches the
		// unscaled UI.
		_ui_size = new PersistentFloat("_ui_size", UICameraAutoResizer.GetBasicUISize());
		_last_chart_boost_video_ads = new PersistentString("_last_chart_boost_video_ads", "2000-01-01");
		_chart_boost_video_ads = new PersistentInt("_chart_boost_video_ads", 0);
		_comeback_lobby = new PersistentInt("_comeback_lobby", 0);
		_reviewed = new PersistentBool("_reviewed", false);
        _guest_edit_nickname = new PersistentBool("_guest_edit_nickname", false);
		
        base.OnAwake();
	}

	public string GuestID
	{
		get { return _guest_id.Get(); }
		set { _guest_id.Set(value); }
	}

	public int Locale
	{
		get { return _locale.Get(); }
		set { _locale.Set(value); }
	}

	public float UISize
	{
		get { return _ui_size.Get(); }
		set { _ui_size.Set(value); }
	}

	public int ChartBoostVideoAds
	{
		get
		{
			// The stored value is a date without a time, so it parses as midnight. For example, at
			// 09:00 on the day after the stored date the span is 1.375 days, so the count becomes
			// 0 and today's date is stored. The default date lies far in the past, so the first
			// read resets.
			System.DateTime savedTime = System.DateTime.Parse(_last_chart_boost_video_ads.Get());
			System.DateTime nowTime = System.DateTime.Now;
			System.TimeSpan t = nowTime - savedTime;

			if (t.TotalDays >= 1)
			{
				_chart_boost_video_ads.Set(0);
				_last_chart_boost_video_ads.Set(nowTime.ToString("yyyy-MM-dd"));
			}

			return _chart_boost_video_ads.Get();
		}

		set
		{
			// Setting the count also stamps today's date, so the count lasts until the next
			// calendar day begins.
			_last_chart_boost_video_ads.Set(System.DateTime.Now.ToString("yyyy-MM-dd"));
			_chart_boost_video_ads.Set(value);
		}
	}

	public int ComebackLobby
	{
		get { return _comeback_lobby.Get(); }
		set { _comeback_lobby.Set(value); }
	}

	public bool Reviewed
	{
		get { return _reviewed.Get(); }
		set { _reviewed.Set(value); }
	}

    public bool IsGuestEditNickname
    {
        get { return _guest_edit_nickname.Get(); }
        set { _guest_edit_nickname.Set(value); }
    }

    public void Save()
	{
		Preference.Save();
	}
}
