/*
 * Reports achievement progress through Unity's Social API; the callback gets whether the report
 * succeeded.
 */
using UnityEngine;

public class GameCenterManager : AutoSingleton<GameCenterManager>
{
	public void ReportProgress(string achievementID, double progress, System.Action<bool> callback)
	{
		Social.ReportProgress(achievementID, progress, callback);
	}
}
