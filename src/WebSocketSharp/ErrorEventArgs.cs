/*
 * Event data carrying a single error message string, built through an internal constructor and
 * exposed read-only via Message.
 */
using System;

namespace WebSocketSharp
{
  public class ErrorEventArgs : EventArgs
  {
    #region Private Fields

    private string _message;

    #endregion

    #region Internal Constructors

    internal ErrorEventArgs (string message)
    {
      _message = message;
    }

    #endregion

    #region Public Properties

    public string Message {
      get {
        return _message;
      }
    }

    #endregion
  }
}
