using UnityEngine;
using System.Collections;

public class GambleManager : MonoSingleton<GambleManager>
{
	/// <summary>
	/// The table's seats; userGamblerProfile is the player's own.
	/// </summary>
	public GamblerProfile[] gamblerProfiles;
	public GamblerProfile userGamblerProfile;

	public void SendChooseFromDexWithID(string unitID)
	{
		Hashtable param = new Hashtable();
		param["id"] = unitID;
		MonoSingleton<BFServerManager>.instance.GetServer().send("choose", param);
	}
}
