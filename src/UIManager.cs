using UnityEngine;

public class UIManager : AutoSingleton<UIManager>
{
	public PlayMakerFSM initUIFlowFSM;

	/// <summary>
	/// The enemy the init-UI flow fights next.
	/// </summary>
	public string EnemyID { get; private set; }

	public void SetEnemyID(string enemyID)
	{
		EnemyID = enemyID;
	}

	public void SendEventToInitUIFlow(string eventName)
	{
		initUIFlowFSM.SendEvent(eventName);
	}
}
