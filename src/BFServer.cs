using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using WebSocketSharp;

/// <summary>
/// One client connection to the game server: JSON text over one WebSocket. A request carries an
/// id that its reply echoes ({"id", "error", "result"}); a push carries a method name
/// ({"method", "result"}). Callbacks and push handlers run on the frame loop, from
/// BFServerManager's Update, never inside the call that caused them. A close or an error reaches
/// every pending callback as its error.
/// </summary>
public class BFServer
{
	public delegate void PushDelegate(Hashtable result);

	/// <summary>
	/// The server's address; the BFSERVER_URL environment variable sets it.
	/// </summary>
	public static string serverURL = Environment.GetEnvironmentVariable("BFSERVER_URL") ?? "ws://127.0.0.1:7770/";

	private WebSocket socket;
	private int lastRequestID;
	private object userData;
	private readonly Queue<Action> received = new Queue<Action>();
	private readonly Dictionary<int, BFServerCallback> pendingCallbacks = new Dictionary<int, BFServerCallback>();
	private readonly Dictionary<string, PushDelegate> pushDelegates = new Dictionary<string, PushDelegate>();
	private BFPushServerCallback pushCallback;
	private object pushCallbackArg;

	/// <summary>
	/// A new client each call, driven by BFServerManager's frames.
	/// </summary>
	public static BFServer getInstance()
	{
		BFServer server = new BFServer();
		MonoSingleton<BFServerManager>.instance.AddServer(server);
		return server;
	}

	/// <summary>
	/// Opens the connection, then asks "connect" with the version and platform; the callback gets
	/// the reply, or the error when the connection fails.
	/// </summary>
	public void connect(string version, string platform, bool flag, BFServerCallback callback)
	{
		int requestID = ++lastRequestID;
		pendingCallbacks[requestID] = callback;

		Hashtable param = new Hashtable();
		param["version"] = version;
		param["platform"] = platform;
		param["flag"] = flag;

		socket = new WebSocket(serverURL);
		socket.OnOpen += (sender, e) => Post(() => Write(requestID, "connect", param));
		socket.OnMessage += (sender, e) => Post(() => HandleMessage(e.Data));
		socket.OnError += (sender, e) => Post(() => FailPending(e.Message));
		socket.OnClose += (sender, e) => Post(() => FailPending(StringUtil.MakeFullString("closed ", e.Code.ToString(), " ", e.Reason)));
		socket.ConnectAsync();
	}

	public void requestData(string method, Hashtable param, BFServerCallback callback)
	{
		int requestID = ++lastRequestID;
		pendingCallbacks[requestID] = callback;
		Write(requestID, method, param);
	}

	/// <summary>
	/// Sends a message that has no reply.
	/// </summary>
	public void send(string method, Hashtable param)
	{
		Write(0, method, param);
	}

	/// <summary>
	/// Opens the push channel; the server answers with the push "open".
	/// </summary>
	public void connectServerPush(bool flag)
	{
		Hashtable param = new Hashtable();
		param["flag"] = flag;
		send("connect_push", param);
	}

	public void addDelegate(string method, PushDelegate handler)
	{
		PushDelegate handlers;
		pushDelegates.TryGetValue(method, out handlers);
		pushDelegates[method] = handlers + handler;
	}

	/// <summary>
	/// Every push also reaches callback, with arg.
	/// </summary>
	public void setPushCallback(BFPushServerCallback callback, object arg)
	{
		pushCallback = callback;
		pushCallbackArg = arg;
	}

	public void SetUserData(object data)
	{
		userData = data;
	}

	public object GetUserData()
	{
		return userData;
	}

	/// <summary>
	/// Handles the text as if the server had pushed it.
	/// </summary>
	public void PushMessageForced(string json)
	{
		Post(() => HandleMessage(json));
	}

	/// <summary>
	/// Runs what arrived since the last frame.
	/// </summary>
	public void Dispatch()
	{
		while (true)
		{
			Action next;
			lock (received)
			{
				if (received.Count == 0)
					return;
				next = received.Dequeue();
			}
			next();
		}
	}

	private void Post(Action action)
	{
		lock (received)
		{
			received.Enqueue(action);
		}
	}

	private void Write(int requestID, string method, Hashtable param)
	{
		if (socket == null)
		{
			Post(() => FailPending("not connected"));
			return;
		}

		Hashtable message = new Hashtable();
		if (requestID > 0)
		{
			message["id"] = requestID;
		}
		message["method"] = method;
		message["params"] = param;
		socket.Send(message.toJson());
	}

	private void HandleMessage(string json)
	{
		Hashtable message = MiniJSON.jsonDecode(json) as Hashtable;
		if (message == null)
		{
			Debug.LogError("BFServer: not a message: " + json);
			return;
		}

		Hashtable result = JsonUtil.ExtractHashtable(message, "result", null);
		if (message.ContainsKey("id"))
		{
			int requestID = JsonUtil.ExtractInt(message, "id", 0);
			BFServerCallback callback;
			if (pendingCallbacks.TryGetValue(requestID, out callback))
			{
				pendingCallbacks.Remove(requestID);
				callback(JsonUtil.ExtractString(message, "error", null), result);
			}
			return;
		}

		string method = JsonUtil.ExtractString(message, "method", string.Empty);
		result = result ?? new Hashtable();
		PushDelegate handlers;
		if (pushDelegates.TryGetValue(method, out handlers))
		{
			handlers(result);
		}
		if (pushCallback != null)
		{
			pushCallback(this, method, result, pushCallbackArg);
		}
	}

	private void FailPending(string error)
	{
		List<BFServerCallback> callbacks = new List<BFServerCallback>(pendingCallbacks.Values);
		pendingCallbacks.Clear();
		foreach (BFServerCallback callback in callbacks)
		{
			callback(error, null);
		}
	}
}
