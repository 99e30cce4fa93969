using UnityEngine;

public class UserVaultUI : MonoBehaviour 
{
	public PlayMakerFSM myBattleVaultFSM;
	public GameObject MyBattleVaultTitle;
	public VaultUnitSet vaultUnitSetUI;

	/// <summary>
	/// Tracks the last event sent to the FSM, not the FSM's actual state.
	/// </summary>
	private bool isBattleVaultShawn;

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// Only the show branch rebuilds the vault list, so each opening reflects the current received
	/// units.
	/// </summary>
	public void ShowHideMyBattleVault()
	{
		if (!isBattleVaultShawn) {
			myBattleVaultFSM.SendEvent("Show");
			vaultUnitSetUI.ShowVaultsUnit();
			isBattleVaultShawn = true;
		} else {
			myBattleVaultFSM.SendEvent("Hide");
			isBattleVaultShawn = false;
		}
	}

	public void HideMyBattleVaultUI()
	{
		myBattleVaultFSM.SendEvent("Hide");
		isBattleVaultShawn = false;
	}

	/// <summary>
	/// Clearing the flag first forces the show branch, even if the vault is already shown.
	/// </summary>
	public void ShowMyBattleVault()
	{
		isBattleVaultShawn = false;
		ShowHideMyBattleVault();
	}

	public void HideMyBattleVault()
	{
		isBattleVaultShawn = true;
		ShowHideMyBattleVault();
	}

	public void BackLastCombo()
	{
		if (MonoSingleton<GambleManager>.instance.userGamblerProfile != null) {
			MonoSingleton<GambleManager>.instance.userGamblerProfile.PreShowMiniUnitInfo(MonoSingleton<GambleManager>.instance.userGamblerProfile.LastCombo);
		}
	}

	/// <summary>
	/// True from a row being picked until SendPush clears the selection.
	/// </summary>
	public bool IsSelectedVault
	{
		get { return vaultUnitSetUI.selectedVault != null; }
	}

	public void SendPushForced()
	{
		vaultUnitSetUI.SendPush ();
	}
}
