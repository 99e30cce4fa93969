/*
 * Toggles the battle vault panel by sending "Show" or "Hide" to a PlayMaker FSM and tracks whether
 * it is shown. Every show also rebuilds the vault items through VaultUnitSet.
 */
using UnityEngine;

public class UserVaultUI : MonoBehaviour 
{
	public PlayMakerFSM myBattleVaultFSM;
	public GameObject MyBattleVaultTitle;
	public VaultUnitSet vaultUnitSetUI;

	private bool isBattleVaultShown;

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void ShowHideMyBattleVault()
	{
		if (!isBattleVaultShown) {
			myBattleVaultFSM.SendEvent("Show");
			vaultUnitSetUI.ShowVaultsUnit();
			isBattleVaultShown = true;
		} else {
			myBattleVaultFSM.SendEvent("Hide");
			isBattleVaultShown = false;
		}
	}

	public void HideMyBattleVaultUI()
	{
		myBattleVaultFSM.SendEvent("Hide");
		isBattleVaultShown = false;
	}

	public void ShowMyBattleVault()
	{
		// Forcing the flag before toggling makes the call always show, whatever the current state.
		isBattleVaultShown = false;
		ShowHideMyBattleVault();
	}

	public void HideMyBattleVault()
	{
		isBattleVaultShown = true;
		ShowHideMyBattleVault();
	}

	public void BackLastCombo()
	{
		if (MonoSingleton<GambleManager>.instance.userGamblerProfile != null) {
			// Previews the profile's last combo again, e.g. after the vault preview changed the
			// mini unit info.
			MonoSingleton<GambleManager>.instance.userGamblerProfile.PreShowMiniUnitInfo(MonoSingleton<GambleManager>.instance.userGamblerProfile.LastCombo);
		}
	}

	public bool IsSelectedVault
	{
		get { return vaultUnitSetUI.selectedVault != null; }
	}

	public void SendPushForced()
	{
		// Sends the selected vault unit, or falls back to the common dex when none is selected.
		vaultUnitSetUI.SendPush ();
	}
}
