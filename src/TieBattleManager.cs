/*
 * Resolves a tie by picking, for the battle winner and for each losing player, the unit ranked
 * highest by damage and then by attribute, and storing its index. SetTieData must run first. Every
 * Show and Hide method then passes the winner's stored index to the winner's GamblerProfile, so
 * only that unit is presented.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class TieBattleManager : MonoBehaviour
{
	const string sameString = "SAME";
	
	/// <summary>
	/// Best unit found so far for one player: the result-list index plus one, and the damage and
	/// type used to rank it.
	/// </summary>
	public class TieSet
	{
		public GamblerProfile gambler;
		public int tieIndex;
		public int maxDamage;
		public UNIT_TYPE maxType;
	}
	
	TieSet winnerTieSet = null;
	Dictionary<string, TieSet> loserTieSet = null;
	List<TieSet> loserTies = null;
	
	public void SetTieData(ArrayList resultList)
	{
		winnerTieSet = new TieSet();
		loserTieSet = new Dictionary<string,TieSet>();
		loserTies = new List<TieSet>();
		
		// The loop stops one short of the end, so the last entry of resultList is never read as a
		// unit.
		for(int i=0; i<resultList.Count-1; ++i)
		{
			Unit unit = new Unit((Hashtable)resultList[i]);
			
			if(unit.hint == sameString)
			{
				continue;
			}
			
			if(unit.social_id == MonoSingleton<BattleManager>.instance.winnerID)
			{	
				// A unit beats the current best on higher damage, or on equal damage with a
				// greater attribute (&& binds before ||). Example: best 30, a new 30 with a
				// greater attribute replaces it, while a 25 does not.
				if(unit.damage > winnerTieSet.maxDamage || unit.damage == winnerTieSet.maxDamage && unit.attribute > winnerTieSet.maxType)
				{
					winnerTieSet.maxDamage = unit.damage;
					winnerTieSet.maxType = unit.attribute;
					winnerTieSet.tieIndex = i+1;
				}
			}
			else
			{
				// Each losing social_id gets one TieSet, reached through the dictionary for lookup
				// and through the list in first-seen order for logging.
				if(loserTieSet.ContainsKey(unit.social_id) == false)
				{
					loserTieSet.Add(unit.social_id, new TieSet());
					loserTies.Add(loserTieSet[unit.social_id]);
				}
				
				if(unit.damage > loserTieSet[unit.social_id].maxDamage || unit.damage == loserTieSet[unit.social_id].maxDamage && unit.attribute > loserTieSet[unit.social_id].maxType)
				{
					loserTieSet[unit.social_id].maxDamage = unit.damage;
					loserTieSet[unit.social_id].maxType = unit.attribute;
					loserTieSet[unit.social_id].tieIndex = i+1;
				}
			}
		}
		
		if(MonoSingleton<BattleManager>.instance.winnerGambler != null)
		{
			winnerTieSet.gambler = MonoSingleton<BattleManager>.instance.winnerGambler;
		}
		else
		{
			Debug.LogError("winnerGambler is null");
		}
		
		// Losers get their GamblerProfile by matching social_id; one with no matching non-empty
		// profile keeps a null gambler, which the logging below allows for.
		GamblerProfile[] gambles = MonoSingleton<GambleManager>.instance.gamblerProfiles;
		for(int i=0; i<gambles.Length; ++i)
		{
			if(gambles[i].isEmpty == true || gambles[i].gambler == null)
			{
				continue;
			}
			
			if(loserTieSet.ContainsKey(gambles[i].gambler.social_id) == true)
			{
				loserTieSet[gambles[i].gambler.social_id].gambler = gambles[i];
			}
		}
		
		Debug.LogWarning("Tie Winner Index : " + winnerTieSet.tieIndex);
		for(int i=0; i<loserTies.Count; ++i)
		{
			Debug.LogWarning("Tie Loser Index : " + (loserTies[i].gambler != null ? loserTies[i].gambler.gambler.social_id : "(no profile)") + " : " + loserTies[i].tieIndex);
		}
	}
	
	/// <summary>
	/// These forwarders dereference winnerTieSet.gambler, so SetTieData must have run with a
	/// non-null winnerGambler.
	/// </summary>
	public void ShowGrandUnitInfo()
	{
		winnerTieSet.gambler.ShowGrandUnitInfo(winnerTieSet.tieIndex);
	}
	
	public void ShowUnitSelectEffect()
	{
		winnerTieSet.gambler.ShowUnitSelectEffect(winnerTieSet.tieIndex);
	}
	
	public void ShowUnitCircle()
	{
		winnerTieSet.gambler.ShowUnitCircle(winnerTieSet.tieIndex);
	}
	
	public void GetAnimateVictory()
	{
		winnerTieSet.gambler.GetAnimateVictory(winnerTieSet.tieIndex);
	}
	
	public void ShowTieWinningDesc()
	{
		// The tie description appears only when the battle manager supplies a hint_221 locale key.
		if(string.IsNullOrEmpty(MonoSingleton<BattleManager>.instance.hint_221) == false)
		{	
			MonoSingleton<BattleManager>.instance.ShowBattleIndicatorWithLocaleKey(MonoSingleton<BattleManager>.instance.hint_221);
		}
		else
		{
			Debug.LogWarning("Hint_211 is empty.");
		}
	}
	
	public void ShowWinnerTurnEffect()
	{
		winnerTieSet.gambler.ShowWinnerTurnEffect(winnerTieSet.tieIndex);
	}
	
	public void LookAtVictor()
	{
		winnerTieSet.gambler.LookAtVictor(winnerTieSet.tieIndex);
	}
	
	public void HideWinnerTurnEffect()
	{
		winnerTieSet.gambler.HideWinnerTurnEffect(winnerTieSet.tieIndex);
	}
	
	public void ShowTieVictoryDefeatMark()
	{
		winnerTieSet.gambler.ShowVictoryDefeatMark(winnerTieSet.tieIndex);
	}
	
	public void HideTieVictoryMark()
	{
		winnerTieSet.gambler.HideVictoryMark(winnerTieSet.tieIndex);
	}
	
	public void HideUnitSelectEffect()
	{
		winnerTieSet.gambler.HideUnitSelectEffect(winnerTieSet.tieIndex);
	}
	
	public void HideUnitCircle()
	{
		winnerTieSet.gambler.HideUnitCircle(winnerTieSet.tieIndex);
	}
	
	public void HideGrandUnitInfo()
	{
		// Unlike the other forwarders, hiding the info takes no unit index.
		winnerTieSet.gambler.HideGrandUnitInfo();
	}
}
