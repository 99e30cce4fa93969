/*
 * Holds a WebSocket close frame's status code and reason, plus a clean-close flag set internally.
 */
namespace WebSocketSharp
{
  using System;
  using System.Text;

  public class CloseEventArgs : EventArgs
  {
    #region Private Fields

    private bool _clean;
    private ushort _code;
    private string _reason;

    #endregion

    #region Internal Constructors

    internal CloseEventArgs (PayloadData payload)
    {
      var data = payload.ApplicationData;
      var len = data.Length;

      // Reads the first two bytes as a big-endian code; shorter payloads get 1005, the standard's
      // "no status received".
      _code = len > 1
            ? data.SubArray (0, 2).ToUInt16 (ByteOrder.Big)
            : (ushort) 1005;

      // Remaining bytes decode as a UTF-8 reason; two bytes or fewer give an empty string.
      _reason = len > 2
              ? Encoding.UTF8.GetString (data.SubArray (2, len - 2))
              : String.Empty;
    }

    #endregion

    #region Public Properties

    public ushort Code {
      get {
        return _code;
      }
    }

    public string Reason {
      get {
        return _reason;
      }
    }

    public bool WasClean {
      get {
        return _clean;
      }

      internal set {
        _clean = value;
      }
    }

    #endregion
  }
}
