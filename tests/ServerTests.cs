using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// A bare WebSocket server for one test: keeps what arrives and answers each request with
/// {"ok":true}, or closes with the given code and reason after the first message.
/// </summary>
public sealed class RecordingServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly List<Hashtable> received = new List<Hashtable>();
    readonly int closeCode;
    readonly string closeReason;
    public readonly string url;

    public RecordingServer(int closeCode = 0, string closeReason = null)
    {
        this.closeCode = closeCode;
        this.closeReason = closeReason;
        int port = FreePort();
        url = "ws://127.0.0.1:" + port + "/";
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Task.Run(Accept);
    }

    public static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    async Task Accept()
    {
        while (true)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            _ = Talk((await context.AcceptWebSocketAsync(null)).WebSocket);
        }
    }

    async Task Talk(WebSocket socket)
    {
        var buffer = new byte[8192];
        while (socket.State == WebSocketState.Open)
        {
            WebSocketReceiveResult r = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), default);
            if (r.MessageType == WebSocketMessageType.Close) return;
            var message = (Hashtable)MiniJSON.jsonDecode(Encoding.UTF8.GetString(buffer, 0, r.Count));
            lock (received) received.Add(message);
            if (closeCode > 0) { await socket.CloseAsync((WebSocketCloseStatus)closeCode, closeReason, default); return; }
            if (message.ContainsKey("id"))
                await socket.SendAsync(Encoding.UTF8.GetBytes("{\"id\":" + message["id"] + ",\"result\":{\"ok\":true}}"), WebSocketMessageType.Text, true, default);
        }
    }

    /// <summary>The params of the last message with that method, or null.</summary>
    public Hashtable Params(string method)
    {
        lock (received)
            for (int i = received.Count - 1; i >= 0; i--)
                if ((string)received[i]["method"] == method) return (Hashtable)received[i]["params"];
        return null;
    }

    public void Dispose() { listener.Close(); }
}

public class ServerTests : Scene
{
    [Fact]
    public void ServerTestScenePlaysAGameToItsResult()
    {
        GameServer.Server server = StartGameServer();
        try
        {
            string log = Logged(() => Assert.True(Example.RunServerTestScene(60)));
            Assert.Contains("TESTING (10): TearDown", log);
            Assert.Matches("THE WINNER IS test_id_[124]", log);
            Assert.DoesNotContain("TODO METHOD", log);
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void SetUserAnswersThroughCallbackSetUser()
    {
        GameServer.Server server = StartGameServer();
        ConnectManager();

        Hashtable reply = null;
        BFServerCallback answer = (e, r) => reply = r;
        BFServerManager.CallbackSetUser += answer;
        MonoSingleton<BFServerManager>.instance.SetUser("tutorial", 1);
        Assert.True(FramesUntil(() => reply != null));
        BFServerManager.CallbackSetUser -= answer;
        server.Stop();
        Assert.Equal(1.0, ((Hashtable)reply["user"])["tutorial"]);
    }

    [Fact]
    public void ForcedPushReachesHandlersOnTheNextFrame()
    {
        BFServer client = BFServer.getInstance();
        Hashtable begin = null;
        string routed = null;
        client.addDelegate("begin", r => begin = r);
        client.setPushCallback((s, method, r, arg) => routed = arg + ":" + method, "t1");
        client.PushMessageForced("{\"method\":\"begin\",\"result\":{\"round\":1}}");
        Assert.Null(begin);
        Frames(1);
        Assert.Equal(1.0, begin["round"]);
        Assert.Equal("t1:begin", routed);
        Assert.Contains("not a message", Logged(() => { client.PushMessageForced("nonsense"); Frames(1); }));
    }

    [Fact]
    public void ACloseOrAnErrorReachesPendingCallbacks()
    {
        using (var closing = new RecordingServer(4001, "bye"))
        {
            BFServer.serverURL = closing.url;
            BFServer client = BFServer.getInstance();
            string error = null;
            client.connect("1.0.0", "ios", false, (e, r) => error = e);
            Assert.True(FramesUntil(() => error != null));
            Assert.Equal("closed 4001 bye", error);
            Assert.Equal("1.0.0", closing.Params("connect")["version"]);
        }

        BFServer.serverURL = "ws://127.0.0.1:" + RecordingServer.FreePort() + "/";
        BFServer refused = BFServer.getInstance();
        string refusal = null;
        refused.connect("1.0.0", "ios", false, (e, r) => refusal = e);
        Assert.True(FramesUntil(() => refusal != null));
        Assert.DoesNotContain("closed", refusal);

        string notConnected = null;
        BFServer.getInstance().requestData("login", new Hashtable(), (e, r) => notConnected = e);
        Frames(1);
        Assert.Equal("not connected", notConnected);
    }

    List<string> pushes = new List<string>();
    BFServer[] players;

    void Send(int player, string method, string json = "{}")
    {
        players[player].send(method, Json(json));
    }

    int seen;

    /// <summary>Waits for each entry to arrive after those already expected.</summary>
    void Expect(params string[] entries)
    {
        foreach (string entry in entries) Assert.True(FramesUntil(() => pushes.IndexOf(entry, seen) >= 0), "missing " + entry);
        seen = pushes.Count;
    }

    [Fact]
    public void ServerSkipsFoldsReopensOnARaiseAndAsksOnlyTheUnfoldedToChoose()
    {
        GameServer.Server server = StartGameServer();
        players = new BFServer[3];
        var vault = new string[3];
        var damage = new int[3];
        for (int i = 0; i < 3; i++)
        {
            int n = i;
            BFServer client = players[i] = BFServer.getInstance();
            client.setPushCallback((s, method, r, arg) =>
            {
                pushes.Add(arg + "<" + method + ":" + JsonUtil.ExtractString(r, "social_id", JsonUtil.ExtractString(r, "winner_id", "")));
                ArrayList cards = JsonUtil.ExtractArrayList(JsonUtil.ExtractHashtable(r, "user", null), "cards", null);
                if (cards == null) return;
                damage[n] = 0;
                foreach (Hashtable card in cards) damage[n] += (int)(double)card["damage"];
                if (JsonUtil.ExtractBool((Hashtable)cards[cards.Count - 1], "from_vault", false)) pushes.Add("p" + n + " got its vault unit");
            }, "p" + i);
            client.connect("1.0.0", "ios", false, (e, r) => client.requestData("login", Json("{'social_id':'p" + n + "'}"), (e2, r2) =>
            {
                vault[n] = (string)((Hashtable)((ArrayList)r2["vault0"])[0])["id"];
                client.connectServerPush(true);
            }));
        }
        Expect("p0<open:", "p1<open:", "p2<open:");
        for (int i = 0; i < 3; i++) Send(i, "join");
        Expect("p0<room_updated:", "p1<room_updated:", "p2<room_updated:");
        for (int i = 0; i < 3; i++) Send(i, "ready");
        Expect("p1<begin:", "p1<card:", "p1<request_bet:p0");

        Send(0, "bet", "{'type':'raise','pot':300}");
        Expect("p1<betting:p0", "p1<request_bet:p1");
        Send(1, "bet", "{'type':'fold'}");
        Expect("p0<betting:p1", "p0<request_bet:p2");
        Send(1, "bet", "{'type':'call'}");
        Send(2, "bet", "{'type':'raise'}");
        Expect("p1<betting:p2", "p1<request_bet:p0");
        Send(0, "bet", "{'type':'call'}");
        Expect("p1<bet_complete:", "p1<card:", "p1<request_bet:p0");
        Send(0, "bet", "{'type':'check'}");
        Expect("p1<request_bet:p2");
        Send(2, "bet", "{'type':'check'}");
        Expect("p0<final_round:", "p2<final_round:");
        Send(0, "choose", "{'id':'" + vault[0] + "'}");
        Send(2, "choose");
        Expect("p0 got its vault unit", "p1<card:", "p2<request_bet:p0");
        Send(0, "bet", "{'type':'check'}");
        Send(2, "bet", "{'type':'check'}");
        string winner = damage[2] > damage[0] ? "p2" : "p0";
        Expect("p0<result:" + winner, "p1<result:" + winner);
        server.Stop();
        Assert.DoesNotContain("p1<final_round:", pushes);
        Assert.Single(pushes.FindAll(p => p == "p0<betting:p1"));
    }
}
