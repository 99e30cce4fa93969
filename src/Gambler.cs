/*
 * Holds one player's table data as read from a server hashtable. The hashtable constructor runs
 * SetGambler in full mode, which resets every field and uses a default for any missing key. Later
 * SetGambler calls in update mode keep the current value when a key is missing, except cards,
 * which falls back to an empty list. Fields come from a nested "info" table when there is one,
 * otherwise from the top-level table, while cards are always read from the top level. GetState
 * turns the state text into the enum, and SetVault rebuilds the Unit list from a separate
 * hashtable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gambler
{
	/// <summary>
	/// GetState maps the lowercase text of each member name to that member.
	/// </summary>
	public enum GamblerState {
		ready = 0,
		rounding = 1,
		check = 2,
		raise = 3,
		call = 4,
		fold = 5,
		allin = 6,
		gray = 7,
	}
	
    public int card_count { get; private set; }

	public int pot { get; private set; }

    public GamblerState state { get; private set; }
    /// <summary>
    /// The raw state text is kept so that an update without a "state" key passes the old text back
    /// through GetState and the enum stays unchanged.
    /// </summary>
    private String _state;
	
    public String social_id { get; private set; }

    public Boolean sat { get; private set; }

    public Boolean leader { get; private set;}

    public String combination { get; private set; }

    public String nickname { get; private set; }

    public String thumb { get; private set; }

    public Boolean hidethumb { get; private set; }

    public String banner { get; private set; }

    public long gold { get; private set; }

    public int raise_count { get; private set; }

    public ArrayList cards { get; private set; }
    
    public List<Unit> Vault0 { get; private set; }

    public int level { get; private set; }

    public int win;
    public int play;
    public int biggestWin;
    
    public float winRatio;
    public int order;

    /// <summary>
    /// Sets only nickname, thumb and gold; cards, Vault0 and the text fields keep their type
    /// defaults, which is null.
    /// </summary>
    public Gambler(string nNickname, string nPortrait, int nGold)
    {
        nickname = nNickname;
        thumb = nPortrait;
        gold = nGold;
    }

    public Gambler(Hashtable gambler)
    {
        SetGambler(gambler, false);
    }

    public void SetGambler(Hashtable gambler, bool isUpdate)
    {
        // With a null default, a hashtable without an "info" entry makes the method read every
        // field except cards from the top-level table.
        Hashtable info = JsonUtil.ExtractHashtable(gambler, "info", null);
        if (info == null)
            info = gambler;

        if (isUpdate)
        {
            card_count = JsonUtil.ExtractInt(info, "card_count", card_count);

			pot = JsonUtil.ExtractInt(info, "pot", pot);

            _state = JsonUtil.ExtractString(info, "state", _state);
            state = GetState(_state);
			
            social_id = JsonUtil.ExtractString(info, "social_id", social_id);
            sat = JsonUtil.ExtractBool(info, "sat", sat);
            leader = JsonUtil.ExtractBool(info, "leader", leader);
            combination = JsonUtil.ExtractString(info, "combination", combination);
            nickname = JsonUtil.ExtractString(info, "nickname", nickname);
            thumb = JsonUtil.ExtractString(info, "thumb", thumb);
            // In update mode, hidethumb changes only when the key is present. The value is read as
            // an int, and any nonzero value means true.
            if (info.ContainsKey("hidethumb"))
            {
                hidethumb = Convert.ToBoolean(JsonUtil.ExtractInt(info, "hidethumb", 1));
            }

            banner = JsonUtil.ExtractString(info, "banner", banner);
            gold = JsonUtil.ExtractLong(info, "gold", gold);
            raise_count = JsonUtil.ExtractInt(info, "raise_count", raise_count);
            // Even in update mode, a missing "cards" key replaces the current list with an empty
            // one instead of keeping it.
            cards = JsonUtil.ExtractArrayList(gambler, "cards", new ArrayList());
        }
        else
        {
            card_count = JsonUtil.ExtractInt(info, "card_count", 0);

			pot = JsonUtil.ExtractInt(info, "pot", 0);
			
            _state = JsonUtil.ExtractString(info, "state", string.Empty);
            state = GetState(_state);
			
            social_id = JsonUtil.ExtractString(info, "social_id", string.Empty);
            sat = JsonUtil.ExtractBool(info, "sat", false);
            leader = JsonUtil.ExtractBool(info, "leader", false);
            combination = JsonUtil.ExtractString(info, "combination", string.Empty);
            nickname = JsonUtil.ExtractString(info, "nickname", string.Empty);
            thumb = JsonUtil.ExtractString(info, "thumb", string.Empty);
            // A missing key gives 1, so thumbnails start hidden unless the server sends 0.
            hidethumb = Convert.ToBoolean(JsonUtil.ExtractInt(info, "hidethumb", 1));
            banner = JsonUtil.ExtractString(info, "banner", string.Empty);
            gold = JsonUtil.ExtractLong(info, "gold", 0);
            raise_count = JsonUtil.ExtractInt(info, "raise_count", 0);
            cards = JsonUtil.ExtractArrayList(gambler, "cards", new ArrayList());
        }
    }
	
	

	/// <summary>
	/// Any text not listed, including an empty string, returns ready. For example, "Fold" in
	/// capitals becomes ready, not fold.
	/// </summary>
	private GamblerState GetState(string stateString) {
		GamblerState ret = GamblerState.ready;
		switch (stateString) {
		case "ready":
			ret = GamblerState.ready;
			break;
		case "rounding":
			ret = GamblerState.rounding;
			break;
		case "check":
			ret = GamblerState.check;
			break;
		case "raise":
			ret = GamblerState.raise;
			break;
		case "call":
			ret = GamblerState.call;
			break;
		case "fold":
			ret = GamblerState.fold;
			break;

		case "allin":
			ret = GamblerState.allin;
			break;
		case "gray":
			ret = GamblerState.gray;
			break;
		}
		return ret;
	}

    public void SetVault(Hashtable vault)
    {
        // The list is created on first use and cleared on each call, so a hashtable without
        // "vault0" leaves Vault0 empty, not stale.
        if(Vault0 == null)
            Vault0 = new List<Unit>();

        Vault0.Clear();

        ArrayList vault0 = JsonUtil.ExtractArrayList(vault, "vault0", null);
        if (vault0 == null)
			return;

        for (int i = 0; i < vault0.Count; i++)
        {
            // Each element is cast to Hashtable, so an element of any other type throws
            // InvalidCastException partway through, leaving the units added so far.
            Unit unit = new Unit((Hashtable)vault0[i]);
            Vault0.Add(unit);
        }
    }

    /// <summary>
    /// Overwrites only the count. The cards list is not touched, so the two can differ until the
    /// next SetGambler or SyncCards.
    /// </summary>
    public void SyncCardsCount(int card_count_) {
        card_count = card_count_;
    }

    public void SyncCards(ArrayList cards_) {
        cards = cards_;
    }
}
