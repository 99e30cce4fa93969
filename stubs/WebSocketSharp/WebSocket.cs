// Stand-in for websocket-sharp's WebSocket client: hands on to
// System.Net.WebSockets.ClientWebSocket and raises the library's events (OnOpen, OnMessage,
// OnClose with the project's CloseEventArgs from the close frame, OnError with its
// ErrorEventArgs) on a background thread.
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace WebSocketSharp
{
  public class MessageEventArgs : EventArgs
  {
    internal MessageEventArgs (string data)
    {
      Data = data;
    }

    public string Data { get; private set; }
  }

  public class WebSocket
  {
    private readonly Uri _uri;
    private readonly ClientWebSocket _socket = new ClientWebSocket ();
    private readonly object _sendLock = new object ();

    public event EventHandler OnOpen;
    public event EventHandler<MessageEventArgs> OnMessage;
    public event EventHandler<CloseEventArgs> OnClose;
    public event EventHandler<ErrorEventArgs> OnError;

    public WebSocket (string url)
    {
      _uri = new Uri (url);
    }

    public void ConnectAsync ()
    {
      Task.Run (Run);
    }

    private async Task Run ()
    {
      try {
        await _socket.ConnectAsync (_uri, CancellationToken.None);
      }
      catch (Exception e) {
        Error (e.Message);
        Closed ();
        return;
      }

      if (OnOpen != null)
        OnOpen (this, EventArgs.Empty);

      var buffer = new byte[8192];
      var message = new MemoryStream ();
      try {
        while (true) {
          var received = await _socket.ReceiveAsync (new ArraySegment<byte> (buffer), CancellationToken.None);
          if (received.MessageType == WebSocketMessageType.Close) {
            await _socket.CloseOutputAsync (WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
            break;
          }

          message.Write (buffer, 0, received.Count);
          if (received.EndOfMessage) {
            // Every finished message, binary ones too, is decoded as UTF-8 text; websocket-sharp's
            // MessageEventArgs marks binary messages and keeps their raw bytes.
            var data = Encoding.UTF8.GetString (message.ToArray ());
            message.SetLength (0);
            if (OnMessage != null)
              OnMessage (this, new MessageEventArgs (data));
          }
        }
      }
      catch (Exception e) {
        Error (e.Message);
      }

      Closed ();
    }

    public void Send (string data)
    {
      try {
        lock (_sendLock)
          _socket.SendAsync (new ArraySegment<byte> (Encoding.UTF8.GetBytes (data)), WebSocketMessageType.Text, true, CancellationToken.None).GetAwaiter ().GetResult ();
      }
      catch (Exception e) {
        Error (e.Message);
      }
    }

    private void Error (string message)
    {
      if (OnError != null)
        OnError (this, new ErrorEventArgs (message));
    }

    // The close frame's payload: the status code, big-endian, then the UTF-8 reason.
    private void Closed ()
    {
      var payload = new byte[0];
      if (_socket.CloseStatus.HasValue) {
        var reason = Encoding.UTF8.GetBytes (_socket.CloseStatusDescription ?? "");
        payload = new byte[2 + reason.Length];
        payload[0] = (byte) ((int) _socket.CloseStatus.Value >> 8);
        payload[1] = (byte) _socket.CloseStatus.Value;
        reason.CopyTo (payload, 2);
      }

      if (OnClose != null)
        OnClose (this, new CloseEventArgs (new PayloadData (payload)));
    }
  }
}
