using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds the game's one server connection and runs every BFServer's callbacks each frame.
/// </summary>
public class BFServerManager : MonoSingleton<BFServerManager>
{
	public static event BFServerCallback CallbackSetUser;

	private BFServer server;
	private List<BFServer> servers = new List<BFServer>();

	public void AddServer(BFServer newServer)
	{
		servers.Add(newServer);
	}

	public BFServer GetServer()
	{
		if (server == null)
		{
			server = BFServer.getInstance();
		}
		return server;
	}

	/// <summary>
	/// Stores value under key on the player's server record; the reply goes to CallbackSetUser.
	/// </summary>
	public void SetUser(string key, object value)
	{
		Hashtable param = new Hashtable();
		param[key] = value;
		GetServer().requestData("set_user", param, (string error, Hashtable result) =>
		{
			if (CallbackSetUser != null)
			{
				CallbackSetUser(error, result);
			}
		});
	}

	void Update()
	{
		for (int i = 0; i < servers.Count; ++i)
		{
			servers[i].Dispatch();
		}
	}
}
