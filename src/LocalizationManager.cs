using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Texts of the current language (PersistenceManager.Locale), loaded from
/// Resources/Localization/{language}. A key with no text gives the key itself.
/// </summary>
public class LocalizationManager : AutoSingleton<LocalizationManager>
{
	public delegate void ChangedLanguageDelegate(bool success);

	public static event ChangedLanguageDelegate OnChangedLanguage;

	/// <summary>
	/// One font per LocaleType, set in the scene.
	/// </summary>
	public Font[] fonts;

	public List<string> adviceList = new List<string>();

	private Hashtable texts = new Hashtable();
	private LocaleType nowLocale;

	protected override void OnAwake()
	{
		base.OnAwake();

		if (!LoadLanguage((LocaleType)AutoSingleton<PersistenceManager>.Instance.Locale))
		{
			LoadLanguage(LocaleType.en);
		}
	}

	public Font NowFont
	{
		get { return fonts != null && (int)nowLocale < fonts.Length ? fonts[(int)nowLocale] : null; }
	}

	/// <summary>
	/// A language with no table keeps the current one and reports false.
	/// </summary>
	public void ChangeLanguage(LocaleType locale)
	{
		bool success = LoadLanguage(locale);
		if (success)
		{
			AutoSingleton<PersistenceManager>.Instance.Locale = (int)locale;
		}

		if (OnChangedLanguage != null)
		{
			OnChangedLanguage(success);
		}
	}

	private bool LoadLanguage(LocaleType locale)
	{
		TextAsset asset = Resources.Load("Localization/" + locale) as TextAsset;
		if (asset == null)
		{
			Debug.LogWarning("No texts for " + locale);
			return false;
		}

		Hashtable table = MiniJSON.jsonDecode(asset.text) as Hashtable;
		texts = JsonUtil.ExtractHashtable(table, "texts", new Hashtable());
		adviceList.Clear();
		foreach (object advice in JsonUtil.ExtractArrayList(table, "advice", new ArrayList()))
		{
			adviceList.Add(advice.ToString());
		}
		nowLocale = locale;
		return true;
	}

	public string Locale(string key)
	{
		return JsonUtil.ExtractString(texts, key, key);
	}

	public bool ContainsKey(string key)
	{
		return texts.ContainsKey(key);
	}
}
