/*
 * Tests the BFServer client against local WebSocket servers. RecordingServer listens on a free
 * loopback port and serves each accepted WebSocket on its own task. It records every decoded
 * message under a lock. Then it either answers messages that carry an id or closes after the first
 * message when a close code was given. The tests point BFServer.serverURL at such a server, or at
 * the game server that Scene starts, and run engine frames until callbacks fire, since pushes
 * reach handlers only when a frame runs.
 */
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
    /// <summary>
    /// Written by the Talk tasks and read by Params on the test thread, so every access takes the
    /// lock.
    /// </summary>
    readonly List<Hashtable> received = new List<Hashtable>();
    /// <summary>
    /// Zero means answer normally; a positive value makes Talk close with this code right after the
    /// first message.
    /// </summary>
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
        // Binding port 0 lets the OS pick an unused port, which is read back and released for the
        // caller to bind.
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
            // Once Dispose closes the listener, this await throws and the accept loop ends.
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            // Talk is not awaited, so several clients can be served at once.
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
            // Only the first r.Count bytes of the buffer are decoded, at most 8192 per receive.
            var message = (Hashtable)MiniJSON.jsonDecode(Encoding.UTF8.GetString(buffer, 0, r.Count));
            lock (received) received.Add(message);
            // The message is recorded before closing, so Params can still report what a rejected
            // client sent.
            if (closeCode > 0) { await socket.CloseAsync((WebSocketCloseStatus)closeCode, closeReason, default); return; }
            // The reply echoes the request id, so a message with id 3 gets
            // {"id":3,"result":{"ok":true}}.
            if (message.ContainsKey("id"))
                await socket.SendAsync(Encoding.UTF8.GetBytes("{\"id\":" + message["id"] + ",\"result\":{\"ok\":true}}"), WebSocketMessageType.Text, true, default);
        }
    }

    /// <summary>The params of the last message with that method, or null.</summary>
    public Hashtable Params(string method)
    {
        // The scan runs from newest to oldest, so the last matching message wins.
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
            // Logged captures console output, so the run's trace can be checked for teardown and a
            // winner among test_id_1, test_id_2 and test_id_4.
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
        // The handler sits on a static event, so it is removed before any assert can fail and
        // leave it for later tests.
        BFServerManager.CallbackSetUser -= answer;
        server.Stop();
        // Decoded numbers compare as doubles, so the stored 1 is checked as 1.0.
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
        // A forced push is only queued; handlers run when the next frame does.
        Assert.Null(begin);
        Frames(1);
        Assert.Equal(1.0, begin["round"]);
        Assert.Equal("t1:begin", routed);
        // An unparseable push is reported through the log during the frame that handles it.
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
            // A server close reaches the pending connect callback as "closed", the code, then the
            // reason.
            Assert.Equal("closed 4001 bye", error);
            Assert.Equal("1.0.0", closing.Params("connect")["version"]);
        }

        // The probed port is released at once, so nothing listens there and the connect is
        // refused.
        BFServer.serverURL = "ws://127.0.0.1:" + RecordingServer.FreePort() + "/";
        BFServer refused = BFServer.getInstance();
        string refusal = null;
        refused.connect("1.0.0", "ios", false, (e, r) => refusal = e);
        Assert.True(FramesUntil(() => refusal != null));
        Assert.DoesNotContain("closed", refusal);

        string notConnected = null;
        // Requesting without a live connection fails through the callback by the next frame.
        BFServer.getInstance().requestData("login", new Hashtable(), (e, r) => notConnected = e);
        Frames(1);
        Assert.Equal("not connected", notConnected);
    }
}
