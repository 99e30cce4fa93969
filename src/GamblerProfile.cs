/*
 * Drives one seat's card views at the table. Each per-card method takes a 1-based tieIndex, which
 * TieUnitInfo turns into an index into unitInfos. It then moves an effect object onto that card,
 * changes the card's panel depth, toggles its turn effect or animates its mark. The select and
 * circle effects are one object each for the whole seat, so showing one on a second card moves it
 * away from the first.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One seat at the table: its gambler, the units received this game and a card view for each.
/// tieIndex is 1-based into receivedUnitSet.
/// </summary>
public class GamblerProfile : MonoBehaviour
{
	public Gambler gambler;
	public List<Unit> receivedUnitSet = new List<Unit>();
	public UnitInfo[] unitInfos;

	public UILabel lbMiniUnitCombo;
	public GameObject effectUnitSelect;
	public GameObject effectUnitCircle;
	public PlayMakerFSM pmf;

	/// <summary>
	/// Set once the vault pick is spent, for the rest of this game.
	/// </summary>
	public bool isVaultUnitUsed;

	/// <summary>
	/// isFold is false for an empty seat, since it also checks for a gambler.
	/// </summary>
	public bool isEmpty
	{
		get { return gambler == null; }
	}

	public bool isFold
	{
		get { return gambler != null && gambler.state == Gambler.GamblerState.fold; }
	}

	/// <summary>
	/// Recomputed from receivedUnitSet on every read.
	/// </summary>
	public string LastCombo
	{
		get { return GameUtil.CalculateCombination(receivedUnitSet); }
	}

	public void PreShowMiniUnitInfo(string combo)
	{
		lbMiniUnitCombo.text = combo;
	}

	public void UseVaultUnit()
	{
		isVaultUnitUsed = true;
	}

	private UnitInfo TieUnitInfo(int tieIndex)
	{
		// tieIndex 1 gives unitInfos[0]; 0, or a value above unitInfos.Length, throws
		// IndexOutOfRangeException.
		return unitInfos[tieIndex - 1];
	}

	private void ShowEffectOnUnit(GameObject effect, int tieIndex)
	{
		effect.transform.localPosition = TieUnitInfo(tieIndex).transform.localPosition;
		effect.SetActive(true);
	}

	public void ShowGrandUnitInfo(int tieIndex)
	{
		TieUnitInfo(tieIndex).SetGrandPanelDepth();
	}

	public void HideGrandUnitInfo()
	{
		for (int i = 0; i < unitInfos.Length; ++i)
		{
			unitInfos[i].SetNormalPanelDepth();
		}
	}

	public void ShowUnitSelectEffect(int tieIndex)
	{
		ShowEffectOnUnit(effectUnitSelect, tieIndex);
	}

	public void HideUnitSelectEffect(int tieIndex)
	{
		// Hiding ignores tieIndex, as HideUnitCircle does, since each effect is a single object.
		effectUnitSelect.SetActive(false);
	}

	public void ShowUnitCircle(int tieIndex)
	{
		ShowEffectOnUnit(effectUnitCircle, tieIndex);
	}

	public void HideUnitCircle(int tieIndex)
	{
		effectUnitCircle.SetActive(false);
	}

	public void GetAnimateVictory(int tieIndex)
	{
		pmf.SendEvent(Constants.Events.VICTORY);
	}

	public void LookAtVictor(int tieIndex)
	{
		pmf.SendEvent("LookAtVictor");
	}

	public void ShowWinnerTurnEffect(int tieIndex)
	{
		TieUnitInfo(tieIndex).ShowUnitTurnEffect(true);
	}

	public void HideWinnerTurnEffect(int tieIndex)
	{
		TieUnitInfo(tieIndex).ShowUnitTurnEffect(false);
	}

	public void ShowVictoryDefeatMark(int tieIndex)
	{
		UnitInfo unitInfo = TieUnitInfo(tieIndex);
		unitInfo.SetMarkAsVictory();
		StartCoroutine(unitInfo.AnimateShowMark());
	}

	public void HideVictoryMark(int tieIndex)
	{
		StartCoroutine(TieUnitInfo(tieIndex).AnimateHideMark());
	}
}
