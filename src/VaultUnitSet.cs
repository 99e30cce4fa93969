/*
 * Builds the grid of vault items from the gambler's Vault0. If that is missing or empty, it uses
 * the game data's Vault0. The items are sorted, and in the tutorial all but one are locked. It
 * records the selected unit and enables the choose button. SendPush either sends that unit's id or
 * sends the FSM to the common dex. Either way it previews the last combo again.
 */
using UnityEngine;
using System.Collections.Generic;

public class VaultUnitSet : MonoSingleton<VaultUnitSet> 
{
	public GameObject vaultUnitItem;
	public UIGrid grid;
	public UIButton btnChooseVaultUnit;
	public PlayMakerFSM gambleManagerFSM;

	public List<GameObject> vaultUnitItemList = new List<GameObject>();

	void Start () 
	{

	}
	
	void Update () 
	{
	
	}

	public void ClearVaultUnitItemList()
	{
		for (int i = 0; i < vaultUnitItemList.Count; i++) {
			DestroyImmediate (vaultUnitItemList[i]);
		}
		
		vaultUnitItemList.Clear();
	}

	public void ShowVaultsUnit()
	{
		// The profile's received units are copied so items can add and remove a unit during
		// preview without changing the profile's list.
		var alreadyReceivedUnits = new List<Unit>();

		for (int i = 0; i < MonoSingleton<GambleManager>.instance.userGamblerProfile.receivedUnitSet.Count; i++) 
		{
			alreadyReceivedUnits.Add (MonoSingleton<GambleManager>.instance.userGamblerProfile.receivedUnitSet [i]);
		}

		List<Unit> vaultUnitSet = new List<Unit> ();
		if (MonoSingleton<GambleManager> .instance.userGamblerProfile != null) {
			if (MonoSingleton<GambleManager> .instance.userGamblerProfile.gambler != null) {
				if (MonoSingleton<GambleManager> .instance.userGamblerProfile.gambler.Vault0 != null) {
					if (MonoSingleton<GambleManager> .instance.userGamblerProfile.gambler.Vault0.Count > 0) 
					{
						// GetRange(0, Count) copies the whole vault list.
						vaultUnitSet.AddRange (MonoSingleton<GambleManager>.instance.userGamblerProfile.gambler.Vault0.GetRange (0, MonoSingleton<GambleManager>.instance.userGamblerProfile.gambler.Vault0.Count));
					} 
				}
			}
		}

		if (vaultUnitSet.Count <= 0) 
		{
			vaultUnitSet.AddRange (Singleton<GameData>.instance.Vault0.GetRange(0, Singleton<GameData>.instance.Vault0.Count));
		}

		// Sorting with Unit.sc before items are created sets the grid order.
		vaultUnitSet.Sort (Unit.sc);		

		// DestroyImmediate removes the old items at once, so the Reposition below sees only the
		// new children.
		ClearVaultUnitItemList ();
		for (int i = 0; i < vaultUnitSet.Count; i++) 
		{
			Unit unit = vaultUnitSet [i];
			var itemObject = Instantiate (vaultUnitItem) as GameObject;
			Transform tr = itemObject.transform;
			VaultUnitItem item = itemObject.GetComponent <VaultUnitItem> ();

			item.SetVaultUI(unit, alreadyReceivedUnits);

			if(Singleton<GameData>.instance.onTutorial)
			{
				// Only the second-to-last item is the tutorial target, e.g. index 3 of 5; with a
				// single unit no item is targeted.
				if(i != vaultUnitSet.Count - 2)
				{
					item.SetTutorialItem(false);
				}
				else
				{
					item.SetTutorialItem(true);
				}
			}

			tr.parent = grid.transform;
			// Reparenting keeps world scale, so local scale is reset to one under the grid.
			tr.localScale = Vector3.one;
			vaultUnitItemList.Add(itemObject);
		}

		grid.Reposition ();

		// The choose button stays disabled until SetSelectedVaultUnit is called.
		btnChooseVaultUnit.isEnabled = false;
	}

	public Unit selectedVault { get; private set; }

	public void SetSelectedVaultUnit(Unit selected)
	{
		this.selectedVault = selected;
		
		btnChooseVaultUnit.isEnabled = true;
	}

	public void SendPush()
	{
		if (selectedVault != null) {
			MonoSingleton<GambleManager>.instance.SendChooseFromDexWithID(selectedVault.id);
			// The selection is cleared after sending, so a second push without a new selection
			// goes to the common dex.
			selectedVault = null;
			MonoSingleton<GambleManager>.instance.userGamblerProfile.UseVaultUnit ();

		} else {
			selectedVault = null;
			gambleManagerFSM.SendEvent("CommonDex");
		}

		// Both paths end by previewing the last combo again.
		MonoSingleton<GambleManager>.instance.userGamblerProfile.PreShowMiniUnitInfo(MonoSingleton<GambleManager>.instance.userGamblerProfile.LastCombo);
	}
}
