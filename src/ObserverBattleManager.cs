/*
 * Singleton holding a PlayMaker FSM reference; its card-setting hook does nothing.
 */
using UnityEngine;

public class ObserverBattleManager : AutoSingleton<ObserverBattleManager> 
{
	public PlayMakerFSM pmf;

	protected override void OnAwake()
	{
		base.OnAwake();
	}
	
	public void SetCards()
	{
	}
}
