/*
 * Shows one vault entry: the unit's icon, tribe and damage, plus the combo damage it would add to
 * the units already received. Selecting the entry registers the unit with VaultUnitSet and
 * previews its combo.
 */
using UnityEngine;
using System.Collections.Generic;

public class VaultUnitItem : MonoBehaviour 
{
	private const string card = "_card";

	public UIButton btnVaultunit;
	public UISprite imgTribe;
	public UITexture imgIcon;

	public UILabel lbDamage;
	public UILabel lbComboDamage;
	public UILabel lbTotalDamage;

	public GameObject effectComboAbleVault;

	private Unit unit;
	private string comboString;

	public GameObject tutorialSword;
	private bool isSetTutorial;

	void Start () 
	{
	
	}
	
	void Update ()
	{
	
	}

	public void SetVaultUI(Unit nUnit, List<Unit> alreadyReceivedUnits)
	{
		unit = nUnit;

		imgIcon.mainTexture = AutoSingleton<UnitThumbLinker>.Instance.GetUnitThumbTexture(unit.GetUnitIconFromUnitName());
		imgTribe.spriteName = unit.attribute.ToString().ToLower() + card;

		lbDamage.text = unit.unitDamageForPoker;
		lbTotalDamage.text = unit.unitDamageForPoker;

		SetComboVaultUI (nUnit, alreadyReceivedUnits);
	}

	private void SetComboVaultUI(Unit nUnit, List<Unit> alreadyReceivedUnits)
	{
		// With five received units no combo preview is shown, and comboString keeps its earlier
		// value (null on a fresh item).
		if (alreadyReceivedUnits.Count == 5) 
		{
			lbComboDamage.text = string.Empty;
			if(effectComboAbleVault != null) { effectComboAbleVault.SetActive(false); }
			return;
		}

		// The unit is added only for the calculation and removed afterwards, because the caller
		// passes the same list to every item.
		alreadyReceivedUnits.Add(unit);
		comboString = GameUtil.CalculateCombination(alreadyReceivedUnits);

		int nComboDamage = 0;
		if (Singleton<GameData>.instance.gameData_combo.ContainsKey(comboString)) {
			// The combo table value is converted to an int; an unknown combination leaves 0.
			nComboDamage = System.Convert.ToInt32(Singleton<GameData>.instance.gameData_combo[comboString]);
		}

		// The bonus shows only for a non-empty combo that differs from the last combo, has
		// positive damage, and when the player has not folded.
		if (!string.IsNullOrEmpty(comboString) && comboString != MonoSingleton<GambleManager>.instance.userGamblerProfile.LastCombo 
		    && nComboDamage > 0 && !MonoSingleton<GambleManager>.instance.userGamblerProfile.isFold) 
		{
			lbComboDamage.text = StringUtil.MakeFullString (new string[] {"+", nComboDamage.ToString()});
			lbTotalDamage.text = unit.unitDamageForPoker;
			if(effectComboAbleVault != null) { effectComboAbleVault.SetActive(true); }
		}
		else 
		{
			lbComboDamage.text = string.Empty;
			if(effectComboAbleVault != null) { effectComboAbleVault.SetActive(false); }
		}
		alreadyReceivedUnits.Remove(unit);
	}

	public void OnSelected()
	{
		MonoSingleton<VaultUnitSet>.instance.SetSelectedVaultUnit(this.unit);
		// comboString comes from the last SetVaultUI call.
		MonoSingleton<GambleManager>.instance.userGamblerProfile.PreShowMiniUnitInfo(comboString);


		if (isSetTutorial) {
			MonoSingleton<TutorialManager>.instance.OnClickedVaultItem();
			tutorialSword.SetActive(false);
		}
	}

	public void SetTutorialItem(bool isTarget)
	{
		// In the tutorial every non-target item's button is disabled.
		btnVaultunit.isEnabled = isTarget;
		tutorialSword.SetActive(isTarget);
		isSetTutorial = isTarget;
	}
}
