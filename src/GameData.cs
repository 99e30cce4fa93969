using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The player's data and the game's tables, filled from the server's login and game data.
/// </summary>
public class GameData : Singleton<GameData>
{
	public enum UI_STATE
	{
		UI,
		GAME,
	}

	public UI_STATE now_ui_state = UI_STATE.UI;

	public Dictionary<string, Hashtable> shopDic = new Dictionary<string, Hashtable>();

	public bool onTutorial;
	public bool tutorial;
	public string social_id = string.Empty;
	public string nickname = string.Empty;

	/// <summary>
	/// Combination name to its bonus damage.
	/// </summary>
	public Hashtable gameData_combo = new Hashtable();

	public List<Unit> Vault0 = new List<Unit>();

	public string GetHouseSealSpriteName2(string bannerID)
	{
		return StringUtil.MakeFullString("houseseal_", bannerID);
	}
}
