/*
 * Holds the last result's winner and shows battle messages: the indicator label gets the localized
 * text for a key, then its state machine receives SHOW.
 */
using UnityEngine;

public class BattleManager : MonoSingleton<BattleManager>
{
	/// <summary>
	/// The last result's winner and hint.
	/// </summary>
	public string winnerID;
	public GamblerProfile winnerGambler;
	public string hint_221;

	public UILabel lbBattleIndicator;
	public PlayMakerFSM battleIndicatorFSM;

	public void ShowBattleIndicatorWithLocaleKey(string localeKey)
	{
		lbBattleIndicator.text = AutoSingleton<LocalizationManager>.Instance.Locale(localeKey);
		battleIndicatorFSM.SendEvent(Constants.Events.SHOW);
	}
}
